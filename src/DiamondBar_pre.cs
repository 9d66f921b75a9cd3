using UnityEngine;

/// <summary>
/// The collect bar below or beside the reels, in the look of the machine's bar (DiamondBar,
/// TellersBar, GeniesBar, WalletBar; HattersBar uses the Genies setup): the symbols collected in
/// this round over the number that fills it. On DiamondPoint it shows the spin's new count after a
/// short pause and lets the win display go on (DiamondPointEnd); a full bar's bonus is opened by
/// SlotsWinLineMgr itself.
/// </summary>
public class DiamondBar_pre : ViewBase, EventHandler
{
    public UISprite BarBg;
    public UILabel NowNumLab;
    public UILabel FullNumLab;
    public UISlider DiamondSlide;

    private MissionDB.MissionInfo m_myMission;
    private bool m_IfDelayCollect = false;
    private float m_DelayCollectTimeGo = 0;
    private float m_DelayCollectTime = 0.5f;

    public void InitDiamond()
    {
        InitBar("DiamondBar");
    }

    public void InitTellers()
    {
        InitBar("TellersBar");
    }

    public void InitGenies()
    {
        InitBar("GeniesBar");
    }

    public void InitWallet()
    {
        InitBar("WalletBar");
    }

    /// <summary>
    /// The background comes from the mission pack's texture named after the bar; the counts are
    /// the mission's saved ones until the first spin.
    /// </summary>
    private void InitBar(string barName)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_myMission.name, barName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BarBg, barName, tex, "AllPngWH", string.Empty);
        RegisterEventHandle(EM_GAMEEVENT.DiamondPoint, this);
        ShowNum(m_myMission.IconNowNum, m_myMission.IconFullNum);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.DiamondPoint)
        {
            m_DelayCollectTimeGo = 0;
            m_IfDelayCollect = true;
        }
    }

    void Update()
    {
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                ShowNum(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconNowNum, m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNum);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
            }
        }
    }

    /// <summary>
    /// For example 3 of 12 shows "3", "12" and a quarter-filled bar; a full number of 0 leaves the
    /// bar empty.
    /// </summary>
    private void ShowNum(int nowNum, int fullNum)
    {
        NowNumLab.text = nowNum.ToString();
        FullNumLab.text = fullNum.ToString();
        if (fullNum > 0)
        {
            DiamondSlide.sliderValue = (float)nowNum / fullNum;
        }
        else
        {
            DiamondSlide.sliderValue = 0;
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
