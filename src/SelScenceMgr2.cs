/*
 * Builds a horizontal strip of mission-group icons and scrolls the panel to the saved mission
 * position. There are V_MissionNum + 2 boxes spaced m_infoWidth (256) apart. The panel's x
 * position and clip range are both derived from MissionDB.V_MissionIndex, and Missionsign turns
 * the x position back into that value. Update runs two timers that only reset this class's own
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelScenceMgr2 : ViewBase, EventHandler {
    public GameObject MissionGroupPre;
    public Transform ChildRoot;
    private int m_missionAniIndex;
    private bool m_ifStartShow;
    private bool m_ifStartShowEach;
    private float m_IconShowGo;
    private float m_IconShowEachGo;
    /// <summary>
    /// m_IconShowTime is a 13-second cycle; m_IconShowEachTime (3.05 s) is stored alongside it.
    /// </summary>
    private float m_IconShowTime = 13;
    private float m_IconShowEachTime = 3.05f;

    private bool m_ifStartShow2;
    private float m_IconShowGo2;
    private float m_IconShowTime2 = 1;

    private List<MissionBox_pre> m_missionBoxScr = new List<MissionBox_pre>();
    /// <summary>
    /// A float, so the position products below are computed in floating point.
    /// </summary>
    private float m_NeedGroupNum;
    private int m_infoWidth = 256;


	// Use this for initialization
	void Start () {
        safeUseDB();
        InitAllMissionBox();
        m_ifStartShow = true;
        m_ifStartShowEach = true;
        m_IconShowGo = 0;
        m_IconShowEachGo = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // Every 13 s, it resets the icon index and restarts the per-icon timer.
        if (m_ifStartShow) {
            m_IconShowGo += Time.deltaTime;
            if (m_IconShowGo > m_IconShowTime) {
                m_IconShowGo = 0;
                m_missionAniIndex = 0;
                m_ifStartShowEach = true;
                m_IconShowEachGo = 0;
            }
        }
        // A one-shot one-second timer that clears its own flag when it expires.
        if (m_ifStartShow2) {
            m_IconShowGo2 += Time.deltaTime;
            if (m_IconShowGo2 > m_IconShowTime2) {
                m_ifStartShow2 = false;
                m_IconShowGo2 = 0;
            }
        }
	}

    #region EventHandler IMPLEMENT
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2) {
        
    }
    #endregion

    #region MissionFunction
    //初始化所有的任务
    private void InitAllMissionBox() {
        // Example: V_MissionNum 10 gives 12 boxes, indexes 0–11, at x from 0 to 2816.
        m_NeedGroupNum = m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum + 2;//2：前面第一张图和最后一张图
        for (int i = 0; i < m_NeedGroupNum; i++) {
            InitScencePanel(i);
        }
        // x = V_MissionIndex × count × width, and the clip center is its negative, so the 915 ×
        // 661.3 view stays in place while the strip moves. Example: 0.5 × 12 × 256 gives x 1536
        // and a clip x of -1536.
        transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionIndex * m_NeedGroupNum * m_infoWidth, transform.localPosition.y, transform.localPosition.z);
        transform.GetComponent<UIPanel>().clipRange = new Vector4(-m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionIndex * m_NeedGroupNum * m_infoWidth, 0, 915f, 661.3f);
    }

    //标记当前关卡的序号
    private void Missionsign() {
        // The inverse of the position formula: 1536 / (12 × 256) = 0.5, so V_MissionIndex is a
        // fraction of the strip width.
        m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionIndex = transform.localPosition.x / (m_NeedGroupNum * m_infoWidth);
    }

    private void InitScencePanel(int index) {
        GameObject scencePanel = null;
        scencePanel = (GameObject)Instantiate(MissionGroupPre);

        MissionBox_pre missionMgr = scencePanel.GetComponent<MissionBox_pre>();
        if (missionMgr != null) {
            missionMgr.F_InitMission(index);
            missionMgr.ShowMissonIcon("ICON");
            m_missionBoxScr.Add(missionMgr);
        } else {
            Debug.LogError("场景预制件中没有找到对应脚本，场景序号为：" +index);
        }
        scencePanel.name = "MissionBox_" + index;
        scencePanel.transform.parent = ChildRoot;
        // Box i sits at local x 256 × i and z -1, and shows in "ICON" mode.
        scencePanel.transform.localPosition = new Vector3(m_infoWidth * index, 0, -1);
        scencePanel.transform.localScale = new Vector3(1, 1, 1);
    }
    #endregion
}
