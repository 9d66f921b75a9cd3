/*
 * Drives a limited-time double-win badge from activity 13 in SettingDB. Start registers for
 * ActiveOk and loads the activity. Update alternates Title and CoolDown every 3 seconds and ticks
 * the remaining seconds down. It also checks every 10 seconds for the cached activity image to
 * enable clicks, and hides everything once the time or the activity is gone. ActiveOk reloads the
 * activity and shows the badge.
 */
using UnityEngine;

public class WinDouble_pre : ViewBase, EventHandler {

    public GameObject Father;
    public UILabel Title;
    public UILabel CoolDown;
    public BoxCollider CollBox;
    public GameObject Eff;

    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh=0;
    private bool m_IfStartChange = false;
    private float m_ChangeTimeGo = 0;
    /// <summary>
    /// Starts at the full period, so the first image check happens on the first frame.
    /// </summary>
    private float m_checkPicTimeGo = 10;
    private float m_checkPicTime = 10;
    private float m_ChangeTime = 3;
    private string m_BackImg = string.Empty;

	// Use this for initialization
	void Start () 
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(13);
	}
	
	// Update is called once per frame
	void Update () 
    {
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
                    // Subtracting one keeps the leftover fraction, so the countdown stays in step
                    // with real time even at uneven frame rates.
                    m_Refresh--;
                    m_LimitInfo.CountTime--;
                    SetInfoStr();
                }
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(m_LimitInfo.ActiveImgAdd);
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
                    {
                        SetInfoOnBox();
                    }
                }
            }
            else
            {
                // Runs every frame while the time is spent or no activity exists, so the badge
                // stays hidden.
                SetInfoOff();
            }
        }
        else{
            SetInfoOff();
        }
	}
   public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
   {
       if (EventId == EM_GAMEEVENT.ActiveOk)
       {
           m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(13);
           // Shows the badge only when the reloaded activity has time left.
           if (m_LimitInfo != null && m_LimitInfo.CountTime > 0)
           {
               SetInfoOn();
           }
       }
   }
   void SetInfoStr()
   {
       // Days fold into hours so the display never wraps: 90061 seconds, which is 1 day 1:01:01,
       // shows 25:01:01.
       System.TimeSpan leftTime = new System.TimeSpan(0, 0, m_LimitInfo.CountTime);
       if (leftTime.Days > 0)
       {
           CoolDown.text = (string.Format("{0:00}:{1:00}:{2:00}", leftTime.Days * 24 + leftTime.Hours, leftTime.Minutes, leftTime.Seconds));
       }
       else
       {
           CoolDown.text = (string.Format("{0:00}:{1:00}:{2:00}", leftTime.Hours, leftTime.Minutes, leftTime.Seconds));
       }
   }

   public void SetInfoOn()
   {
       m_IfStartChange = true;
       m_ChangeTimeGo = 0;
       Father.SetActive(true);
       Eff.SetActive(true);
       // With both labels hidden, as after SetInfoOff, the title shows first.
       if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf)
       {
           CoolDown.gameObject.SetActive(false);
           Title.gameObject.SetActive(true);
       }
   }

   public void SetInfoOnBox()
   {
       // Clicks stay off until the periodic image check finds the cached file.
       CollBox.enabled = true;
   }

   public void SetInfoOff()
   {
       m_IfStartChange = false;
       Father.SetActive(false);
       Eff.SetActive(false);
       CoolDown.gameObject.SetActive(false);
       Title.gameObject.SetActive(false);
       CollBox.enabled = false;
   }

   void OnClick()
   {
       m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex(13), null, string.Empty,true);
   }
}
