using UnityEngine;

/// <summary>
/// Fund pop-up, the card pop-up's pattern: F_GetFund(3) asks for the fund (unless it is known bought);
/// GetFundResultt "3" shows the offer (bought with diamonds, action 0) or the bought fund's days with
/// Collect (action 1). "1" (the rewards, credited by LevelDB) and "0" (refused) close it.
/// </summary>
public class FundInfo_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject WaitAnim;
    public GameObject BeforeBuy;
    public GameObject AfterBuy;
    public GameObject NotEnoughDiam;
    public UILabel FundDiam;
    public UILabel[] DayCoins;
    public BoxCollider CollectBox;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.GetFundResultt, this);
        // "1" (the lobby, on a bought fund it knows) and a fund bought already show it at once: the
        // no-parameter reply on a bought fund raises no event.
        if (Parameter == "1" || m_ControlMgr.m_DBMgr.m_LvDB.V_IfBufFund)
        {
            ShowFund();
            return;
        }
        WaitAnim.SetActive(true);
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(3);
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert || (EventId == EM_GAMEEVENT.GetFundResultt && (Parameter1 == "0" || Parameter1 == "1")))
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.GetFundResultt && Parameter1 == "3")
        {
            ShowFund();
        }
    }

    void ShowFund()
    {
        LevelDB lv = m_ControlMgr.m_DBMgr.m_LvDB;
        WaitAnim.SetActive(false);
        BeforeBuy.SetActive(!lv.V_IfBufFund);
        AfterBuy.SetActive(lv.V_IfBufFund);
        System.Collections.Generic.List<LevelDB.FundInfo> days = lv.V_IfBufFund ? lv.V_BuyFundList
            : (lv.V_BeforeFundId.Count > 0 ? lv.F_GetBeforeBuyFundDic(lv.V_BeforeFundId[0]) : null);
        if (!lv.V_IfBufFund && lv.V_BeforeFundDiam.Count > 0)
        {
            FundDiam.text = lv.V_BeforeFundDiam[0].ToString();
        }
        for (int i = 0; days != null && i < days.Count && i < DayCoins.Length; i++)
        {
            DayCoins[i].text = days[i].FundCoin.ToString("n0");
        }
        CollectBox.enabled = lv.V_IfBufFund && lv.V_BuyFundCollectMax != -1 && !lv.V_BuyFundCollect.Contains(lv.V_BuyFundCollectMax);
    }

    void OnClickBuy()
    {
        LevelDB lv = m_ControlMgr.m_DBMgr.m_LvDB;
        if (lv.V_BeforeFundId.Count == 0)
        {
            return;
        }
        if (lv.V_GetNowDaim >= lv.V_BeforeFundDiam[0])
        {
            lv.F_GetFund(0, lv.V_BeforeFundId[0]);
            BeforeBuy.SetActive(false);
            WaitAnim.SetActive(true);
        }
        else
        {
            NotEnoughDiam.SetActive(true);
        }
    }

    void OnClickCollect()
    {
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetFund(1, m_ControlMgr.m_DBMgr.m_LvDB.V_BuyFundId);
        AfterBuy.SetActive(false);
        WaitAnim.SetActive(true);
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
