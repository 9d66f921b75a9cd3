/*
 * Shows the jackpot win alert. Awake starts the jackpot clip and, for missions with a turntable
 * array, hides the collect button and closes the alert after six seconds. F_ShowAlert opens one of
 * four panels; for "Super" it first builds one panel copy per listed tier and works out the minor,
 * major and grand amounts. Update counts the shown amounts up over the clip's length.
 * OnClickClose, reached from the Esc event, the timer or OnClickGoto, pays out or clears the
 * reward and returns the alert result.
 */
using UnityEngine;
using System.Collections.Generic;

public class WildRoseJackPotBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[]         winJackPotAlert;
    public UILabel              MinorWinBonus;
    public UILabel              MajorWinBonus;
    public UILabel              GrandWinBonus;
    public AudioClip[]          WinSoundEff;
    public GameObject[]         SuperJackObj;
    public GameObject[]         SuperJackTitle;
    public GameObject           CollectObj;

    MissionDB.MissionInfo       m_myMission;
    /// <summary>
    /// Set at the end of SetSuperJackpot; until then Update leaves the super labels untouched.
    /// </summary>
    bool                        superJackIsDone;
    /// <summary>
    /// Amount shown on the three regular labels, counted up to OnceRewardNum.
    /// </summary>
    float                       AddBonus;
    float                       MinorBonus;
    float                       MajorBonus;
    float                       GrandBonus;
    /// <summary>
    /// Counted-up versions of MinorBonus, MajorBonus and GrandBonus, used for the super labels.
    /// </summary>
    float                       MinorBonusGo;
    float                       MajorBonusGo;
    float                       GrandBonusGo;

    AudioClip                   m_Audio;
    AudioSource                 m_Source;
    float                       AudioTime;

    /// <summary>
    /// Tier indexes from SuperJackpot, sorted. Entry i pairs with SuperJackObjList[i] and
    /// SuperJackLableList[i].
    /// </summary>
    List<int>                   SuperJackpotIndex = new List<int>();
    List<GameObject>            SuperJackObjList = new List<GameObject>();
    List<UILabel>               SuperJackLableList = new List<UILabel>();

    void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        initSoundEff();
        PlayDiamondStartEff();

        if (m_myMission.MinersTurntableArr != null)
        {
            CollectObj.SetActive(false);
            // With a turntable array the alert closes on its own, and OnClickClose then zeroes the
            // reward instead of paying it.
            Invoke("OnClickClose", 6.0f);
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        // Dims the alert backdrop to half alpha.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.5f);
        if (Parameter == "Minor")
        {
            winJackPotAlert[0].SetActive(true);
        }
        else if (Parameter == "Major")
        {
            winJackPotAlert[1].SetActive(true);
        }
        else if (Parameter == "Grand")
        {
            winJackPotAlert[2].SetActive(true);
        }
        else if (Parameter == "Super")
        {
            SetSuperJackpot();
            winJackPotAlert[3].SetActive(true);
        }
        // The win sound plays for any parameter, including one that matches no panel.
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0], false);
    }

    public void SetSuperJackpot()
    {
        foreach (string jackpot in m_myMission.SuperJackpot)
        {
            // Takes the text after the first '-' as the tier index; for example, "x-2" gives 2 and
            // selects SuperJackObj[2].
            SuperJackpotIndex.Add(int.Parse(jackpot.Split(new char[] { '-' })[1]));
        }
        // Sorting makes the layout and label order follow tier order.
        SuperJackpotIndex.Sort();

        for (int i = 0; i < SuperJackpotIndex.Count; i++)
        {
            CreatSuperJackpot(i, SuperJackpotIndex[i]);
        }

        // Panels are placed according to how many there are; any other count keeps the scale from
        // CreatSuperJackpot. With five panels, all shrink from 0.8 to 0.6.
        switch (SuperJackpotIndex.Count)
        {
            case 2:
                SuperJackObjList[1].transform.localPosition = new Vector3(-280, 0, 0);
                SuperJackObjList[0].transform.localPosition = new Vector3(280, 0, 0);
                break;
            case 3:
                SuperJackObjList[2].transform.localPosition = new Vector3(0, 120, 0);
                SuperJackObjList[1].transform.localPosition = new Vector3(-280, -100, 0);
                SuperJackObjList[0].transform.localPosition = new Vector3(280, -100, 0);
                break;
            case 4:
                SuperJackObjList[3].transform.localPosition = new Vector3(280, 130, 0);
                SuperJackObjList[2].transform.localPosition = new Vector3(-280, 130, 0);
                SuperJackObjList[1].transform.localPosition = new Vector3(-280, -100, 0);
                SuperJackObjList[0].transform.localPosition = new Vector3(280, -100, 0);
                break;
            case 5:
                SuperJackObjList[4].transform.localPosition = new Vector3(0, 20, 0);
                SuperJackObjList[3].transform.localPosition = new Vector3(280, 180, 0);
                SuperJackObjList[2].transform.localPosition = new Vector3(-280, 180, 0);
                SuperJackObjList[1].transform.localPosition = new Vector3(-280, -130, 0);
                SuperJackObjList[0].transform.localPosition = new Vector3(280, -130, 0);
                SuperJackObjList[0].transform.localScale = new Vector3(0.6f, 0.6f, 1);
                SuperJackObjList[1].transform.localScale = new Vector3(0.6f, 0.6f, 1);
                SuperJackObjList[2].transform.localScale = new Vector3(0.6f, 0.6f, 1);
                SuperJackObjList[3].transform.localScale = new Vector3(0.6f, 0.6f, 1);
                SuperJackObjList[4].transform.localScale = new Vector3(0.6f, 0.6f, 1);
                break;
        }

        superJackIsDone = true;
        // Each tier amount is a fixed part plus a base scaled by the bet; for example, 1000 + 20 ×
        // 50 gives 2000.
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        // Titles are indexed from two panels up: two panels show SuperJackTitle[0], and five show
        // SuperJackTitle[3].
        SuperJackTitle[SuperJackpotIndex.Count - 2].SetActive(true);
    }

    public void CreatSuperJackpot(int i, int index)
    {
        SuperJackObjList.Add(Instantiate(SuperJackObj[index]) as GameObject);
        SuperJackObjList[i].transform.SetParent(winJackPotAlert[3].transform);
        SuperJackObjList[i].transform.localScale = new Vector3(0.8f, 0.8f, 1);
        // The copied prefab must contain this child path for its amount label.
        SuperJackLableList.Add(SuperJackObjList[i].transform.FindChild("anmintion/02/minor02/Num").GetComponent<UILabel>());
    }

    public void Update()
    {
        // Reset every frame, which holds the alert at (0, 180, -100).
        transform.localPosition = new Vector3(0, 180, -100);

        // Within 10 of the target the value snaps. Otherwise it grows by target / (clip length −
        // 2) per second: 8000 with a 6-second clip rises 2000 per second and arrives after about
        // four seconds, two before the clip ends.
        if (m_myMission.OnceRewardNum - AddBonus < 10)
        {
            AddBonus = m_myMission.OnceRewardNum;
        }
        else
        {
            AddBonus += m_myMission.OnceRewardNum / (m_Audio.length - 2) * Time.deltaTime;
        }
        // All three regular labels show the same amount; which one is seen depends on the panel
        // that was opened.
        MinorWinBonus.text = AddBonus.ToString("n0");
        MajorWinBonus.text = AddBonus.ToString("n0");
        GrandWinBonus.text = AddBonus.ToString("n0");

        if (superJackIsDone)
        {
            if (MinorBonus - MinorBonusGo < 10)
            {
                MinorBonusGo = MinorBonus;
            }
            else
            {
                MinorBonusGo += MinorBonus / (m_Audio.length - 2) * Time.deltaTime;
            }
            if (MajorBonus - MajorBonusGo < 10)
            {
                MajorBonusGo = MajorBonus;
            }
            else
            {
                MajorBonusGo += MajorBonus / (m_Audio.length - 2) * Time.deltaTime;
            }
            if (GrandBonus - GrandBonusGo < 10)
            {
                GrandBonusGo = GrandBonus;
            }
            else
            {
                GrandBonusGo += GrandBonus / (m_Audio.length - 2) * Time.deltaTime;
            }

            for (int i = 0; i < SuperJackpotIndex.Count; i++)
            {
                // Tier 0 shows the minor amount, 1 the major and 2 the grand; any other index
                // leaves its label unchanged.
                switch (SuperJackpotIndex[i])
                {
                    case 0:
                        SuperJackLableList[i].text = MinorBonusGo.ToString("n0");
                        break;
                    case 1:
                        SuperJackLableList[i].text = MajorBonusGo.ToString("n0");
                        break;
                    case 2:
                        SuperJackLableList[i].text = GrandBonusGo.ToString("n0");
                        break;
                }
            }
        }
    }

    public void OnClickClose()
    {
        StopDiamondStartEff();
        // With a turntable, the reward is reset to zero and no coin event is sent. Otherwise the
        // reward is paid, and the win-line manager on LinePanel is notified when the collect name
        // is WildRose or VampireMoney.
        if (m_myMission.MinersTurntableArr != null)
        {
            m_myMission.OnceRewardNum = 0;
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_myMission.OnceRewardNum.ToString(), "true");
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "WildRose")
            {
                GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().CheckWildRosePlayOK();
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "VampireMoney")
            {
                GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().CheckVampireMoneyPlayOK();
            }
        }
        UnregisterObjEvent(this);
        // Returns forgo as the alert result.
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    void OnClickGoto()
    {
        OnClickClose();
    }

    void initSoundEff()
    {
        string ResPackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // A clip missing from the pack leaves m_Audio null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "JackPotSelect") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ResPackName, "JackPotSelect");
            AudioTime = m_Audio.length;
        }
        else
        {
            m_Audio = null;
        }
    }

    void PlayDiamondStartEff()
    {
        // m_Source is only assigned when effects are on, so the stop checks the same setting.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }
}
