using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Diamond store popup (EM_AlertStyle.ShopNew, opened by the top bar's diamonds button): the diamond packs
/// of ShopDB (the diams node of the login and shop replies), one diamonds and price label per pack; a pack
/// is bought through the store as the coin packs are, as a diamond purchase (code 6); the payment
/// receipt's close, and Escape, close it.
/// </summary>
public class ShopNew_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>钻石数量文字</summary>
    public UILabel[] DiamNum;
    /// <summary>价格文字</summary>
    public UILabel[] DiamPrice;

    List<ShopDB.DiamItem> m_DiamInfo = new List<ShopDB.DiamItem>();

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        List<string> pids = new List<string>();
        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_DiamItemNum > 0)
        {
            m_DiamInfo = m_ControlMgr.m_DBMgr.m_ShopDB.F_GetDiamItemByIndex();
        }
        for (int i = 0; i < m_DiamInfo.Count && i < DiamNum.Length && i < DiamPrice.Length; i++)
        {
            DiamNum[i].text = m_DiamInfo[i].DiamNum.ToString("n0");
            DiamPrice[i].text = "$" + m_DiamInfo[i].DiamPrice;
            pids.Add(m_DiamInfo[i].DiamPid);
        }
        m_ControlMgr.m_PhoneHelper.F_InitShopItem(string.Join(",", pids.ToArray()));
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

    void OnClickBuy1() { OnSelItem(0); }
    void OnClickBuy2() { OnSelItem(1); }
    void OnClickBuy3() { OnSelItem(2); }

    /// <summary>
    /// 购买指定序号的钻石
    /// </summary>
    void OnSelItem(int index)
    {
        if (index < m_DiamInfo.Count)
        {
            m_ControlMgr.m_PhoneHelper.F_BuyItem(m_DiamInfo[index].DiamPid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 6);
            m_ControlMgr.m_PhoneHelper.GetEventTrack("buy_shop", "CLICK", "BUY", 1);
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel);
    }
}
