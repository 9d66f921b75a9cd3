/*
 * Shows a turbo indicator while the limited-time activity from settings entry 9 is counting down
 * and its image is present in resources, and hides it otherwise. Update ticks the countdown once
 * per accumulated second and checks for the image every 10 seconds. SetInfoOn and SetInfoOff
 * switch TruboIsOn, SpeedUp and the collider, and m_IfSpeedUp records whether the turbo is off.
 * HandleEventMsg reloads the activity on ActiveOk. On MoneyNotEnoughAd it shows or hides the
 * SpeedUp prompt by ad type.
 */
using UnityEngine;
using System.Collections;

public class CollectFast_pre : ViewBase, EventHandler {

    public GameObject TruboIsOn;
    public GameObject SpeedUp;
    public BoxCollider CollBox;


    #region 限时信息
    private SettingDB.ActivityInfo m_LimitInfo;
    private float m_Refresh = 0;

    /// <summary>
    /// Because this starts at the interval and the test is "&gt;", the first image check runs on
    /// the first frame with nonzero deltaTime instead of 10 seconds later.
    /// </summary>
    private float m_checkPicTimeGo = 10;
    private float m_checkPicTime = 10;
    private string m_BackImg = string.Empty;
    #endregion

    #region 效果控制
    private float m_ChangeTimeGo = 10;
    private float m_ChangeTime = 30;//启动持续时间
    private bool m_IfSpeedUp = true;
    private bool m_IfSpeedUpCheck = false;
    #endregion
	// Use this for initialization
	void Start () {

        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd, this);

        m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(9);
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
                    // Subtracting 1 instead of zeroing keeps the remainder, so 1.02 s leaves 0.02
                    // and the countdown does not drift.
                    m_Refresh--;

                    m_LimitInfo.CountTime--;

                }

                //检测资源
                if (m_checkPicTimeGo > m_checkPicTime)
                {
                    m_checkPicTimeGo = 0;
                    // The expected resource is "active/" plus the MD5 hash of the image address,
                    // and the turbo shows only once that file exists.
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
            m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble(9);
        }
        else if (EventId == EM_GAMEEVENT.MoneyNotEnoughAd)
        {
            // Parameter1 carries the ad type as an integer string, so each enum value is cast to
            // int and formatted before comparing.
            if (Parameter1 == ((int)EM_ADVideoType.FirstNoOffersNo).ToString())
            {
                m_IfSpeedUpCheck = false;
            }
            else if (Parameter1 == ((int)EM_ADVideoType.FirstNoOffersYes).ToString())
            {
                if (m_IfSpeedUp)
                {
                    // The SpeedUp prompt appears only while the turbo is off, and the collider is
                    // enabled so the prompt can be clicked.
                    if (!TruboIsOn.activeSelf)
                    {
                        CollBox.enabled = true;
                        SpeedUp.SetActive(true);
                    }
                    else
                    {
                        m_IfSpeedUpCheck = false;
                    }
                }
                else
                {

                    m_IfSpeedUpCheck = false;
                }
            }
            else if (Parameter1 == ((int)EM_ADVideoType.DisplayOffers).ToString())
            {
                SpeedUp.SetActive(false);
            }
        }
    }

    public void SetInfoOn()
    {
        CollBox.enabled = true;

        TruboIsOn.SetActive(true);
        SpeedUp.SetActive(false);
        m_IfSpeedUp = false;
    }

    public void SetInfoOff()
    {
        // While the SpeedUp prompt is visible, the collider stays on and m_IfSpeedUp is left
        // unchanged so the prompt remains clickable.
        if (!SpeedUp.activeSelf)
        {
            CollBox.enabled = false;
            m_IfSpeedUp = true;
        }

            TruboIsOn.SetActive(false);
    }



    void OnClick()
    {
    }

    void SyncMissionAndPay()
    {
        Hashtable tmpHashTable = new Hashtable();

        tmpHashTable.Add("box", "1");
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getSlotDynamicInfo", tmpHashTable, MissionAndPay_CallBack, false);
    }

    void MissionAndPay_CallBack(string xml)
    {
        // Clears the check flag and restarts the change timer before handing the reply XML to the
        // level database.
        m_IfSpeedUpCheck = false;
        m_ChangeTimeGo = 0;
        
        m_ControlMgr.m_DBMgr.m_LvDB.UserCollect_CallBack(xml);
    }
}
