/*
 * Handles the rate-us alert: OK opens the store page and, on the first rating, waits one second,
 * asks the settings database for the rating result and then waits for a RateUsWindow event. A "1"
 * result shows the bonus panel, whose collect button credits the rate bonus and closes after three
 * more seconds. A "0" result, or an earlier rating, closes at once. Update drives both delays from
 * flags that the handlers set.
 */
using UnityEngine;


public class GoToRate_pre : ViewBase, AlertHandler, EventHandler 
{
    public UILabel StartLab;
    public UILabel EndLab;
    public UILabel MoneyLab;
    public GameObject FatherObj;
    public GameObject BonusObj;
    public GameObject LoadingObj;

    float m_DelayBonusTime = 1f;

    /// <summary>
    /// Each flag runs its timer in Update and is cleared once the time passes, so each action fires
    /// once; the timers are never reset, so each delay works once per instance.
    /// </summary>
    bool m_DeLayBonus;
    float m_DelayBonusGo = 0f;

    float m_DelayBonusEndTime = 3f;

    bool m_EndDeLayBonus;
    float m_DelayBonusEndGo = 0f;

    void Update()
    {
        if (m_DeLayBonus)
        {
            m_DelayBonusGo += Time.deltaTime;
            if (m_DelayBonusGo > m_DelayBonusTime)
            {
                m_DeLayBonus = false;
                Debuger.Log("F_GetRateUsResult");
                m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRateUsResult();
            }
        }
        if (m_EndDeLayBonus)
        {
            m_DelayBonusEndGo += Time.deltaTime;
            if (m_DelayBonusEndGo > m_DelayBonusEndTime)
            {
                m_EndDeLayBonus = false;
                OnClickClose();            
            }
        }
    }

    void OnClickOk()
    {
        m_ControlMgr.m_DBMgr.m_SettingDB.V_IsVistPlay = true;
        m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();

        // Only the first rating starts the bonus flow: the rated flag is stored, and both
        // RateBonus markers stay at 1 until the result event clears them.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate != "1")
        {
            FatherObj.SetActive(false);
            LoadingObj.SetActive(true);
                        
            #region 更新状态
            m_ControlMgr.m_DBMgr.m_LvDB.V_IfRate = "1";
            m_DeLayBonus = true;

            m_ControlMgr.m_PhoneHelper.RateBonus = 1;
            m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = "1";
            #endregion
        }
        else
        { 
            OnClickClose();
        }

    }

    #region 接口方法
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        else if(EventId == EM_GAMEEVENT.RateUsWindow)
        {
            // Either result clears the RateBonus markers; values other than "1" and "0" are
            // ignored and the loading view stays.
            if (Parameter1 == "1")
            { 
                #region 加豆豆
                m_ControlMgr.m_PhoneHelper.RateBonus = 0;
                m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
                LoadingObj.SetActive(false);
                BonusObj.SetActive(true);
                #endregion
            }
            else if(Parameter1 == "0")
            {
                m_ControlMgr.m_PhoneHelper.RateBonus = 0;
                m_ControlMgr.m_DBMgr.m_SettingDB.RateBonus = string.Empty;
                OnClickClose();
            }
        }
    }


   
    #endregion

    #region 按钮点击事件
    /// <summary>
    /// 收钱
    /// </summary>
    void OnClickCollect()
    { 
        BonusObj.SetActive(false);
        // Credits V_RateBonus to points, announces it, and logs it with the current mission id, or
        // 0 when no mission is set.
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_SettingDB.V_RateBonus);
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_SettingDB.V_RateBonus.ToString(), "true");

        int nowMissionId = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            nowMissionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        }
        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", 
            "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0
            + "|G:" + (nowMissionId) + "|E:" + (int)E_Admin_Coin_Source.RateUs + "|I:" + 0 + "|C:" 
            + m_ControlMgr.m_DBMgr.m_SettingDB.V_RateBonus + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
        
        // Closing waits three seconds in Update instead of happening here.
        m_EndDeLayBonus = true;
        m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
    }

    /// <summary>
    /// 关闭
    /// </summary>
    void OnClickClose()
    {
        m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = 0;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
    #endregion

    #region  is call Event
    public void F_ShowAlert(string Parameter)
    {
        // Handlers are registered before OnClickOk can run, so the RateUsWindow reply is received;
        // a parameter of "1" presses OK at once.
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.RateUsWindow, this);


        if (Parameter == "1")
        {
            OnClickOk();
        }

        MoneyLab.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins.ToString("n0");
        EndLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10302), m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins.ToString("n0"));    
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #endregion
}
