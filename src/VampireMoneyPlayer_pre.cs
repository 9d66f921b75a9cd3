using UnityEngine;

/// <summary>
/// The vampire jackpot bar: Minor, Major and Grand (a fixed part plus a part per bet). On
/// VampireMoneyJackPot it opens the jackpot pop-up (WildRoseJackPotBonus) three seconds later; the
/// pop-up pays OnceRewardNum and hands back to the win display (CheckVampireMoneyPlayOK).
/// </summary>
public class VampireMoneyPlayer_pre : ViewBase, EventHandler
{
    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    private MissionDB.MissionInfo m_myMission;
    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.VampireMoneyJackPot, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        ShowBonus();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.VampireMoneyJackPot)
        {
            Invoke("ShowJackPotBonus", 3f);
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
        {
            ShowBonus();
        }
    }

    /// <summary>
    /// Each jackpot is its fixed part plus its base times the bet, e.g. 500 + 10 * 100 = 1500.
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
    /// The spin's SuperJackpot entries ("x-0" Minor, "x-1" Major, "x-2" Grand) pick the pop-up:
    /// several won at once show "Super". Without entries the reward is matched to a jackpot.
    /// </summary>
    private void ShowJackPotBonus()
    {
        string bonusType = string.Empty;
        if (m_myMission.SuperJackpot != null && m_myMission.SuperJackpot.Length > 1)
        {
            bonusType = "Super";
        }
        else if (m_myMission.SuperJackpot != null && m_myMission.SuperJackpot.Length == 1)
        {
            switch (m_myMission.SuperJackpot[0].Split('-')[1])
            {
                case "0":
                    bonusType = "Minor";
                    break;
                case "1":
                    bonusType = "Major";
                    break;
                case "2":
                    bonusType = "Grand";
                    break;
            }
        }
        else if (m_myMission.OnceRewardNum == MinorBonus)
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
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, bonusType, null, string.Empty, true);
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
