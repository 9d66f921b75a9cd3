/*
 * Shows the Father and Eff objects while the limited-time activity from settings entry 6 is
 * counting down and its image exists in resources. The image is named "active/" plus the MD5 hash
 * of its address. Both objects are hidden when the countdown ends or no activity is loaded. Update
 * ticks CountTime once per accumulated second and repeats the image check every 10 seconds, and an
 * ActiveOk event reloads the activity.
 */
using UnityEngine;

public class DoubleVip_pre : ViewBase, EventHandler {

    public GameObject Father;
    public GameObject Eff;
    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh = 0;

    /// <summary>
    /// Starting at the interval makes the first image check run on the first frame rather than
    /// after 10 seconds.
    /// </summary>
    private float m_checkPicTimeGo = 10;
    private float m_checkPicTime = 10;
    private string m_BackImg = string.Empty;
	// Use this for initialization
	void Start () {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(6);
	}
	
	// Update is called once per frame
    void Update()
    {
        m_checkPicTimeGo += Time.deltaTime;

        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;
                if (m_Refresh >= 1)
                {
                    // Subtracting 1 keeps the fractional remainder, so the one-second ticks stay
                    // in step with real time.
                    m_Refresh--;

                    m_LimitInfo.CountTime--;

                }

                //检测资源
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                    {
                        SetInfoOn();
                    }
                }
            }
            else
            {
                SetInfoOff();
            }
        }
        else
        {
            SetInfoOff();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.ActiveOk)
        {
             m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(6);
        }
    }


    public void SetInfoOn()
    {
        Father.SetActive(true);
        Eff.SetActive(true);
    }

    public void SetInfoOff()
    {
        Father.SetActive(false);
        Eff.SetActive(false);
    }
}
