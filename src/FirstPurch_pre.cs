using UnityEngine;

/// <summary>
/// First-purchase packs (SettingDB.V_PurchInfo, from the "firstPurchase" node): one coins and price label
/// per pack; a pack is bought through the store as a FIRST purchase; the payment receipt's close closes it.
/// </summary>
public class FirstPurch_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel[] CoinsLabel;
    public UILabel[] PriceLabel;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        SettingDB.FirstPurchInfo info = m_ControlMgr.m_DBMgr.m_SettingDB.V_PurchInfo;
        for (int i = 0; i < info.Pid.Count && i < CoinsLabel.Length && i < PriceLabel.Length; i++)
        {
            CoinsLabel[i].text = long.Parse(info.Coins[i]).ToString("n0");
            PriceLabel[i].text = "$" + info.Price[i];
        }
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(string.Join(",", info.Pid.ToArray()));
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
    }

    // the payment receipt hides this view while it shows and hands back here when it closes
    public override void OnClickDoSomeThings()
    {
        OnClickClose();
    }

    void OnClickBuy1() { Buy(0); }
    void OnClickBuy2() { Buy(1); }
    void OnClickBuy3() { Buy(2); }

    void Buy(int index)
    {
        SettingDB.FirstPurchInfo info = m_ControlMgr.m_DBMgr.m_SettingDB.V_PurchInfo;
        if (index < info.Pid.Count)
        {
            m_ControlMgr.m_PhoneHelper.F_BuyItem(info.Pid[index], 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 1);
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
