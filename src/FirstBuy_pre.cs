using UnityEngine;

/// <summary>
/// First-purchase deal (SettingDB.FirstBuy_*, from the lobby reply's "first" node): shows the pack and
/// buys it through the store as a FIRST purchase; the payment receipt's close closes it.
/// </summary>
public class FirstBuy_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel CoinsLabel;
    public UILabel PriceLabel;
    public UILabel VipLabel;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        CoinsLabel.text = m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_value.ToString("n0");
        PriceLabel.text = "$" + m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_price.ToString();
        VipLabel.text = "+" + m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_vippo.ToString();
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid);
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.CheckPay && Parameter1 != "False")
        {
            // as the other offers do: any answer but "False" ends the first-purchase deal
            m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
            m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
        }
    }

    // the payment receipt hides this view while it shows and hands back here when it closes
    public override void OnClickDoSomeThings()
    {
        OnClickClose();
    }

    void OnClickBuy()
    {
        m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
