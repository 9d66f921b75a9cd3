/*
 * Fills an activity panel: InitLab shows a whole number with group separators after a "$".
 * InitActivityPanel hashes the image address into a "panel/" cache path, then loads that file into
 * MySprite, at once if it is already cached or after F_DownLoadFile calls back.
 */
using UnityEngine;

public class ActivityPanel_pre : ViewBase {
    public UISprite MySprite;
    public UILabel MyLab;
    string m_BackImg = string.Empty;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void InitLab(string LabString)
	{
		// int.Parse throws when LabString is not an integer.
		MyLab.text = "$"+ int.Parse(LabString).ToString("n0");
		MyLab.enabled= true;
	}
	public void InitActivityPanel(int index, string id, int type, string image)
	{
		m_BackImg = "panel/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(image);
		if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_BackImg))
		{
			DownFinsh_CallBack(string.Empty);
		}
		else
		{
			m_ControlMgr.m_ResHelper.F_DownLoadFile(image, m_BackImg, DownFinsh_CallBack);
		}
	}
    void DownFinsh_CallBack(string xml)
    {
        Texture2D image = null;
        image = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_BackImg);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MySprite, m_BackImg, image, "AllPngWH",string.Empty);
    }
}
