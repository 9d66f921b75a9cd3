/*
 * Fills a news box from the SettingDB entry at an index and sizes its background and collider to
 * the text. It adds room for an optional link button that opens the entry's Url.
 */
using UnityEngine;

public class InBoxListBox_pre : ViewBase 
{
    public UILabel Title;
    public UILabel Info;
    public Transform Img_BackGround;
    public BoxCollider BoxSize;
    public GameObject UrlBtn;
    public UILabel BtnLab;

    private SettingDB.NewInfo m_info;
    private float m_boxH = 150;
    private int m_InfoFontSize = 32;
    // Use this for initialization
    void Start()
    {
        
    }

    public void F_InitInfo(int index)
    {
        safeUseDB();
        m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex(index);
        if (m_info != null)
        {
            Title.text = m_info.title;
            Info.text = m_info.info;
            // Height starts at 150 and grows by m_InfoFontSize for each unit of relativeSize.y
            // above 1, so 3 gives 150 + 2*32 = 214.
            m_boxH += (Info.relativeSize.y-1) * m_InfoFontSize;
            if (m_info.HasBtn)
            {
                // The button is placed at the current bottom before its 150 units are added, so it
                // sits below the text.
                UrlBtn.transform.localPosition = new Vector3(0,-m_boxH,-1);
                BtnLab.text = m_info.BtnName;
                UrlBtn.SetActive(true);
                m_boxH += 150;
            }
            Img_BackGround.localScale = new Vector3(Img_BackGround.localScale.x, m_boxH, Img_BackGround.localScale.z);
            BoxSize.size = new Vector3(Img_BackGround.localScale.x, m_boxH, Img_BackGround.localScale.z);
        }
    }

    public float V_BoxH
    {
        get { return Img_BackGround.localScale.y; }

    }

    void ClickUrlBtn()
    {
        m_ControlMgr.m_PhoneHelper.canReLoad = false;
        Application.OpenURL(m_info.Url);
    }
}
