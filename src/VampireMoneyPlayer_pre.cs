/// <summary>
/// The vampire jackpot bar: Minor, Major and Grand (a fixed part plus a part per bet), shown as
/// OnceJackPotBar_pre shows them, without marks. On VampireMoneyJackPot it opens the jackpot pop-up
/// (WildRoseJackPotBonus) three seconds later; the pop-up pays OnceRewardNum and hands back to the
/// win display (CheckVampireMoneyPlayOK).
/// </summary>
public class VampireMoneyPlayer_pre : OnceJackPotBar_pre
{
    protected override EM_GAMEEVENT V_OpenEvent { get { return EM_GAMEEVENT.VampireMoneyJackPot; } }

    public override void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.VampireMoneyJackPot)
        {
            Invoke("ShowJackPotBonus", 3f);
        }
        else
        {
            base.HandleEventMsg(EventId, Parameter1, Parameter2);
        }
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
        else
        {
            bonusType = RewardBonusType();
        }
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, bonusType, null, string.Empty, true);
    }
}
