using System.Collections;
using System.Xml;

/// <summary>
/// Facebook friend invites and gifts. After a Facebook request PhoneHelper hands over the ids of the
/// friends invited or sent a gift, and they are posted to the server; the invite reply sends
/// InviteSuccessOk or InviteSuccessNotOk. The invite bonus fields are read by ScenceView and
/// GameSysErr_pre (the FBInvite notice, which claims bag item V_FBFriendInvitedID).
/// </summary>
public class FriendGiftDB : DataBase
{
    private XmlDocument m_xmlDoc = new XmlDocument();

    public bool V_IsFBFriendInvited { get; set; }
    public int V_FBFriendInvitedNum { get; set; }
    public long V_FBFriendInvitedBonus { get; set; }
    public int V_FBFriendInvitedID { get; set; }

    public override void F_InitData()
    {

    }

    public override void F_ReSetData()
    {
        V_IsFBFriendInvited = false;
        V_FBFriendInvitedNum = 0;
        V_FBFriendInvitedBonus = 0;
        V_FBFriendInvitedID = 0;
    }

    protected override void CheckAllDataReal()
    {

    }

    /// <summary>
    /// Posts the invited friends' Facebook ids, comma-separated, as "friends" of "inviteFriend".
    /// </summary>
    public void F_FBInviteFriend(string friendIds)
    {
        NetManager.RequestCallbackStringTable rb = new NetManager.RequestCallbackStringTable(FBInviteFriend_CallBack);
        Hashtable rht = new Hashtable();
        rht.Add("friends", friendIds);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("inviteFriend", rht, rb, false);
    }

    /// <summary>
    /// root/result@suc "1" is a success; anything else, or no result, is not.
    /// </summary>
    public void FBInviteFriend_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode result = m_xmlDoc.SelectSingleNode("root/result");
        if (result != null && result.Attributes["suc"] != null && result.Attributes["suc"].Value == "1")
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessOk, null, null);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.InviteSuccessNotOk, null, null);
        }
    }

    /// <summary>
    /// Posts the Facebook ids of the friends sent a gift, comma-separated, as "friends" of
    /// "sendFriendGift". Nothing waits for the reply.
    /// </summary>
    public void F_SendFriendGift(string friendIds)
    {
        Hashtable rht = new Hashtable();
        rht.Add("friends", friendIds);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("sendFriendGift", rht, null, false);
    }
}
