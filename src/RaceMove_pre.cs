/*
 * Slides in a jackpot notice for the current scene tournament. While m_StartMove is set, Update
 * checks every 10 seconds whether a tournament index still exists. If one does, it fills the
 * labels and plays the tween forward; if not, it stops checking. JackPotMoveEnd runs at each tween
 * end: it first plays the tween back, then frees the slot for the next notice. A JackPotMissonOk
 * event with "2" restarts the checks.
 */
using UnityEngine;

public class RaceMove_pre : ViewBase, EventHandler {

    public UILabel JackPotStr;
    public UILabel JackPotBonus;
    public TweenPosition JackPotTween;

    /// <summary>
    /// Starting at the interval makes the first check happen on the first frame once polling is
    /// enabled.
    /// </summary>
    private float m_StartMoveGo = 10;
    private float m_StartMoveTime = 10;

    private MissionDB.ScenceJackPotInfo m_JackPotNoticeInfo;

    /// <summary>
    /// m_StartMove enables polling, m_StartMoving marks the forward slide, and m_startMove,
    /// differing only in case, blocks a new notice while one is on screen.
    /// </summary>
    private bool m_StartMove = false;
    private bool m_StartMoving = false;

    private bool m_startMove = false;
	// Use this for initialization
	void Start () {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);

        if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
        {
            m_StartMove = true;
        }
	}
	
	// Update is called once per frame
	void Update () {
	    if(m_StartMove)
        {
            m_StartMoveGo += Time.deltaTime;
            if (m_StartMoveGo > m_StartMoveTime)
            {
                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
                {
                    m_StartMoveGo = 0;

                    m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournament(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournamentIndex());

                    

                    // A notice is shown only if the tournament exists, no notice is already
                    // showing, and its chapter lookup by sid succeeds.
                    if (m_JackPotNoticeInfo != null &&
                        !m_startMove 
                        && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
                    {
                        JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10325), 
                            m_JackPotNoticeInfo.name, m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name);
                        JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), 
                            float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));

                        m_startMove = true;
                        m_StartMoving = true;
                        JackPotTween.Play(true);
                    }
                }
                else
                {
                    m_StartMove = false;
                }
            }
        }
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.JackPotMissonOk)
        {
            if (Parameter1 == "2" && !m_StartMove)
            {
                if(m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
                {
                    m_StartMove = true;
                }
            }
        }
    }

    void JackPotMoveEnd()
    {
        // The first end follows the forward slide and starts the reverse; the second end follows
        // the reverse and clears m_startMove.
        if (m_StartMoving)
        {
            JackPotTween.Play(false);
            m_StartMoving = false;
        }
        else
        {
            m_startMove = false;
        }
    }
}
