/*
 * Loading screen for the current mission. Start checks whether the mission's resources are already
 * present and, if not, downloads its resource pack when there is enough free space, showing
 * progress on a slider. After the download finishes, or at once when none is needed, it loads the
 * pack. Once ReadLoadFrished is reached, it logs the load time and switches to the Game scene. A
 * download result of "0" instead returns to the Scence scene.
 */
using UnityEngine;

public class test_pre : ViewBase
{
    public MissionDB.MissionInfo m_missionInfo;

    public GameObject BackObj;
    public GameObject DownObj;
    public UILabel DownObjLab2;
    public UILabel DownObjLab;
    public UISlider DownLoadSlider;
    private string FristLoad = "0";

    private bool HasDownLoadMission = false;

    void Start ()
    {
        m_missionInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        BeginDownLoad();
    }
    private bool StartLoad = false;
    private float LoadTimeGo = 0;
	// Update is called once per frame
	void Update ()
    {
        // Progress is polled every frame, but only after a download has started.
        if (HasDownLoadMission)
        {
            ShowProgress();
        }
        if (StartLoad)
        {
            // LoadTimeGo counts seconds from the start of pack loading until ReadLoadFrished,
            // which logs it cut to whole seconds.
            LoadTimeGo += Time.deltaTime;
        }
	}

    private void ShowProgress()
    {
        float progress = 0;
        if (m_ControlMgr.m_ResHelper.downRes != null)
        {
            progress = m_ControlMgr.m_ResHelper.downRes.progress;
        }

        // Values above 1 are shown as 0.99, so the label reads 99% at most; 0.5 shows as 50%.
        if (progress > 1)
        {
            progress = 0.99f;
        }
        DownLoadSlider.sliderValue = progress;
        DownObjLab.text = (progress * 100).ToString("n0") + "%";
    }

    private void BeginDownLoad()
    {
        // The download is skipped when the mission's resources are present or its pack file
        // already exists.
        if (!m_ControlMgr.m_ResHelper.F_IsHasMissionRes(m_missionInfo.name))
        {
            if (!m_ControlMgr.m_ResHelper.F_IsExitsResPackFile(m_missionInfo.name))
            {
                m_ControlMgr.m_ResHelper.V_IsDownFile = false;
             
                if (!m_ControlMgr.m_ResHelper.V_IsDownFile)
                {

                    if (IsEnoughFreeSpace())
                    {
                        m_ControlMgr.m_ResHelper.F_StartDownLoadResPack(m_missionInfo.DownUrl, m_ControlMgr.m_DBMgr.PackPath, m_missionInfo.name, DownLoadFinsh_CallBack);

                        // Only this branch sets FristLoad to "1", so the T011 and T012 log entries
                        // carry "1" only when a download ran.
                        FristLoad = "1";
                        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);
                        BackObj.SetActive(true);
                        HasDownLoadMission = true;
                        DownObjLab2.text = "Downloading Assets";
                    }
                    else
                    {
                        Debug.LogError("手机空间不足 无法下载");
                    }

                }
                else
                {
                    DownLoadFinsh_CallBack(string.Empty);

                    m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);
                }

            }
            else
            {
                DownLoadFinsh_CallBack(string.Empty);

                m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);
            }

        }
        else
        {
            DownLoadFinsh_CallBack(string.Empty);

            m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T011", FristLoad);
        }

    }
    private bool IsEnoughFreeSpace()
    {
        long filesize = m_missionInfo.FileSize;

        long spaceSize = m_ControlMgr.m_PhoneHelper.F_GetCanUseSpace();

        // Free space must be no smaller than FileSize. On success, the expected size is also
        // handed to m_ResHelper.V_DownFileSize.
        if (spaceSize < filesize)
        {                       
            return false;
        }
        else
        {

            m_ControlMgr.m_ResHelper.V_DownFileSize = m_missionInfo.FileSize;
       
            return true;
        }
    }
    private void DownLoadFinsh_CallBack(string xml)
    {

        // A result of "0" sets V_WantEnterMission to -1 and returns to the Scence scene. Any other
        // result, including the empty string from the no-download paths, loads the pack.
        if (xml == "0")
        {
            DownObjLab2.text = "Cancel...";
            m_ControlMgr.m_DBMgr.m_MissionDB.V_WantEnterMission = -1;
            m_ControlMgr.m_DBMgr.F_ChangeScence("Scence", false, true, false,false);
        }
        else
        {
            DownObjLab2.text = "Loading";
            StartLoad = true;

            // This GameObject and the method name ReadLoadFrished are passed to F_LoadResPack as
            // the target to reach when loading ends.
            m_ControlMgr.m_ResHelper.F_LoadResPack(m_ControlMgr.m_DBMgr.PackName, m_ControlMgr.m_DBMgr.PackPath, gameObject, "ReadLoadFrished", false);
        }
    }

    void OnClickBack()
    {
        m_ControlMgr.m_ResHelper.StopDownLoad();
    }
    void ReadLoadFrished()
    {
        m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T012", "F:" + FristLoad + "|U:" + 0 + "|P:" + 0 + "|D:" + ((int)LoadTimeGo));
        m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, m_ControlMgr.m_DBMgr.IfIcon, true);
    }
}
