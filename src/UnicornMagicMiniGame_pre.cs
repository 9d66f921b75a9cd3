/*
 * Runs a pick game over the unicorns, driven by the mission's UnicornMagicMiniGame string array.
 * Entry 1 holds, per group, a '|'-separated list of comma-separated pick results; entry 3 is the
 * payout multiplier and entry 4 the multiplier labels. Each pick reveals the next result of the
 * current group in pick order, whichever unicorn is tapped. Two "0" results in a group reset the
 * board for the next group, while a non-zero result already seen in the group shows the bonus.
 * OnClickClose then pays entry 3 times the bet and lets spinning resume.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnicornMagicMiniGame_pre : ViewBase, AlertHandler
{
    MissionDB.MissionInfo m_myMission = null;

    public GameObject BonusFei;

    public Animator CollectAnim;
    public GameObject CollectEff1;
    public GameObject CollectEff2;
    public GameObject CollectEff3;

    public UILabel Win;
    public UILabel Mult;
    public UILabel Bet;

    public GameObject[] BonusFeiEff;

    public GameObject[] jiantou;
    public GameObject[] jihuo;
    public GameObject[] Unicorn;
    
    public UILabel[] MultTitle;
    public UILabel[] MultTitle2;

    string[] CheckOpenDate;
    /// <summary>
    /// group indexes CheckOpenDate and UnicornNum is the next result within it. LevelUp counts "0"
    /// results in the group, and HasOpenJiantou counts arrows lit across all groups, since it is
    /// never reset.
    /// </summary>
    private int group, UnicornNum, LevelUp, HasOpenJiantou;
    /// <summary>
    /// Set while a pick is being resolved so further taps are ignored; it stays set when a group or
    /// the bonus ends.
    /// </summary>
    bool lockUnicorn;
    /// <summary>
    /// Non-zero results already revealed in the current group.
    /// </summary>
    List<string> HasOpen = new List<string>();

    public void F_ShowAlert(string Parameter)
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        CheckOpenDate = m_myMission.UnicornMagicMiniGame[1].Split('|');

        Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");

        initSoundEff();
        PlayDiamondStartEff();

        // Each comma part labels MultTitle and MultTitle2 at the same index, so "2,3,5" gives
        // "x2", "x3" and "x5"; both arrays need at least that many elements.
        string[] tmp = m_myMission.UnicornMagicMiniGame[4].Split(',');
        for (int i = 0; i < tmp.Length; i++)
        {
            MultTitle[i].text =  "x"+tmp[i];
            MultTitle2[i].text =  "x"+tmp[i];
        }
    }


    /// <summary>
    /// Restores all unicorns to the unpicked state, clears the group's counters and moves to the
    /// next group, lighting only its jihuo marker.
    /// </summary>
    void ResetUnicorn()
    {
        for (int i = 0; i < Unicorn.Length; i++)
        {
            Unicorn[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "白马1";
            Unicorn[i].transform.FindChild("dianji").gameObject.SetActive(false);
            Unicorn[i].transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
            Unicorn[i].transform.FindChild("jiantou").gameObject.SetActive(false);
            Unicorn[i].GetComponent<BoxCollider>().enabled = true;
        }
        foreach (GameObject item in jihuo)
        {
            item.SetActive(false);
        }        
        LevelUp = 0;
        UnicornNum = 0;
        HasOpen.Clear();
        group++;
        jihuo[group].SetActive(true);
        lockUnicorn = false;
    }
    private void InfoUnicorn(int index)
    {
        if (lockUnicorn)
        {
            return;
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameClick, false);
        lockUnicorn = true;
        Unicorn[index].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "白马2";
        Unicorn[index].transform.FindChild("dianji").gameObject.SetActive(true);

       

        // The result comes from the pick count, not from index. A "0" shows an arrow and counts
        // toward the level-up, and any other value is shown as "<value>X".
        if (CheckOpenDate[group].Split(',')[UnicornNum] != "0")
        {
            Unicorn[index].transform.FindChild("Label").GetComponent<UILabel>().text = CheckOpenDate[group].Split(',')[UnicornNum] + "X";
        }
        else
        {
            Unicorn[index].transform.FindChild("jiantou").gameObject.SetActive(true);
            jiantou[HasOpenJiantou].SetActive(true);
            HasOpenJiantou++;
            LevelUp++;
        }
        Unicorn[index].GetComponent<BoxCollider>().enabled = false;
        CheckNextGroup(); ;
    }

    /// <summary>
    /// Ends the turn in one of three ways. For group "2,5,0,2", 2 and 5 are added to HasOpen, 0
    /// raises LevelUp to 1, and the second 2 is already in HasOpen, so Bonus follows after 1.5
    /// seconds. For "0,3,0" the second 0 makes LevelUp 2 and the next group starts after 1 second.
    /// Because "0" is never added, it cannot trigger the bonus.
    /// </summary>
    private void CheckNextGroup()
    {
        if (LevelUp == 2)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, false);
            Invoke("LevelUpNextGroup", 1f);
            return;
        }

        if (!HasOpen.Contains(CheckOpenDate[group].Split(',')[UnicornNum]))
        {
            if (CheckOpenDate[group].Split(',')[UnicornNum] != "0")
            {
                HasOpen.Add(CheckOpenDate[group].Split(',')[UnicornNum]);
            }
            UnicornNum++;
            lockUnicorn = false;

        }
        else
        {
            // lockUnicorn stays set here, so no more picks are taken.
            Invoke("Bonus", 1.5f);
        }


    }

    private void LevelUpNextGroup()
    {
        ResetUnicorn();
    }

    private void Bonus()
    {
        BonusFeiEff[group].SetActive(true);
        BonusFei.SetActive(true);
        Invoke("SetBonusText", 1.5f);
    }

    private void SetBonusText()
    {
        StopDiamondStartEff();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameBouns, false);
        Mult.text = m_myMission.UnicornMagicMiniGame[3];
        // The win is entry 3 times the play cost, whatever value was matched; entry 3 "5" with a
        // cost of 10000 shows "50,000".
        Win.text = (long.Parse(m_myMission.UnicornMagicMiniGame[3]) * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost).ToString("n0");
        CollectEff1.SetActive(true);
        CollectEff2.SetActive(true);
        CollectEff3.SetActive(true);
        CollectAnim.enabled = true;
    }

    public void OnClickClose()
    {
        // The same product is sent unformatted, and it must be read before the array is cleared on
        // the next line.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (long.Parse(m_myMission.UnicornMagicMiniGame[3]) * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost).ToString(), "true");
        m_myMission.UnicornMagicMiniGame = null;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");    
    }

    #region Play AUdio

    /// <summary>
    /// Each clip is taken from the current mission's pack, or set to null when the pack lacks it.
    /// </summary>
    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameLevelUp") != null)
        {
            m_AudioMiniGameLevelUp = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameLevelUp");
        }
        else
        {
            m_AudioMiniGameLevelUp = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameBouns") != null)
        {
            m_AudioMiniGameBouns = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameBouns");
        }
        else
        {
            m_AudioMiniGameBouns = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameClick") != null)
        {
            m_AudioMiniGameClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameClick");
        }
        else
        {
            m_AudioMiniGameClick = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "MiniGameBGM") != null)
        {
            m_MiniGameBGM = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "MiniGameBGM");
        }
        else
        {
            m_MiniGameBGM = null;
        }
    }
    AudioSource m_Source;
    AudioClip m_MiniGameBGM;
    AudioClip m_AudioMiniGameLevelUp;
    AudioClip m_AudioMiniGameBouns;
    AudioClip m_AudioMiniGameClick;
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MiniGameBGM, true);
        }
    }

    /// <summary>
    /// m_Source is assigned only when effects were on at start, so this checks the same setting
    /// before touching it.
    /// </summary>
    private void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }

    #endregion

    #region 玩家点击
    /// <summary>
    /// Each handler passes its 1-based number minus one as the unicorn index.
    /// </summary>
    private void OnClickUnicorn1()
    {
        InfoUnicorn(0);
    }
    private void OnClickUnicorn2()
    {
        InfoUnicorn(1);
    }
    private void OnClickUnicorn3()
    {
        InfoUnicorn(2);
    }
    private void OnClickUnicorn4()
    {
        InfoUnicorn(3);
    }
    private void OnClickUnicorn5()
    {
        InfoUnicorn(4);
    }
    private void OnClickUnicorn6()
    {
        InfoUnicorn(5);
    }
    private void OnClickUnicorn7()
    {
        InfoUnicorn(6);
    }
    private void OnClickUnicorn8()
    {
        InfoUnicorn(7);
    }
    private void OnClickUnicorn9()
    {
        InfoUnicorn(8);
    }
    private void OnClickUnicorn10()
    {
        InfoUnicorn(9);
    }
    private void OnClickUnicorn11()
    {
        InfoUnicorn(10);
    }
    private void OnClickUnicorn12()
    {
        InfoUnicorn(11);
    }
    private void OnClickUnicorn13()
    {
        InfoUnicorn(12);
    }
    private void OnClickUnicorn14()
    {
        InfoUnicorn(13);
    }

    #endregion
}
