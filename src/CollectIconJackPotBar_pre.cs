/*
 * Drives a jackpot bar. InitScr loads the background and, for each CollectIconJackPot entry, its
 * count label and one or two icon sprites. Update eases six bonus labels toward the mission's
 * CollectIconBonus values. The CollectIconJackPot event highlights the won slot, plays the finish
 * sound and spawns reward animations on the ChPos cells. After bonusTime seconds it hides the
 * highlight, shows the bonus alert and stops the sound.
 */
using UnityEngine;
using System;

public class CollectIconJackPotBar_pre : ViewBase, EventHandler
{

    public UISprite[] CollectIcon;
    public UISprite[] CollectIconTwo;
    public UILabel[] CollectNum;
    public UILabel[] BonusValue;
    public GameObject[] BonusAm;
    /// <summary>
    /// Values currently displayed; Update reads the first six CollectIconBonus entries and writes
    /// one label per BonusValue, which must hold no more than six.
    /// </summary>
    private float[] bonus = new float[6];
    private SlotsAndRewardMgr slotsAndRewardMgr;

    private bool m_IfPointFinish;

    private float m_DiamondFinishTime = 0.1f;
    private float m_DiamondFinishTimeGo;

    private float m_DelayCollectTime = 0.1f;
    private float m_DelayCollectTimeGo;
    public float bonusTime = 3.0f;

    private bool m_IfDelayCollect;

    private bool m_IsPlayedDiamondStartEff;
    private bool m_IsPlayedDiamondFinishEff;

    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;

    private AudioClip m_DiamondFinishAudio;
    private AudioSource m_DiamondFinishSource;

    private AudioClip m_DiamondStartAudio;
    private AudioSource m_DiamondStartSource;
    private MissionDB.MissionInfo m_myMission;
    private GameObject m_Father;

    public UISprite CollectIconJackPotBarBG;


    bool hasBouns;
    float bonusTimeGo;


    // Use this for initialization
    public void InitScr(GameObject father)
    {
        // The mission is read before InitBG runs, because InitBG needs its CollectIconJackPot
        // list.
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        safeUseDB();

        initSoundEff();

        RegisterEventHandle(EM_GAMEEVENT.CollectIconJackPot, this);

        InitBG();

        m_Father = father;
        slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr>();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectIconJackPot)
        {
            GetBouns();
        }
    }

    /// <summary>
    /// CollectIconBonusPos selects the highlight to show; setting hasBouns starts the timer in
    /// Update that later hides it.
    /// </summary>
    private void GetBouns()
    {
        SlotsRewardMgr Reward = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();

        BonusAm[m_myMission.CollectIconBonusPos].SetActive(true);

        hasBouns = true;
        PlayDiamondFinishEff();

        if (m_ControlMgr.m_DBMgr.m_slotsDB.ChPos != null)
        {
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.ChPos.Length; i++)
            {
                // Each ChPos entry is parsed as a cell index and must be an integer string.
                Reward.CreatWildObj(int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.ChPos[i]), Reward.RewardAnim_pre, false);
            }
        }
    }

    void Update()
    {
        if (m_myMission.CollectIconBonus != null)
        {
            for (int i = 0; i < bonus.Length; i++)
            {
                // When the target is less than 10 above the shown value, including when it is
                // lower, the value snaps; otherwise it moves 3% of the gap each frame. Example:
                // shown 0 and target 1000 give 30, then 59.1. The speed depends on frame rate.
                if (float.Parse(m_myMission.CollectIconBonus[i]) - bonus[i] < 10)
                {
                    bonus[i] = float.Parse(m_myMission.CollectIconBonus[i]);
                }
                else
                {
                    bonus[i] = Mathf.Lerp(bonus[i], float.Parse(m_myMission.CollectIconBonus[i]), 0.03f);
                }
            }

            for (int i = 0; i < BonusValue.Length; i++)
            {
                // "n0" rounds to a whole number with group separators set by the current culture:
                // 1234.4 shows as "$1,234" in en-US.
                BonusValue[i].text = "$" + bonus[i].ToString("n0");
            }
        }

        if (hasBouns)
        {
            bonusTimeGo += Time.deltaTime;

            // bonusTime can be set in the inspector; the step runs once, and the timer restarts
            // only on the next event.
            if (bonusTimeGo >= bonusTime)
            {
                hasBouns = false;
                bonusTimeGo = 0.0f;

                BonusAm[m_myMission.CollectIconBonusPos].SetActive(false);

                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CollectIconJackPotBonus, string.Empty, null, string.Empty, true);
                StopDiamondFinishEff();
            }
        }


    }

    void InitBG()
    {

        string resource = "CollectIconJackPotBar";
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resource);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIconJackPotBarBG, resource, tex, "AllPngWH", string.Empty);

        CollectIconJackPotBarBG.MakePixelPerfect();


        // Entries read count*icon or count*iconA-iconB. "3*A-B" sets the label to "3", CollectIcon
        // to "ACollectIcon" and CollectIconTwo to "BCollectIcon". An entry without '*' throws at
        // Icon[1]. The label and sprite arrays must be at least as long as this list.
        for (int i = 0; i < m_myMission.CollectIconJackPot.Length; i++)
        {
            string[] Icon = m_myMission.CollectIconJackPot[i].Split('*');
            CollectNum[i].text = Icon[0];
            if (Icon[1].Contains("-")) 
            {
                resource = Icon[1].Split('-')[0] + "CollectIcon";
                tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resource);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIcon[i], resource, tex, "AllPngWH", string.Empty);

                // Resizes the sprite to its new texture's size after the atlas swap.
                CollectIcon[i].MakePixelPerfect();

                resource = Icon[1].Split('-')[1] + "CollectIcon";
                tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resource);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIconTwo[i], resource, tex, "AllPngWH", string.Empty);

                CollectIconTwo[i].MakePixelPerfect();
            }
            else
            {
                resource = Icon[1] + "CollectIcon";
                tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, resource);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(CollectIcon[i], resource, tex, "AllPngWH", string.Empty);

                CollectIcon[i].MakePixelPerfect();
            }

        }
    }

    #region   oooooooooooooooooo  SoundEffect  oooooooooooooooooooooooooooooooo  audio  oooooooooooooooooooooo  声音部分oooooooooooooooooooo

    /// <summary>
    /// Clips missing from the resource pack fall back to the defaults set in the inspector.
    /// </summary>
    private void initSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectJackPotStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectJackPotStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectJackPotFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectJackPotFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }

    private void PlayDiamondFinishEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
        }
    }

    private void PlayDiamondStartEff()
    {
        // The flag lets the start sound play at most once for the life of this component.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff)
        {
            m_IsPlayedDiamondStartEff = true;
            m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
        }
    }

    private void StopDiamondFinishEff()
    {
        // Stops the finish sound only if it was started and is still playing.
        if (m_DiamondFinishSource != null && m_DiamondFinishSource.isPlaying)
        {
            m_DiamondFinishSource.Stop();
        }
    }

    private void StopDiamondStartEff()
    {
        if (m_DiamondStartSource != null && m_DiamondStartSource.isPlaying)
        {
            m_DiamondStartSource.Stop();
        }
    }
    #endregion oooooooooooooooooo  SoundEffect  oooooooooooooooooooooooooooooooo  audio  oooooooooooooooooooooo  声音部分oooooooooooooooooooo

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
