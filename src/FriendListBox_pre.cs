/*
 * Fills one friend row from LevelDB's sorted friend list. F_CreatFriendBox stores the index, and
 * Start fetches that entry and, when it exists, shows the level, nickname, VIP mark and head
 * picture. The picture comes from the AllPngWH atlas if already stored; otherwise it comes from a
 * Facebook picture request whose callback stores it under the friend's FBID.
 */
using UnityEngine;
using Facebook;

public class FriendListBox_pre : ViewBase
{
    public UISprite VipImg;
    public UISprite HeadImg;
    public UILabel LevelStr;
    public UILabel NameStr;
	
    private int m_Index;
    private LevelDB.FBFriendSort m_info;

    public void F_CreatFriendBox(int index)
    {
        m_Index = index;
    }

	// Use this for initialization
	void Start ()
    {
        safeUseDB();
        m_info = m_ControlMgr.m_DBMgr.m_LvDB.F_GetFriendSortByIndex(m_Index);
        if (m_info != null)
        {
            ShowInfo();
        }
	}
    void ShowInfo()
    {
        // Wraps the level in an NGUI colour tag so that only the number is tinted before it goes
        // into string 10022.
        string lvStr_temp = string.Concat("[f4f627]", m_info.LV,"[-]");
        string LvStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10022), lvStr_temp);
        LevelStr.text = LvStr;
        NameStr.text = m_info.nick;
        if (m_info.vipLv > 0)
        {
            VipImg.enabled = true;
        }
        else
        {
            VipImg.enabled = false;
        }

        if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBID, "AllPngWH"))
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(HeadImg, m_info.FBID, "AllPngWH", string.Empty);
        }
        else
        {
            FB.API(FaceBookHelper.GetPictureURL(m_info.FBID, 64, 64), HttpMethod.GET, Picture_Callback);
        }
    }
    void Picture_Callback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);
            return;
        }
        // The row may already be gone when the response arrives.
        if (HeadImg == null)
        {
            return;
        }
        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(HeadImg, result.Texture, m_info.FBID, "AllPngWH", "FBHead");
        Debug.Log("头像加载完成");
        HeadImg.transform.localScale = new Vector3(80, 80, 1f);
    }
}
