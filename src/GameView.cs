/*
 * Drives the slot game screen. Awake resets per-session counters and swaps icon, wild-change and
 * combined-block textures from the current mission's resource pack. Start registers for the
 * ActiveOk and FacebookBonusEvent events, shows the prop button and spawns the first SpinR loader.
 * Update then runs three timers: a SpinR resync while V_CanSyncSpinR is set, an ad-video request
 * while ads are on, and a periodic check that downloads the pack of the next unlocked mission.
 * HandleEventMsg refreshes the prop button and reward labels on ActiveOk.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameView : ViewBase, EventHandler
{
    public Transform GameConsoleTf;
    public GameObject LoadForSpin;
    public GameObject videoObj;
    public GameObject PropObj;
    public UISprite BackGroundImg;
    public UISprite BackGroundIcon;
    public UISprite BackGroundIcon2;
    public UISprite BackGroundIcon3;
    public GameObject BackPlayMovieImg;
    public UISprite ChangeImg;
    public UIAtlas SpecBounsAtlas;
    public UIAtlas SpecScatterAtlas;
    public UIAtlas SpecWildAtlas;
    public UIAtlas SpecChangeAtlas;
    public UIAtlas SpecLongAtlas;
    public UIAtlas ChangeingAtlas;
    public UIAtlas SpecChangeAtlas256;
    public UIAtlas ChangeingAtlas256;
    public UIAtlas Round2x2Atlas;
    public UIAtlas Round3x3Atlas;
    public UIAtlas DragonsAtlas;
    public NoviceTipsGame_pre NoviceTipsObj;
    public GameObject NoviceTipsActiveObj;

    private Texture2D Change;
    private SettingDB.ActivityInfo m_activityTemp;
    private int m_ActivityNum;

    private float m_CheckDownLoadNextLvlTime = 21.0f;
    private float m_CheckDownLoadNextLvlGo = 31;//为了确保游戏已经加载完

    /// <summary>
    /// Starts at 40 of a 50-second period, so the first ad-video request comes about 10 seconds
    /// after ads are on, then every 50 seconds.
    /// </summary>
    float m_ChangeTimeGo = 40;
    float m_ChangeTime = 50;

    /// <summary>
    /// Seconds between SpinR resyncs. The counter m_SpinRTimeGo restarts from zero whenever
    /// V_CanSyncSpinR is false.
    /// </summary>
    float m_SpinRReUpdate = 60;

    private MissionDB.MissionInfo m_missionInfo;
    private string m_MissionResPackPath;
    private string packName = string.Empty;
    private string m_BackImg = string.Empty;
    private string m_GoToImg = string.Empty;
    private string m_CloseImg = string.Empty;

    public List<UIAtlas> BigIconAdminList = new List<UIAtlas>();

    public UILabel ExpLabX2;
    public UILabel WinLabX2;
    public UILabel RaceLabX2;

    public GameObject Center;


    /// <summary>
    /// While true, Update counts time toward the next SpinR resync. While false, the counter is
    /// held at zero.
    /// </summary>
    public bool V_CanSyncSpinR;
    private float m_SpinRTimeGo;

    void Awake()
    {
        safeUseDB();
        // These counters and check flags are reset on every creation of the game view.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
        m_ControlMgr.m_PhoneHelper.HasCheckMission = false;
        m_ControlMgr.m_PhoneHelper.HasCheckActivity = false;

        // The level-loading timing is reported only when a start time was recorded, that is, when
        // it is nonzero.
        if (m_ControlMgr.m_PhoneHelper.m_StartTimeLelLoading != 0)
        {
            m_ControlMgr.m_PhoneHelper.GetTimingTrackLelLoading();
        }
        m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;

        packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        // Only the ThreeThreeThree panel loads a "slotsIcon" texture. If that texture is missing,
        // BackGroundIcon is left as it was.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slotsIcon");
            if (Change != null)
            {
                Debuger.Log("slotsIconslotsIconslotsIconslotsIcon");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon, Change);
            }
        }

        //----判断icon是哪种类型
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
        {
            // A "1" in V_SlotIcon puts the "slots3" texture on BackGroundIcon3. Any other
            // non-empty list puts "slots_2" on BackGroundIcon2.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots3");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon3, Change);
            }
            else
            {
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, "slots_2");
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(BackGroundIcon2, Change);
            }
        }


        // Both helpers retarget the shared ChangeImg sprite. When both slot styles apply,
        // ChangeImg ends on whatever CombBlockIconRes assigned last.
        ChangeWildAnimRes();

        CombBlockIconRes();
    }
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

        RegisterEventHandle(EM_GAMEEVENT.FacebookBonusEvent, this);

        // Counts how many times the game view has started.
        m_ControlMgr.m_PhoneHelper.HasEnterGame += 1;

        // The prop button appears only when control 8 is on and the player holds at least one of
        // prop 1001 or 1002. HandleEventMsg repeats the same check on ActiveOk.
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8))
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) > 0 || m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) > 0)
            {
                PropObj.SetActive(true);
            }
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.SaveNewNoviceTipsInfo();
        }

        // The first SpinR sync runs right away. Later ones come from Update.
        SyncSpinR();
    }

    /// <summary>
    /// 判断设备空间是否可以下载
    /// </summary>
    /// <returns></returns>
    private bool IsEnoughFreeSpace()
    {
        // Compares free device space with the mission's FileSize. The size is stored as
        // V_DownFileSize only when it fits; for example, 50 free against 80 required returns false
        // and stores nothing.
        long phone = m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();
        if (phone < m_missionInfo.FileSize)
        {
            return false;
        }

        m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
        return true;
    }
    void DownLoadFinsh_CallBack(string xml)
    {
        // ResHelper answers 1 for a finished download, which chains to the next level, and 0 for a
        // failed one, which stops the chain; a non-numeric reply throws.
        int result = int.Parse(xml);
        switch (result)
        {
            case 1:
                DownLoadNextLevel();
                break;
            case 0:
                break;
        }
    }
    /// <summary>
    /// 关卡依赖关系，完成后再下载下一关已经解锁的关卡
    /// </summary>
    void DownLoadNextLevel()
    {
        // Works on the head of V_NextOpenMission. If the head's pack file already exists, the head
        // is removed and the method recurses to the next entry. If a download starts, the head
        // stays and the success callback calls back here. If the mission's resources are already
        // loaded, the chain stops with the head kept.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            m_missionInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission[0]);
            // Local path of the pack; for example, a mission named Foo gives "ms/Foo.assetbundle".
            m_MissionResPackPath = "ms/" + m_missionInfo.name + ".assetbundle";
            if (!m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name))
            {
                if (!m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name))
                {
                    // Nothing starts while another download runs or space is short. Update tries
                    // again while the list is non-empty.
                    if (!m_ControlMgr.m_ResHelper.V_IsDownFile && IsEnoughFreeSpace())
                    {
                        m_ControlMgr.m_ResHelper.m_IfDownLoadNExtLevel = true;
                        m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, m_MissionResPackPath, m_missionInfo.name, DownLoadFinsh_CallBack);
                    }
                }
                else
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.RemoveAt(0);
                    DownLoadNextLevel();
                }
            }

        }

    }
    private void SyncSpinR()
    {
        // Each sync spawns a new LoadForSpin copy under the game console at a fixed local position
        // and hands it to F_SpinR.
        GameObject vipup = (GameObject)Instantiate(LoadForSpin);
        vipup.transform.parent = GameConsoleTf.transform;
        vipup.transform.localPosition = new Vector3(555, 80, -93);
        vipup.transform.localScale = Vector3.one;
        m_ControlMgr.m_DBMgr.m_RaceDB.F_SpinR(vipup);
    }

    void Update()
    {
        //是否需要同步
        if (V_CanSyncSpinR)
        {
            m_SpinRTimeGo += Time.deltaTime;
            if (m_SpinRTimeGo > m_SpinRReUpdate)
            {
                m_SpinRTimeGo = 0;
                SyncSpinR();
            }
        }
        else
        {
            m_SpinRTimeGo = 0;
        }


        // While ads are off, the video object is hidden every frame. m_ChangeTimeGo keeps its
        // value until ads return.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFAd)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo >= m_ChangeTime)
            {
                m_ChangeTimeGo = 0;
                m_ControlMgr.m_PhoneHelper.F_MoneyNotEnoughVideoFisrtRequest(false);
            }
        }
        else
        {
            videoObj.SetActive(false);
        }



        // The counter starts at 31, above the 21-second period, so a pending mission is checked on
        // the first frame. The counter then resets to 0, and the next check comes after 21 more
        // seconds.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_NextOpenMission.Count > 0)
        {
            m_CheckDownLoadNextLvlGo += Time.deltaTime;
            if (m_CheckDownLoadNextLvlGo > m_CheckDownLoadNextLvlTime)
            {
                m_CheckDownLoadNextLvlGo = 0;
                DownLoadNextLevel();
            }
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(8))
            {
                if (m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1001) > 0 || m_ControlMgr.m_DBMgr.m_LvDB.F_GetmPropNum(1002) > 0)
                {
                    PropObj.SetActive(true);
                }
            }


            // An effect value of -1 leaves its label unchanged. Other values of effects 1, 13 and
            // 14 are put into their localized strings with group separators and no decimals; for
            // example, 2000 shows as "2,000" in an English culture.
            float value = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(1);

            if (value != -1)
            {
                ExpLabX2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10144), value.ToString("n0"));
            }
            value = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(13);
            if (value != -1)
            {
                WinLabX2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10147), value.ToString("n0"));
            }
            value = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(14);
            if (value != -1)
            {
                RaceLabX2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10148), value.ToString("n0"));
            }

        }

        else if (EventId == EM_GAMEEVENT.FacebookBonusEvent)
        {
            // Only a Parameter1 of "-1" acts: it clears IfFacebookBonus and shows the
            // FaceBookBonus alert with "1".
            if (Parameter1 == "-1")
            {
                m_ControlMgr.m_PhoneHelper.IfFacebookBonus = false;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FaceBookBonus, "1", null);
            }
        }
    }

    private void ActivitySyncMissionAndPay()
    {
    }

    private void ChangeWildAnimRes()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.WildChange))
        {
            SlotsMachineDB.ChangeWild info = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig;
            // Both WonderlandParty missions choose the 256 atlas by their WonderlandSpc field, and
            // every other mission by V_New256. An empty string selects the normal atlas.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2")
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
                {
                    ChangeImg.atlas = SpecChangeAtlas;
                }
                else
                {
                    ChangeImg.atlas = SpecChangeAtlas256;
                }
            }
            else
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    ChangeImg.atlas = SpecChangeAtlas;
                }
                else
                {
                    ChangeImg.atlas = SpecChangeAtlas256;
                }
            }
            // The Play texture goes in first. When info.active is non-empty, the atlas and texture
            // are replaced by the active variant, so ChangeImg ends on that one.
            Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, info.Play);
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);

            if (info.active != string.Empty)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "WonderlandParty2")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc == string.Empty)
                    {
                        ChangeImg.atlas = ChangeingAtlas;
                    }
                    else
                    {
                        ChangeImg.atlas = ChangeingAtlas256;
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        ChangeImg.atlas = ChangeingAtlas;
                    }
                    else
                    {
                        ChangeImg.atlas = ChangeingAtlas256;
                    }

                }
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, info.active);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
        }

    }
    /*************2016.08.18添加更换合物块容器资源，iconadmin读取后进行更换。**********/
    private void CombBlockIconRes()
    {
        // Same2x2 is applied before Same3x3, so when both are set ChangeImg ends on the 3x3 atlas
        // and texture.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.combinedIcon))
        {
            string img = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same2x2;
            if (img != string.Empty)
            {
                ChangeImg.atlas = Round2x2Atlas;
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, img);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
            img = m_ControlMgr.m_DBMgr.m_slotsDB.V_CombBlockInfo.Same3x3;
            if (img != string.Empty)
            {
                ChangeImg.atlas = Round3x3Atlas;
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, img);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
        }
    }
    private void OnClickRank()
    {
        // Opens the Top100 alert and records a click_rank tracking event with value 1.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.Top100, string.Empty, null);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_rank", "CLICK", "UI", 1);
    }
    /*金龙bar2016.08.25************/
    private void DragonsRes()
    {
        // Only a bar named "DragonsBar" with a non-empty animation name moves ChangeImg to the
        // dragons atlas.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName == "DragonsBar")
        {
            string img = m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsAnimName;
            if (img != string.Empty)
            {
                ChangeImg.atlas = DragonsAtlas;
                Change = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, img);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, Change);
            }
        }
    }

    private void ChangeSlotsBackMovie()
    {
        // Exactly one of the static background and the movie background is shown, chosen by the
        // mission's IsMovieBack.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IsMovieBack)
        {
            BackGroundImg.gameObject.SetActive(false);
            BackPlayMovieImg.gameObject.SetActive(true);
        }
        else
        {
            BackGroundImg.gameObject.SetActive(true);
            BackPlayMovieImg.gameObject.SetActive(false);
        }
    }
}
