using System.Collections.Generic;

/// <summary>
/// Send-gift pop-up (AllAlert/SendGift, opened by the top bar's gift button once logged in to Facebook):
/// asks for today's gift and friends (BagDB.F_GetSendGifts), shows the gifts sent today of the day's
/// limit, and sends the gift to the friends not sent one yet, within that limit; the answer closes it.
/// </summary>
public class SendGift_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel GiftsNumLabel;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.GetSendGiftsOK, this);
        RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendOK, this);
        RegisterEventHandle(EM_GAMEEVENT.SendGiftsFriendNotOK, this);
        m_ControlMgr.m_DBMgr.m_BagDB.F_GetSendGifts();
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.GetSendGiftsOK)
        {
            GiftsNumLabel.text = m_ControlMgr.m_DBMgr.m_BagDB.V_DayNowSendGifts + "/" + m_ControlMgr.m_DBMgr.m_BagDB.V_DayMaxSendGifts;
        }
        else
        {
            OnClickClose();
        }
    }

    void OnClickSend()
    {
        BagDB bag = m_ControlMgr.m_DBMgr.m_BagDB;
        List<string> ids = new List<string>();
        foreach (BagDB.GiftsFriendsMsg friend in bag.V_GiftsFriendsMsg)
        {
            if (friend.isSend != "true" && bag.V_DayNowSendGifts + ids.Count < bag.V_DayMaxSendGifts)
            {
                ids.Add(friend.PlayerID);
            }
        }
        if (ids.Count > 0 && bag.V_GiftsMsg.Count > 0)
        {
            bag.F_SendGiftsFriend(string.Join(",", ids.ToArray()), bag.V_GiftsMsg[0].GiftsOnlyID);
        }
        else
        {
            OnClickClose();
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
