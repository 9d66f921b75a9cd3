/*
 * One row in an invite list that shows a friend's name and head icon. Its Yes and Add buttons tell
 * the parent InviteSystem_pre to remove or add this FBID. The icon is read from the file
 * icon/<FBID>_Icon.png, which is first downloaded from the given url when it is not there yet.
 */
using UnityEngine;

public class InviteInfo_pre : ViewBase
{
    public UISprite InviteIcon;
    public UILabel InviteName;
    
    public GameObject BtnYes;
    public GameObject BtnAdd;
    private InviteSystem_pre m_parentScr;
    private string m_FBID = string.Empty;
    private string m_url = string.Empty;
    private string m_IconImg = string.Empty;
    /// <summary>
    /// Call this before F_StartGetIcon, which needs m_url and m_FBID. The parent must carry an
    /// InviteSystem_pre.
    /// </summary>
    public void F_initInviteInfo(string FBID, string name, string url, GameObject parent)
    {
        safeUseDB();
        m_parentScr = parent.GetComponent<InviteSystem_pre>();
        m_FBID = FBID;
        m_url = url;
        InviteName.text = name;
    }
    public void F_StartGetIcon()
    {
        if (m_FBID != "0")
        {
            Debug.LogError("开始获取头像");
            m_IconImg = "icon/" + m_FBID + "_Icon.png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_IconImg))
            {
                // An existing file goes through the same callback as a fresh download, so the
                // texture is loaded in one place.
                DownFinsh_CallBack(string.Empty);
            }
            else
            {
                m_ControlMgr.m_ResHelper.F_DownLoadFile(m_url, m_IconImg, DownFinsh_CallBack);
            }
        }
    }
    private void DownFinsh_CallBack(string xml)
    {
        Texture2D texture = null;
        texture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_IconImg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(InviteIcon, texture, m_FBID, "AllPngWH", "FBHead");
    }
    public void OnClickYes()
    {
        BtnYes.SetActive(false);
        BtnAdd.SetActive(true);
        m_parentScr.OnRemoveInvite(m_FBID);
    }
    public void OnClickAdd()
    {
        BtnYes.SetActive(true);
        BtnAdd.SetActive(false);
        m_parentScr.OnAddInvite(m_FBID);
    }
	// Use this for initialization
	void Start () {
	
	}
}
