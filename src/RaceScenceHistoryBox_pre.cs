/// <summary>
/// Displays one row of scene win history. The owning list calls F_InitHistoryBox with the row's
/// index right after instantiating it, and Unity runs Start later, so the index is set before Start
/// reads it. Start looks up that history entry and fills the rank, reward and win time labels from
/// format strings looked up by id. It also shows the mission name and, when one exists, a mission
/// icon.
/// </summary>
public class RaceScenceHistoryBox_pre : ViewBase
{
    public UILabel RewardNum;

    public UILabel RankNum;

    public UILabel MissionName;

    public UILabel WinTime;

    public UISprite MissionIcon;

    private int m_HistoryIndex;

    private SettingDB.ScenceHistoryInfo m_info;

    public void F_InitHistoryBox(int index)
    {
        safeUseDB();
        m_HistoryIndex = index;
    }

    private void Start()
    {
        setHistoryInfo();
    }

    private void Update()
    {
    }

    private void setHistoryInfo()
    {
        m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetScenceHistoryByIndex(m_HistoryIndex);
        if (m_info != null)
        {
            RankNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30029), m_info.rank);
            RewardNum.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30030), m_info.reward);
            MissionName.text = m_info.missionName;
            WinTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30031), m_info.WinTime);
            // The icon file is named after the mission; if no such file exists, the sprite keeps
            // its current image but is still scaled to 120.
            string imgName = "icon/" + m_info.missionName + ".png";

            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(imgName))
            {
                UnityEngine.Texture2D tex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(imgName);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, imgName, tex, "AllPngWH", "icon");
            }
            MissionIcon.transform.localScale = new UnityEngine.Vector3(120f, 120f, 1f);
        }
    }
}
