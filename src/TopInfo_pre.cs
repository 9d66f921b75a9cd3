/*
 * Leaderboard row. F_initTopInfo stores a 1-based rank and which board to read. Start then fetches
 * that rank's RankInfo from SettingDB and fills name, level, rank and bonus, with the top three
 * getting their own rank sprites. Rows with a bonus also show a countdown for the weekly or
 * monthly board. F_StartGetIcon, which does nothing unless Start found an entry, takes the head
 * image from a bundled Icon resource, the AllPngWH atlas, or one FB.API request.
 */
using UnityEngine;

/// <summary>
/// ThisWeek and ThisMonth each read their own rank list and timer; Friends reads the general rank
/// list and shows a zero timer.
/// </summary>
public enum EM_TopStyle
{
    ThisWeek = 0,
    ThisMonth,
    Friends,
}

public class TopInfo_pre : ViewBase
{
    public GameObject Btn;
    public UISprite UserHeadIcon;
    public UISprite UserRank;
    public UILabel RankNum;
    public UILabel UserLevel;
    public UILabel UserName;
    public UILabel UserBonus;
    public UILabel UserTime;

    private SettingDB.RankInfo m_info;
    private string m_index;
    private EM_TopStyle m_styleLeft;
    private string m_top1 = "Top11";
    private string m_top2 = "Top22";
    private string m_top3 = "Top33";

    private bool m_IsDownLoadIcon;
    /// <summary>
    /// The index becomes a 1-based string key, so index 0 looks up rank "1". Call this before
    /// Start, which reads m_index and m_styleLeft.
    /// </summary>
    public void F_initTopInfo(int index,EM_TopStyle style,EM_TopStyle left)
    {
        safeUseDB();
        m_index = (index+1).ToString();
        m_styleLeft = left;
    }
    void Start()
    {
        safeUseDB();
        GetInfoByStyle();
        if (m_info != null)
        {
            ShowInfo();
        }
    }
    private void ShowInfo()
    {
        // Ranks other than 1 to 3 keep the sprite set on the prefab.
        if (m_info.Index == "1")
        {
            UserRank.spriteName = m_top1;
        }
        else if (m_info.Index == "2")
        {
            UserRank.spriteName = m_top2;
        }
        else if (m_info.Index == "3")
        {
            UserRank.spriteName = m_top3;
        }
        RankNum.text = m_info.Index;
        RankNum.enabled = true;

        UserName.text = m_info.Nick;
        UserLevel.text = m_info.info;
        // An empty bonus hides Btn and skips the timer, so UserBonus and UserTime are filled only
        // for rows with a bonus.
        if (m_info.bonus == string.Empty)
        {
            Btn.SetActive(false);
        }
        else
        {
            Btn.SetActive(true);
            UserBonus.text = "$" + m_info.bonus;
            
            ReflushTime();
        }
    }

    public void ReflushTime()
    {
        int time = 0;
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            time = m_ControlMgr.m_DBMgr.m_SettingDB.V_WeekRankTime;
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            time = m_ControlMgr.m_DBMgr.m_SettingDB.V_MonthRankTime;
        }
        if (time < 0)
            time = 0;

        // Seconds are split into days, hours, minutes and seconds: 90061 gives 1, 1, 1, 1. These
        // fill the format from text id 10395, whose result then fills id 10355.
        System.TimeSpan timespan = new System.TimeSpan(0, 0, time);
        string TimeShow = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10395), timespan.Days, timespan.Hours, timespan.Minutes, timespan.Seconds);
        UserTime.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10355),TimeShow);

    }

    public void F_StartGetIcon()
    {
        if (m_info == null)
            return;
        // A bundled Icon/<avatar> texture takes priority over any FBId.
        if (m_info.avatar != "0" && Resources.Load("Icon/" + m_info.avatar) != null)
        {
            Texture2D texture = Resources.Load("Icon/" + m_info.avatar) as Texture2D;
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, texture, "FBICON" + m_info.avatar, "AllPngWH", "FBHead");
            UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
        }
        else
        {
            // With no bundled avatar, an FBId of "0" or empty leaves the icon unchanged.
            if (m_info.FBId != "0" && m_info.FBId != string.Empty)
            {
                if (m_ControlMgr.m_AtlasMgr.F_IsImgInResDic(m_info.FBId, "AllPngWH"))
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlas(UserHeadIcon, m_info.FBId, "AllPngWH", string.Empty);
                    UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
                }
                else
                {
                    if (!m_IsDownLoadIcon)
                    {
                        // Set before the request, so repeated calls do not request again. It is
                        // never reset, so this row does not retry after an error.
                        m_IsDownLoadIcon = true;
                        FB.API(FaceBookHelper.GetPictureURL(m_info.FBId, 64, 64, null), Facebook.HttpMethod.GET, Picture_Callback, null);
                    }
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

        if (UserHeadIcon != null)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageFromTexture2d(UserHeadIcon, result.Texture, m_info.FBId, "AllPngWH", "TopFBHead");
            UserHeadIcon.transform.localScale = new Vector3(76, 76, 1);
        }
    }

    private void GetInfoByStyle()
    {
        if (m_styleLeft == EM_TopStyle.ThisWeek)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetWeekRankByIndex(m_index);
        }
        else if (m_styleLeft == EM_TopStyle.ThisMonth)
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMonthRankByIndex(m_index);
        }
        else
        {
            m_info = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRankByIndex(m_index);
        }
    }
}
