using UnityEngine;

/// <summary>
/// The two-bird bar above the reels. FlyOneEff sends one bird (TwoBirdFly_pre) across. On
/// hasTwoBirdWild a bird flies and every cell of the columns in V_FlyRankNum gets a wild on the
/// reward panel; the list is then emptied, so the win display does not start the birds again, and
/// after m_FlyTime seconds the display goes on (SlotsWinLineMgr.TwoBirdWildOK on "LinePanel").
/// </summary>
public class TwoBirdWild_pre : ViewBase, EventHandler
{
    public GameObject TwoBirdFlyPre;

    private bool m_IfFly = false;
    private float m_FlyTimeGo = 0;
    private float m_FlyTime = 2.0f;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.hasTwoBirdWild, this);
    }

    public void FlyOneEff()
    {
        GameObject bird = (GameObject)Instantiate(TwoBirdFlyPre);
        bird.name = "TwoBirdFly";
        bird.transform.parent = this.transform;
        bird.transform.localPosition = Vector3.zero;
        bird.transform.localScale = new Vector3(1f, 1f, 1f);
        Destroy(bird, m_FlyTime);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.hasTwoBirdWild)
        {
            FlyOneEff();
            CreateWildInRanks();
            m_FlyTimeGo = 0;
            m_IfFly = true;
        }
    }

    private void CreateWildInRanks()
    {
        SlotsRewardMgr reward = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        // Cells are numbered column by column, three to a column, four on the FourToFive panel,
        // as in SlotsRewardMgr.CreateWildAnimInRow.
        int cellsInRank = 3;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            cellsInRank = 4;
        }
        foreach (int rank in m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum)
        {
            for (int i = 0; i < cellsInRank; i++)
            {
                reward.CreatWildObj(rank * cellsInRank + i, reward.RewardAnim_pre);
            }
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyRankNum.Clear();
    }

    void Update()
    {
        if (m_IfFly)
        {
            m_FlyTimeGo += Time.deltaTime;
            if (m_FlyTimeGo >= m_FlyTime)
            {
                m_IfFly = false;
                GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().TwoBirdWildOK();
            }
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
