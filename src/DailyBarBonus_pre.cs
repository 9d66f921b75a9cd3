/*
 * Daily bonus popup that shows the accumulated daily bar bonus, plays a win sound and pays the
 * amount out when closed. Closing hides the content and sends the coin-add event at once. Three
 * seconds later Update finishes the close by zeroing the stored bonus, reporting forgo to the
 * alert manager and sending the second DailyBar event. While auto-spins remain, the popup closes
 * itself after three seconds.
 */
using UnityEngine;

/// <summary>
/// 每日奖励控制类
/// </summary>
public class DailyBarBonus_pre : ViewBase, AlertHandler, EventHandler
{

    public GameObject main;

    /// <summary>
    /// 当前点数
    /// </summary>
    public UILabel TimeBarT;

    public AudioClip DoubleGameWinEff;

    //关闭计时
    private bool m_IfDelay5 = false;
    private float m_DelayGo5 = 0;
    private float m_DelayTime5 = 3.0f;

    void Start()
    {
        safeUseDB();

        // DailyBar is sent with "0" on opening, and with "1" once the delayed close in Update
        // completes.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyBar, "0");

        InitTimaBarBonus();

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(DoubleGameWinEff, false);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum > 0)
        {
            Invoke("OnClickClose", 3.0f);
        }

    }

    void Update()
    {
        if (m_IfDelay5)
        {
            m_DelayGo5 += Time.deltaTime;
            if (m_DelayGo5 > m_DelayTime5)
            {
                m_IfDelay5 = false;
                UnregisterObjEvent(this);
                m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll = 0;
                m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);


                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DailyBar, "1");
            }
        }
    }


    /// <summary>
    /// 初始化金币显示
    /// </summary>
    void InitTimaBarBonus()
    {
        TimeBarT.text = "$" + m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll.ToString("n0");
    }

    public void F_ShowAlert(string Parameter)
    {

    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    void OnClickClose()
    {
        // Cancelling the auto-spin timer keeps it from firing a second close after a manual one.
        CancelInvoke("OnClickClose");
        m_IfDelay5 = true;

        main.SetActive(false);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);

        // The amount is sent as text here, before Update zeroes the stored bonus.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_DailyBarBonusAll.ToString(), "true");
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

    }
}
