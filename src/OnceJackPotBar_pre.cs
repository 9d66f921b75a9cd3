using UnityEngine;

/// <summary>
/// The one-time jackpot bar: Minor, Major and Grand (a fixed part plus a part per bet), and one
/// mark per jackpot symbol collected in the spin. On its CollectSprite event (parameter
/// OnceJackPotBarOpen) the marks light and, one second later, a won jackpot opens OnceJackPotBonus
/// (which pays it and lets the player spin again); with none, the win display goes on
/// (DiamondPointEnd). GameConsole_pre clears the marks between auto spins (CleanCollectSprite).
/// VampireMoneyPlayer_pre shows the same jackpots.
/// </summary>
public class OnceJackPotBar_pre : ViewBase, EventHandler
{
    public GameObject[] SpriteCollects;
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    protected MissionDB.MissionInfo m_myMission;
    protected long MinorBonus;
    protected long MajorBonus;
    protected long GrandBonus;

    protected virtual EM_GAMEEVENT V_OpenEvent { get { return EM_GAMEEVENT.CollectSprite; } }

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(V_OpenEvent, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        ShowBonus();
    }

    public virtual void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectSprite && Parameter1 == m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen.ToString())
        {
            for (int i = 0; i < SpriteCollects.Length; i++)
            {
                SpriteCollects[i].SetActive(i < m_myMission.OnceCollectNum);
            }
            Invoke("CollectEnd", 1f);
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            ShowBonus();
        }
    }

    /// <summary>
    /// Each jackpot is its fixed part plus its base times the bet, e.g. 500 + 2 * 100 = 700.
    /// </summary>
    private void ShowBonus()
    {
        MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
        MiniValue.text = MinorBonus.ToString("n0");
        MajorValue.text = MajorBonus.ToString("n0");
        GrandValue.text = GrandBonus.ToString("n0");
    }

    /// <summary>
    /// The banner follows the jackpot the reward equals; a reward equal to none shows the amount
    /// with no banner.
    /// </summary>
    private void CollectEnd()
    {
        if (m_myMission.OnceRewardNum > 0)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.OnceJackPotBonus, RewardBonusType(), null, string.Empty, true);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
        }
    }

    protected string RewardBonusType()
    {
        string bonusType = string.Empty;
        if (m_myMission.OnceRewardNum == MinorBonus)
        {
            bonusType = "Minor";
        }
        else if (m_myMission.OnceRewardNum == MajorBonus)
        {
            bonusType = "Major";
        }
        else if (m_myMission.OnceRewardNum == GrandBonus)
        {
            bonusType = "Grand";
        }
        return bonusType;
    }

    public void CleanCollectSprite()
    {
        for (int i = 0; i < SpriteCollects.Length; i++)
        {
            SpriteCollects[i].SetActive(false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
