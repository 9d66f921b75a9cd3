/*
 * Scrolls a banner announcing a jackpot or tournament on a timer. Start arms the timer when the
 * mission DB reports a jackpot or tournament index. Update then tries to show a notice each time
 * more than ten seconds have passed. It fills the first label pair for a jackpot or the second
 * pair for a tournament, and plays that pair's tween forward. The two end callbacks first reverse
 * the tween and then release the lock, so only one notice runs at a time. When there is nothing to
 * show, or slot play is busy, the timer disarms until a JackPotMissonOk event with "1" or "2"
 * re-arms it.
 */
using UnityEngine;
using System;

public class JackPotMove_pre : ViewBase, EventHandler
{
    /// <summary>
    /// When true, notices run regardless of the current mission's free spins or respin state.
    /// </summary>
    public bool IfScence = false;
    /// <summary>
   /// Jackpot Notice
    /// </summary>
    public UILabel JackPotStr;
    public UILabel JackPotBonus;
    public TweenPosition JackPotTween;

    public UILabel JackPotStr2;
    public UILabel JackPotBonus2;
    public TweenPosition JackPotTween2;

    /// <summary>
    /// Starts equal to the threshold, so the first frame with a positive deltaTime after arming
    /// already passes the "&gt;" check.
    /// </summary>
    float m_StartMoveGo = 10f;
    float m_StartMoveTime = 10f;
    MissionDB.ScenceJackPotInfo m_JackPotNoticeInfo;
    /// <summary>
    /// m_StartMove arms the timer. m_StartMoving is true from a tween's forward play until the
    /// first end callback reverses it.
    /// </summary>
    bool m_StartMove, m_StartMoving;
    /// <summary>
    /// Differs from m_StartMove only in case. It is set when a notice starts and cleared by the
    /// second end callback, and Update starts no new notice while it is true.
    /// </summary>
    bool m_startMove = false;

    // Use this for initialization
    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.JackPotMissonOk, this);
        // Arms the timer only if at least one kind of notice is available; otherwise
        // HandleEventMsg must arm it later.
        if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex() || m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
            m_StartMove = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (m_StartMove)
        {
            m_StartMoveGo = m_StartMoveGo + Time.deltaTime;
            // Past the threshold, a notice is attempted only if IfScence is set, or if the current
            // mission has no free time left and no respin is active; otherwise the timer disarms.
            if (m_StartMoveGo > m_StartMoveTime)
            {
                //主场景显示JackPot？
                if (IfScence || (!IfScence && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.FreeTime <= 0 && !m_ControlMgr.m_DBMgr.m_slotsDB.V_IfRespin))
                {
                    // With both kinds available, one is chosen at random for each attempt.
                    if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex() && m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
                    {
                        // The integer overload excludes the upper bound, so this yields 0 or 1:
                        // jackpot and tournament each have a 50% chance.
                        int NowSenceIndex = UnityEngine.Random.Range(0, 2);
                        if (NowSenceIndex < 1)
                        {
                            // The timer resets before the lookups, so a missing notice, a missing
                            // chapter or a notice still running costs a full ten-second wait.
                            m_StartMoveGo = 0f;
                            m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPot(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPotIndex());
                            if (m_JackPotNoticeInfo != null)
                                if (m_startMove == false && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
                                {
                                    string sceneName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
                                    // Drops one trailing character in '0'..'9' (between '/' and
                                    // ':'), e.g. chapter "Name3" shows as "Name".
                                    if (sceneName[sceneName.Length - 1] > '/' && sceneName[sceneName.Length - 1] < ':')
                                        sceneName = sceneName.Substring(0, sceneName.Length - 1);
                                    JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10272), m_JackPotNoticeInfo.name, sceneName);
                                    // The bonus string is parsed as a float and printed with group
                                    // separators and no decimals, e.g. "1234567" becomes
                                    // "1,234,567" under a culture that groups with commas.
                                    JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
                                    m_startMove = true;
                                    m_StartMoving = true;
                                    JackPotTween.Play(true);
                                }
                        }
                        else
                        {
                            m_StartMoveGo = 0f;
                            // Same flow as the jackpot branch, but with the tournament lookups,
                            // text 10325, the second label pair and JackPotTween2.
                            m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournament(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournamentIndex());
                            if (m_JackPotNoticeInfo != null)
                                if (m_startMove == false && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
                                {
                                    string sceneName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;

                                    if (sceneName.Contains("2") || sceneName.Contains("3") || sceneName.Contains("4") || sceneName.Contains("5") || sceneName.Contains("6"))
                                        sceneName = sceneName.Substring(0, sceneName.Length - 1);
                                    string sceneName2 = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
                                    if (sceneName2[sceneName2.Length - 1] > '/' && sceneName2[sceneName2.Length - 1] < ':')
                                        sceneName2 = sceneName2.Substring(0, sceneName2.Length - 1);

                                    // Only sceneName2 reaches the label, trimmed the same way as
                                    // the jackpot chapter name.
                                    JackPotStr2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10325), m_JackPotNoticeInfo.name, sceneName2);
                                    JackPotBonus2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
                                    m_startMove = true;
                                    m_StartMoving = true;
                                    JackPotTween2.Play(true);
                                }
                        }
                    }
                    else if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex())
                    {
                        m_StartMoveGo = 0f;
                        m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPot(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceJackPotIndex());
                        if (m_JackPotNoticeInfo != null)
                            if (m_startMove == false && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
                            {
                                string sceneName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
                                if (sceneName[sceneName.Length - 1] > '/' && sceneName[sceneName.Length - 1] < ':')
                                    sceneName = sceneName.Substring(0, sceneName.Length - 1);
                                JackPotStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10272), m_JackPotNoticeInfo.name, sceneName);
                                JackPotBonus.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
                                m_startMove = true;
                                m_StartMoving = true;
                                JackPotTween.Play(true);
                            }
                    }
                    else if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
                    {
                        m_StartMoveGo = 0f;
                        m_JackPotNoticeInfo = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournament(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetScenceTournamentIndex());
                        if (m_JackPotNoticeInfo != null)
                            if (m_startMove == false && m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid) != null)
                            {
                                string sceneName = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;

                                if (sceneName.Contains("2") || sceneName.Contains("3") || sceneName.Contains("4") || sceneName.Contains("5") || sceneName.Contains("6"))
                                    sceneName = sceneName.Substring(0, sceneName.Length - 1);
                                string sceneName2 = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById2(m_JackPotNoticeInfo.sid).name;
                                if (sceneName2[sceneName2.Length - 1] > '/' && sceneName2[sceneName2.Length - 1] < ':')
                                    sceneName2 = sceneName2.Substring(0, sceneName2.Length - 1);

                                JackPotStr2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10325), m_JackPotNoticeInfo.name, sceneName2);
                                JackPotBonus2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10285), float.Parse(m_JackPotNoticeInfo.bonus).ToString("n0"));
                                m_startMove = true;
                                m_StartMoving = true;
                                JackPotTween2.Play(true);
                            }
                    }
                    else
                    {
                        // Neither kind is available any more; the timer stays off until a
                        // JackPotMissonOk event re-arms it.
                        m_StartMoveGo = 0f;
                        m_StartMove = false;
                    }
                }
                else
                {
                    // Also disarms while free spins or a respin are active; nothing re-arms it by
                    // itself when they end, so a later JackPotMissonOk event is needed.
                    m_StartMoveGo = 0f;
                    m_StartMove = false;
                }
            }
        }
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case (EM_GAMEEVENT.JackPotMissonOk):
                {
                    // Only parameters "1" and "2" re-arm, and only when the timer is off and an
                    // index is available again.
                    if (Parameter1 == "1" || Parameter1 == "2")
                        {
                            if (m_StartMove == false)
                                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex() || m_ControlMgr.m_DBMgr.m_MissionDB.F_IfScenceTournamentIndex())
                                    m_StartMove = true;
                        }
                }
                break;
        }
    }

    /// <summary>
    /// The first call reverses the jackpot tween. The second call, with m_StartMoving already
    /// cleared, releases m_startMove so Update can show the next notice.
    /// </summary>
    void JackPotMoveEnd()
    {
        if (m_StartMoving)
        {
            JackPotTween.Play(false);
            m_StartMoving = false;
        }
        else
            m_startMove = false;
    }

    /// <summary>
    /// Same two-step release as JackPotMoveEnd, applied to the tournament tween.
    /// </summary>
    void RaceMoveEnd()
    {
        if (m_StartMoving)
        {
            JackPotTween2.Play(false);
            m_StartMoving = false;
        }
        else
            m_startMove = false;
    }
}
