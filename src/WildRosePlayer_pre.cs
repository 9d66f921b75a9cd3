/*
 * Shows three jackpot counters (Minor, Major, Grand) that count up smoothly, and plays a collect
 * sequence when the jackpot event arrives. InitScr must run first: it caches the current mission,
 * registers for three events, swaps the background texture, loads a sound and computes the target
 * values. HandleEventMsg recomputes the targets on slotsResultOk or on any event whose numeric
 * value is 0, and Update moves the shown values toward the targets every frame. On
 * WildRoseJackPot, CreatCollect shows an effect, plays the sound and schedules CreatCollectReward
 * three seconds later. CreatCollectReward hides the effects and raises an alert for the tier that
 * matches the reward. OnDestroy unregisters all handlers.
 */
#region using

using UnityEngine;

#endregion

/// <summary>
/// 奖金
/// </summary>
public class WildRosePlayer_pre : ViewBase, EventHandler
{
    public UISprite JackPotBg;
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    /// <summary>
    /// CreatCollect indexes this array from 0 to 5 by collect pattern, so it needs at least six
    /// entries.
    /// </summary>
    public GameObject[] CollectEffObj;

    private SlotsAndRewardMgr slotsAndRewardMgr;

    private MissionDB.MissionInfo m_myMission;

    /// <summary>
    /// Seconds a counter takes to reach a new target, because each speed is computed as (target −
    /// shown) / speed.
    /// </summary>
    private float speed = 3;
    /// <summary>
    /// The *BonusGo floats are the values currently displayed; the long fields below are the
    /// targets they count toward.
    /// </summary>
    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;
    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;
    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;

    private AudioClip m_Audio;              //音效
    private AudioSource m_Source;           //播放音效资源
    private float AudioTime;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        RegisterEventHandle(EM_GAMEEVENT.WildRoseJackPot, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);

        InitBG();
        //加载Bonus出现之前的音效
        initSoundEff();

        // Target = fixed amount + per-cost amount × play cost. For example, OnceMinor 1000,
        // OnceMinorBase 50 and cost 20 give 2000.
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

        // Continuing the example: shown 500 and target 2000 give 500 per second, so the counter
        // arrives in about 3 seconds.
        MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
        MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
        GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

        // When the target is not above the shown value, the counter jumps straight to it; the
        // counters never animate downward.
        if (MinorSpeed <= 0)
        {
            MinorSpeed = 0;
            MinorBonusGo = MinorBonus;
        }

        if (MajorSpeed <= 0)
        {
            MajorSpeed = 0;
            MajorBonusGo = MajorBonus;
        }

        if (GrandSpeed <= 0)
        {
            GrandSpeed = 0;
            GrandBonusGo = GrandBonus;
        }
    }

    /// <summary>
    /// 刷新牌运好时展示
    /// </summary>
    /// <param name="EventId"></param>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.WildRoseJackPot)
        {
            CreatCollect();
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk
            || (int)EventId == 0)
        {
            // Same target and speed calculation as InitScr, redone because the play cost or
            // mission values may have changed.
            MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
            GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

            MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
            MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
            GrandSpeed = (GrandBonus - GrandBonusGo) / speed;

            if (MinorSpeed <= 0)
            {
                MinorSpeed = 0;
                MinorBonusGo = MinorBonus;
            }

            if (MajorSpeed <= 0)
            {
                MajorSpeed = 0;
                MajorBonusGo = MajorBonus;
            }

            if (GrandSpeed <= 0)
            {
                GrandSpeed = 0;
                GrandBonusGo = GrandBonus;
            }
        }
    }

    #region 数值计算，3DText的显示
    void Update()
    {
        // Snaps to the target once the remaining gap is less than one millisecond's worth of
        // travel. A frame that overshoots makes the gap negative, and the next frame snaps back to
        // the exact target.
        if (MinorBonus - MinorBonusGo < MinorSpeed / 1000)
        {
            MinorBonusGo = MinorBonus;
        }
        else
        {
            MinorBonusGo += MinorSpeed * Time.deltaTime;
        }

        if (MajorBonus - MajorBonusGo < MajorSpeed / 1000)
        {
            MajorBonusGo = MajorBonus;
        }
        else
        {
            MajorBonusGo += MajorSpeed * Time.deltaTime;
        }

        if (GrandBonus - GrandBonusGo < GrandSpeed / 1000)
        {
            GrandBonusGo = GrandBonus;
        }
        else
        {
            GrandBonusGo += GrandSpeed * Time.deltaTime;
        }

        // "n0" rounds to a whole number with culture-specific thousands separators.
        MiniValue.text = MinorBonusGo.ToString("n0");
        MajorValue.text = MajorBonusGo.ToString("n0");
        GrandValue.text = GrandBonusGo.ToString("n0");
    }
    #endregion

    private void CreatCollect()
    {
         // A null or empty pattern skips everything: no effect, no sound and no reward alert.
         if (string.IsNullOrEmpty(m_myMission.WildRoseCollect))
         {
             return; 
         }

         // A pattern not listed here shows no effect but still plays the sound and schedules the
         // reward three seconds later.
         switch (m_myMission.WildRoseCollect)
         {
             case "0,1,2":
                 CollectEffObj[0].SetActive(true); 
                 break;
             case "1,2,3":
                 CollectEffObj[1].SetActive(true); 
                 break;
             case "2,3,4":
                 CollectEffObj[2].SetActive(true);    
                 break;
             case "0,1,2,3":
                 CollectEffObj[3].SetActive(true); 
                 break;
             case "1,2,3,4":
                 CollectEffObj[4].SetActive(true); 
                 break;
             case "0,1,2,3,4":
                 CollectEffObj[5].SetActive(true); 
                 break;
         }

        //聚宝盆开启播放音效
        PlayDiamondStartEff();

        //调用弹出奖金框的函数
        Invoke("CreatCollectReward", 3.0f);
    }

    /// <summary>
    /// 创建牌运好时的奖励
    /// </summary>
    private void CreatCollectReward()
    {
        //聚宝盆停止时播放音效
        StopDiamondStartEff();
        // Every effect object is hidden, whichever one was shown.
        for (int i = 0; i < CollectEffObj.Length; i++)
        {
            CollectEffObj[i].SetActive(false);
        }
        Debuger.LogError("奖金" + m_myMission.OnceRewardNum);
        // The reward is compared with the current targets, so a reward equal to none of them shows
        // no alert.
        if (m_myMission.OnceRewardNum > 0)
        {
            if (m_myMission.OnceRewardNum == MinorBonus)
            {
                // The alert is delayed 0.2 seconds, and the tier name is passed as its parameter.
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 0.2f, "Minor");
            }
            else if (m_myMission.OnceRewardNum == MajorBonus)
            {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 0.2f, "Major");
            }
            else if (m_myMission.OnceRewardNum == GrandBonus)
            {
                m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.WildRoseJackPotBonus, 0.2f, "Grand");
            }
        }
    }

    /// <summary>
    /// 替换聚宝盆背景图
    /// </summary>
    void InitBG()
    {
        string name = "JackPotBg"; //图片命名
        string MissionName = m_myMission.name;//聚宝盆的名称为：任务的名称

        // Loads the texture named "JackPotBg" from the resource pack named after the mission and
        // applies it to JackPotBg through the "AllPngWH" atlas.
        Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, name);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(JackPotBg, name, texture, "AllPngWH");
    }
    void OnDestroy()
    {
        // Unregistering here stops the event manager from calling a destroyed object.
        UnregisterObjEvent(this);
    }

    /// <summary>
    /// 加载Bonus出现之前的音效
    /// </summary>
    private void initSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;//聚宝盆的名称为：任务的名称

        // If the mission's pack has no "JackpotWinBefore" clip, m_Audio stays null and AudioTime
        // keeps its previous value.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "JackpotWinBefore") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "JackpotWinBefore");
            AudioTime = m_Audio.length;            
        }
        else
        {
            m_Audio = null;
        }
    }


    /// <summary>
    /// 聚宝盆开启的音效播放
    /// </summary>
    private void PlayDiamondStartEff()
    {
        // Sound plays only when the effect setting is nonzero; m_Source is assigned only on this
        // path.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
        }
    }

    /// <summary>
    /// 聚宝盆开启停止播放音效
    /// </summary>
    private void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // The clip may already have finished before the three-second delay, in which case
            // nothing needs stopping.
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }
}
