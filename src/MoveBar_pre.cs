using UnityEngine;

/// <summary>
/// The top collect bar ("ALLTopCollect"). SpriteCollects light up in proportion to the collected
/// count over the count needed. On CollectMoveIcon the bar refreshes from the spin data and, one
/// second later, either opens the reward the collection has won (the pick mini game, or the coins
/// or free spins of MoveBarWinStep, which let the player spin again) or, with no reward, lets the
/// win display go on (DiamondPointEnd).
/// </summary>
public class MoveBar_pre : ViewBase, EventHandler
{
    public GameObject[] SpriteCollects;

    private MissionDB.MissionInfo m_myMission;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        RegisterEventHandle(EM_GAMEEVENT.CollectMoveIcon, this);
        ShowCollect(m_myMission.NowTopCollectNum, m_myMission.AllTopCollectNum);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CollectMoveIcon)
        {
            ShowCollect(m_ControlMgr.m_DBMgr.m_slotsDB.NowTopCollectNum, m_ControlMgr.m_DBMgr.m_slotsDB.AllTopCollectNum);
            Invoke("CollectEnd", 1f);
        }
    }

    /// <summary>
    /// Lights the first SpriteCollects in proportion: for example 5 of 10 collected with 20 marks
    /// lights 10.
    /// </summary>
    private void ShowCollect(float nowNum, float allNum)
    {
        int lightNum = 0;
        if (allNum > 0)
        {
            lightNum = (int)(SpriteCollects.Length * nowNum / allNum);
        }
        for (int i = 0; i < SpriteCollects.Length; i++)
        {
            SpriteCollects[i].SetActive(i < lightNum);
        }
    }

    /// <summary>
    /// A reward is due when the spin data set StartRewardTopCollectNum. A pick list means the mini
    /// game; otherwise reward coins mean MoveBarWinStep "1" (coins), none mean "2" (free spins).
    /// </summary>
    private void CollectEnd()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum > 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame != null)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarMiniGame, string.Empty, null, string.Empty, true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins > 0)
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarWinStep, "1", null, string.Empty, true);
            }
            else
            {
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarWinStep, "2", null, string.Empty, true);
            }
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
