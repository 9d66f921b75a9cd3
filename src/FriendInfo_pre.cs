using UnityEngine;

/// <summary>
/// One gift of the gift box list (GiftSystem_pre), for the entry of BagDB.V_BagBonusList at the
/// index it was given. Its button claims the gift through GiftSystem_pre.GetBouns, which first
/// switches every gift's button off.
/// </summary>
public class FriendInfo_pre : ViewBase
{
    public UILabel NameLab;
    public UILabel MsgLab;
    public UILabel ValueLab;
    public UILabel BtnLab;
    public UISprite HeadIcon;
    public BoxCollider GetBtnBox;

    private GameObject m_Father;
    private BagDB.BagBonus m_BagInfo;
    private bool m_IsDownLoadIcon = false;

    public void F_initBagInfo(int index, GameObject father)
    {
        safeUseDB();
        m_Father = father;
        m_BagInfo = m_ControlMgr.m_DBMgr.m_BagDB.V_BagBonusList[index];
        NameLab.text = m_BagInfo.SendName;
        MsgLab.text = m_BagInfo.Msg;
        ValueLab.text = m_BagInfo.Value;
        BtnLab.text = m_BagInfo.Btn;
        GetBtnBox.enabled = true;
    }

    /// <summary>
    /// Switches the claim button off while a claim is on its way.
    /// </summary>
    public void F_SetOffBagInfo()
    {
        GetBtnBox.enabled = false;
    }

    /// <summary>
    /// Shows the sender's Facebook picture, from the atlas cache or, the first time, from Facebook.
    /// An aid of "0" means the gift has no Facebook sender.
    /// </summary>
    public void F_StartGetIcon()
    {
        if (m_BagInfo.FBId != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_BagInfo.FBId, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadIcon, m_BagInfo.FBId, "AllPngWH", string.Empty);
            }
            else if (!m_IsDownLoadIcon)
            {
                m_IsDownLoadIcon = true;
                FB.API(FaceBookHelper.GetPictureURL(m_BagInfo.FBId, 64, 64, null), Facebook.HttpMethod.GET, Picture_Callback, null);
            }
        }
    }

    private void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        if (HeadIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadIcon, result.Texture, m_BagInfo.FBId, "AllPngWH", "FBHead");
        }
    }

    void OnClickButton()
    {
        m_Father.GetComponent<GiftSystem_pre>().GetBouns(m_BagInfo.Id, 0);
    }
}
