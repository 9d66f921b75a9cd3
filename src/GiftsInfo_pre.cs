/*
 * One row in a gift list that shows a player's name and head icon. Its Yes and Add buttons tell
 * the parent GiftSystem_pre to remove or add this player's ID. Rows created with isSend "true"
 * hide both buttons and ignore clicks. The icon comes from the AllPngWH atlas when it is already
 * there, otherwise from one FB.API picture request whose callback loads the texture into that
 * atlas.
 */
using UnityEngine;

public class GiftsInfo_pre : ViewBase
{
    public UISprite GiftsIcon;
    public UILabel GiftsName;
    public GameObject BtnYes;
    public GameObject BtnAdd;
    private GiftSystem_pre m_parentScr;
    private string m_PlayerID = string.Empty;
    private string m_FBID = string.Empty;
    public string m_isSend = "true";
    private bool m_IsDownLoadIcon;
    /// <summary>
    /// Call this before the other methods, since it sets m_parentScr and the IDs they use. The
    /// parent must carry a GiftSystem_pre.
    /// </summary>
    public void F_initGiftsInfo(string PlayerID, string FBID, string name, GameObject parent, string isSend)
    {
        safeUseDB();
        m_parentScr = parent.GetComponent<GiftSystem_pre>();
        m_PlayerID = PlayerID;
        m_FBID = FBID;
        m_isSend = isSend;
        GiftsName.text = name;
        if (m_isSend == "true")
        {
            BtnYes.SetActive(false);
            BtnAdd.SetActive(false);
        }
    }
    public void F_StartGetIcon()
    {
        // An FBID of "0" skips icon loading.
        if (m_FBID != "0")
        {
            if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_FBID, "AllPngWH"))
            {
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(GiftsIcon, m_FBID, "AllPngWH", string.Empty);
            }
            else
            {
                if (!m_IsDownLoadIcon)
                {
                    // Set before the request, so repeated calls while it is pending do not send
                    // another.
                    m_IsDownLoadIcon = true;
                    FB.API(FaceBookHelper.GetPictureURL(m_FBID, 64, 64, null), Facebook.HttpMethod.GET, Picture_Callback, null);
                }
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
        Debug.Log("排行头像加载完成");

        if (GiftsIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(GiftsIcon, result.Texture, m_FBID, "AllPngWH", "FBHead");
            GiftsIcon.transform.localScale = new Vector3(76, 76, 1);
        }
    }
	
    public void OnClickYes()
    {
        if (m_isSend == "true")
        {
            return;
        }
        BtnYes.SetActive(false);
        BtnAdd.SetActive(true);
        
        m_parentScr.OnRemoveGifts(m_PlayerID);
    }
    public void OnClickAdd()
    {
        if (m_isSend == "true")
        {
            return;
        }

        // Adding is allowed only while the parent's m_nowSendNumGo is below m_nowSendNum; at the
        // limit the click changes nothing.
        if (m_parentScr.m_nowSendNumGo < m_parentScr.m_nowSendNum)
        {
            BtnYes.SetActive(true);
            BtnAdd.SetActive(false);

            m_parentScr.OnAddGifts(m_PlayerID);
        }
    }
}
