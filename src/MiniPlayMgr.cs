using System.Collections;
using UnityEngine;

/// <summary>
/// Manager of a mini-game scene, the parent of its panels (InfoGetScore_pre keeps a reference to it).
/// It asks RedoubleDB for the layout and then shows the start panel (GameBaseStart_pre), whose button
/// plays the game; on miniGameEnd it shows the score labels with the reward and then the result panel
/// (OnlyEndResult_pre). When that panel is closed it sends ResultInfoShowEnd here, and the player goes
/// back to the machine, which then pays RedoubleDB.V_GetAllReward.
/// </summary>
public class MiniPlayMgr : ViewBase, EventHandler
{
    public GameObject StartWin;
    public GameObject GameWin;
    public InfoGetScore_pre ScoreInfo;
    public GameObject EndResult;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.miniGameEnd, this);
        ScoreInfo.F_Init(this);
        m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetMiniGameInfo(ShowStartWin);
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }

    private void ShowStartWin(string xml)
    {
        StartWin.SetActive(true);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.miniGameEnd)
        {
            StartCoroutine(ShowGameEnd());
        }
    }

    private IEnumerator ShowGameEnd()
    {
        StartWin.SetActive(false);
        GameWin.SetActive(true);
        // The labels lay themselves out in their Start, before the score is shown.
        yield return null;
        ScoreInfo.F_changeValue();
        ScoreInfo.HandleEventMsg(EM_GAMEEVENT.miniGameEnd, null, null);
        yield return new WaitForSeconds(1);
        EndResult.SetActive(true);
    }

    void ResultInfoShowEnd()
    {
        m_ControlMgr.m_DBMgr.F_ChangeScence("Game", false, false, true, false);
    }
}
