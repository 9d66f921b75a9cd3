/*
 * Shows a cooldown badge for the limited-time activity in settings entry 3, but only while its
 * countdown runs and its image exists in resources. While visible, the badge alternates every 3
 * seconds between the title label and a countdown label. Update ticks CountTime once per
 * accumulated second, rewrites the countdown text, and checks for the image every 10 seconds. It
 * hides everything when the countdown ends or no activity is loaded. ActiveOk reloads the
 * activity, and clicking opens the activity info alert.
 */
using UnityEngine;

public class CoolDownShopping_pre : ViewBase, EventHandler {


    public UILabel Title;
    public UILabel CoolDown;
    public UISprite CollDownBg;
    public BoxCollider CollBox;

    private bool m_IfStartChange = false;
    private float m_ChangeTimeGo;
    private float m_ChangeTime = 3;

    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh = 0;

    /// <summary>
    /// Because this starts equal to the interval, the first image check happens on the first frame
    /// instead of 10 seconds later.
    /// </summary>
    private float m_checkPicTimeGo = 10;
    private float m_checkPicTime = 10;
    private string m_BackImg = string.Empty;
	// Use this for initialization
	void Start () {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);

        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(3);

	}
	
	// Update is called once per frame
    void Update()
    {
        // Label swapping runs only after SetInfoOn has set m_IfStartChange; SetInfoOff stops it.
        if (m_IfStartChange)
        {
            m_ChangeTimeGo += Time.deltaTime;
            if (m_ChangeTimeGo > m_ChangeTime)
            {
                m_ChangeTimeGo = 0;

                if (Title.gameObject.activeSelf)
                {
                    CoolDown.gameObject.SetActive(true);
                    Title.gameObject.SetActive(false);
                }
                else
                {
                    CoolDown.gameObject.SetActive(false);
                    Title.gameObject.SetActive(true);
                }
            }
        }

        m_checkPicTimeGo += Time.deltaTime;
        if (m_LimitInfo != null)
        {
            if (m_LimitInfo.CountTime > 0)
            {
                m_Refresh += Time.deltaTime;
                if (m_Refresh >= 1)
                {
                    // Keeping the fractional remainder stops the one-second tick from drifting.
                    m_Refresh--;

                    m_LimitInfo.CountTime--;
                    SetInfoStr();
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
             m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(3);
        }
    }

    void SetInfoStr()
    {
        // The TimeSpan is built from seconds, and any days are folded into hours, so 90061 s (1
        // day, 1 h, 1 min, 1 s) shows "25:01:01".
        System.TimeSpan d = new System.TimeSpan(0, 0, m_LimitInfo.CountTime);

        if (d.Days > 0)
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", d.Days * 24 + d.Hours, d.Minutes, d.Seconds);
        }
        else
        {
            CoolDown.text = string.Format("{0:00}:{1:00}:{2:00}", d.Hours, d.Minutes, d.Seconds);
        }
    }

    public void SetInfoOn()
    {
        m_IfStartChange = true;
        // SetInfoOn runs again at each 10-second image check, so this also restarts the 3-second
        // swap timer.
        m_ChangeTimeGo = 0;

        CollDownBg.gameObject.SetActive(true);

        // If neither label is showing, as after SetInfoOff, the title is shown first; otherwise
        // the current label is kept.
        if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
        {
            CoolDown.gameObject.SetActive(false);
            Title.gameObject.SetActive(true);
        }
        CollBox.enabled = true;
    }

    public void SetInfoOff()
    {
        m_IfStartChange = false;
        CollDownBg.gameObject.SetActive(false);
        CoolDown.gameObject.SetActive(false);
        Title.gameObject.SetActive(false);
        CollBox.enabled = false;
    }


    void OnClickColl()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(3), null, string.Empty, true);
    }
}
