/*
 * Builds the scrolling mission-selection panel: one mission box per mission group counted by
 * MissionDB, plus one activity window per key of ActivityWindowDic, all parented to ChildRoot.
 * Start refreshes MissionDB's coming-soon entries before building and hooks the panel's
 * drag-finished callback. InitAllMissionBox sends missionInfoOk half a second after building.
 * After each drag, a delayed handler plays a sound and stores the scroll value in PhoneHelper.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelScenceMgr : ViewBase, EventHandler {
	/// <summary>
    /// 活动窗口和任务预制件位置
    /// </summary>
    public GameObject MissionBoxObj;
    public GameObject ActivityWindowsObj;
    public UIScrollBar MissionBoxSlider;
    /// <summary>
    /// 挂载节点
    /// </summary>
    public Transform ChildRoot;
    /// <summary>
    /// SpaceForNothing2 is shown only for mission type "3", 180 units right of the last chapter's
    /// icon.
    /// </summary>
    public Transform SpaceForNothing1;
    public Transform SpaceForNothing2;
    /// <summary>
    /// 抬点等声音
    /// </summary>
    public AudioClip DragBgm;
    private List<MissionBox_pre> m_MissionBoxList = new List<MissionBox_pre>();
    private List<ActivityWindow_pre> m_ActivityWindowList = new List<ActivityWindow_pre>();
    /// <summary>
    /// Number of mission boxes, taken from V_MissionNum.
    /// </summary>
    private int m_NeedGroupNum;

    void Start() {
        safeUseDB();
        // These run before InitAllMissionBox, which builds from MissionDB.
        m_ControlMgr.m_DBMgr.m_MissionDB.ClearComingSoon();
        m_ControlMgr.m_DBMgr.m_MissionDB.AddComingSoon();
        InitAllMissionBox();
        // Plain assignment replaces any other onDragFinished handler; OnDestroy unhooks it.
        gameObject.GetComponent<UIDraggablePanel>().onDragFinished = playDragBgm;
        
        m_ControlMgr.m_PhoneHelper.OnlyClickMission = false;
    }

    void playDragBgm() {
        // The handler is deferred by 0.1 s through Invoke by method name.
        Invoke("playDragBgmLate", 0.1f);
    }

    void playDragBgmLate() {
        // The sound plays only if the effect setting is non-zero and the drag was not flagged as a
        // mission click. The flag is cleared afterwards, so it covers one drag.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_ControlMgr.m_PhoneHelper.OnlyClickMission) {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DragBgm, false);
        }
        m_ControlMgr.m_PhoneHelper.MissionBoxSliderValue = MissionBoxSlider.scrollValue;
        m_ControlMgr.m_PhoneHelper.OnlyClickMission = false;
    }

    void OnDestroy() {
        gameObject.GetComponent<UIDraggablePanel>().onDragFinished -= playDragBgm;
    }
	
	#region EventHandler IMPLEMENT
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        
    }
    #endregion

    #region MissionFunction
    /// <summary>
    /// Can run again: boxes, windows and any SpringPanel from an earlier build are destroyed first.
    /// Example: V_MissionNum 5 with type "3" builds boxes 0–4 and places the spacer by chapter 4,
    /// so that type needs at least one mission.
    /// </summary>
    public void InitAllMissionBox() {
        m_NeedGroupNum = m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum;
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3") {
            SpaceForNothing2.gameObject.SetActive(true);
            SpaceForNothing2.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(m_NeedGroupNum-1).IconPosX + 180,0,0);
        } else {
            SpaceForNothing2.gameObject.SetActive(false);
        }
        foreach (MissionBox_pre MissionMgr in m_MissionBoxList) {
            Destroy(MissionMgr.gameObject);
        }
        foreach (ActivityWindow_pre ActivityMgr in m_ActivityWindowList) {
            Destroy(ActivityMgr.gameObject);
        }
        if (GetComponent<SpringPanel>() != null) {
            Destroy(GetComponent<SpringPanel>());
        }
        m_MissionBoxList.Clear();
        m_ActivityWindowList.Clear();
        for (int i = 0; i < m_NeedGroupNum; i++) {
            InitScencePanel(i);
        }
        foreach (int id in m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Keys) {
            CreateActivityWindow(id);
        }
        // Sent 0.5 s after building, through Invoke by name.
        Invoke("SetInfoLate", 0.5f);
    }

    private void SetInfoLate() {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.missionInfoOk,"1");
    }

    private void InitScencePanel(int index) {
        GameObject scencePanel = (GameObject) Instantiate(MissionBoxObj);
        MissionBox_pre missionMgr = scencePanel.GetComponent<MissionBox_pre>();
        scencePanel.transform.parent = ChildRoot;// 设置父类节点
        // Without the component, the object is still parented and named but is not added to the
        // list.
        if (missionMgr != null) {
            missionMgr.F_InitMission(index);
            m_MissionBoxList.Add(missionMgr);
        } else {
            Debug.LogError("场景分组序号为："+index);
        }
        scencePanel.name = "MissionBox_" + index;
    }

    /// <summary>
    /// One window per activity id, named "Activity_&lt;id&gt;".
    /// </summary>
    private void CreateActivityWindow(int ActivityAfterId) {
        GameObject actWindows = (GameObject)Instantiate(ActivityWindowsObj);
        ActivityWindow_pre missionActMgr = actWindows.GetComponent<ActivityWindow_pre>();
        actWindows.transform.parent = ChildRoot;// 设置父类节点
        if (missionActMgr != null) {
            missionActMgr.InitWindows(ActivityAfterId);
            m_ActivityWindowList.Add(missionActMgr);
        } else {
            Debug.LogError("场景分组序号为：" + ActivityAfterId);
        }
        actWindows.name = "Activity_" + ActivityAfterId;
    }


    #endregion
}
