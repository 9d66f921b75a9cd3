/*
 * Shows the pop-up for the newly unlocked mission named by V_LvUpOpenMission: Start plays the
 * level sound and shows its icon, and F_ShowAlert records whether that mission's resource pack is
 * already present. OnClickToPlay then takes one of three exits: an update prompt when the mission
 * needs a newer game version, entering the Game scene when the pack is present, or returning to
 * the Scence scene otherwise. Entering the game is deferred, because LoadFinsh_CallBack only
 * raises m_IsCanEnterGame and the next Update saves the mission's time stamp, switches scene and
 * closes. A separate timer in Update closes the pop-up by itself once MoveEnd has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnLockNewMission_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite MissionIcon;
    public AudioClip NewLevelSoundEff;
    /// <summary>
    /// Filled in F_ShowAlert from the NewIcon1 and NewIcon2 atlases in Resources; ShowMissionIcon
    /// searches them in that order.
    /// </summary>
    UIAtlas[] PrefabIconAtlas = new UIAtlas[2];
    AudioSource m_EffSource;
    string MissionResPackPath = "";
    bool m_IsHaveResPack;
    //档超过主界面自动关闭允许的最大时间，单位为秒
    float m_DelayCloseTime0 = 3;
    //档前已运行的关闭时间
    bool m_IfDelayClose0;
    float m_DelayCloseGo0 = 0;
    bool m_IsCanEnterGame = false; MissionDB.MissionInfo wantMission = null;
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/8新UI/NewIcon" + (i + 1));
        }
        // For mission "abc" the path is "ms/abc.assetbundle"; it is copied into PackPath only when
        // the game is entered.
        MissionResPackPath = "ms/" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + ".assetbundle";
        // A pack already loaded or on disk lets OnClickToPlay enter the new machine at once.
        if (m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission)
            || m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission))
        {
            Debug.Log("资源包预先存在");
            m_IsHaveResPack = true;
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
    }

    /// <summary>
    /// Starts the auto-close count; Update calls OnClickClose once more than 3 seconds have passed
    /// and then stops counting.
    /// </summary>
    void MoveEnd()
    {
        //防止长时间停留在主界面，自动关闭
        m_IfDelayClose0 = true;
    }

    #region 事件处理
    public void F_ClosedAlert()
    {
        safeUseDB();
    }


    /// <summary>
    /// Any reply other than "1" marks the pack as absent, so a later OnClickToPlay returns to the
    /// Scence scene instead of entering the game.
    /// </summary>
    void LoadResPackFinsh_CallBack(string xml)
    {
        if (xml == "1")
        {
            Debug.Log("资源包存在");
        }
        else
        {
            Debug.Log("没找到资源包："+m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission);
            m_IsHaveResPack = false;
        }
    }

    /// <summary>
    /// Deletes the atlases tagged "icon", which include the one ShowMissionIcon builds when the
    /// icon comes from a file.
    /// </summary>
    void OnClickClose()
    {
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon");
    }

    void OnClickToPlay()
    {
        wantMission = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission);
        if (wantMission != null)
        {
            // The version check comes first, so a mission needing a newer version is never entered
            // even when its pack is present.
            if (wantMission.NeedVer > m_ControlMgr.m_PhoneHelper.V_GameVer)
            {   
                OnClickClose();
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.NeedUpdateVer, "1");
            }
            else if (m_IsHaveResPack)
            {
                // Pack index, name, icon type and path are all those of the unlocked mission.
                m_ControlMgr.m_DBMgr.Packindex = wantMission.Index;
                m_ControlMgr.m_DBMgr.PackName = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission;
                // With mission "abc" and IconType 2 this is "abc_2".
                m_ControlMgr.m_DBMgr.PackNameRes = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_" + wantMission.IconType;
                m_ControlMgr.m_DBMgr.PackPath = MissionResPackPath;
                // Called directly with "1", so entry always goes through Update on a following
                // frame.
                LoadFinsh_CallBack("1");
            }
            else
            {
                OnClickClose();
                m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true);
            }
        }
        else
        {
            Debug.LogError("没有找到对应关卡信息");
            OnClickClose();
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true);
        }
        
    }

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NewLevelSoundEff, false);
        }
        ShowMissionIcon();
    }

    void Update()
    {
        if (m_IfDelayClose0)
        {
            m_DelayCloseGo0 += Time.deltaTime;
            if (m_DelayCloseGo0 > m_DelayCloseTime0)
            {
                m_IfDelayClose0 = false;
                m_DelayCloseGo0 = 0;
                OnClickClose();
            }
        }
        // Cleared first so the entry runs once. The tutorial step is tracked only while both
        // novice flags are 0, and setting flag 7 to 1 keeps it from being tracked again.
        if (m_IsCanEnterGame)
        {
            m_IsCanEnterGame = false;
            if (wantMission != null)
            {
                List<int> timeList = new List<int>();
                timeList = m_ControlMgr.m_ResHelper.F_GetDateTime();
                m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(wantMission.Id,timeList);
                m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
                m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false);
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0
                    && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 == 0)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_7 = 1;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("7_BackHome", "TutorialStepNew", "TutorialNew", 1);
                }
                OnClickClose();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }
    #endregion

    /// <summary>
    /// The sprite name is the mission name plus "_1". The first prefab atlas that holds it is used;
    /// failing that, "icon/&lt;name&gt;_1.png" is loaded from the resource files into an atlas
    /// tagged "icon". If neither has it, the sprite is left as it was, and the scale is set to 124
    /// by 124 in every case.
    /// </summary>
    void ShowMissionIcon()
    {
        bool IsInPrefab = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1"))
            {
                IsInPrefab = true;
            }
        }
        if (IsInPrefab)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; i++)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1"))
                {
                    MissionIcon.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1";
        }
        else
        {
            string path = "icon/" + m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpOpenMission + "_1.png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(path))
            {
                Texture2D texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(path);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, path, texture, "AllPngWH", "icon");
            }
        }
        MissionIcon.transform.localScale = new Vector3(124f,124f,1f);
    }

    /// <summary>
    /// Any reply but "1" closes, clears the loaded packs and returns to the Scence scene.
    /// </summary>
    void LoadFinsh_CallBack(string xml)
    {
        if (xml == "1")
        {
            m_IsCanEnterGame = true;
        }
        else
        {
            OnClickClose();
            m_ControlMgr.m_ResHelper.F_CleanAllLoadResPack();
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true);
        }
    }


}
