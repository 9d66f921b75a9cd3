/*
 * Shows the running mini-game reward in AllScoreLab, styled from GameData, and freezes it once a
 * miniGameEnd event arrives.
 */
using UnityEngine;
using System.Collections;

public class InfoGetScore_pre : ViewBase
{
    public UILabel AllScoreLab;

    private bool m_IsGameEnd;
    public MiniPlayMgr m_parentScr;
    private Hashtable m_gameInfo;
    void Start()
    {
        safeUseDB();
        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;

        string[] tempCed;

        if (m_gameInfo.ContainsKey("ScoreLabColor"))
        {
            tempCed = m_gameInfo["ScoreLabColor"].ToString().Split(',');
            float x = float.Parse(tempCed[0]) / 255.0F;
            float y = float.Parse(tempCed[1]) / 255.0F;
            float z = float.Parse(tempCed[2]) / 255.0F;
            // The Unity bool test treats an unassigned or destroyed label as missing and skips
            // styling it.
            if (AllScoreLab)
            {
                AllScoreLab.color = new Color(x, y, z);
            }
            
        }

        if (m_gameInfo.ContainsKey("ScoreLabSize"))
        {
            tempCed = m_gameInfo["ScoreLabSize"].ToString().Split(',');
            float x = float.Parse(tempCed[0]);
            float y = float.Parse(tempCed[1]);
            if (AllScoreLab)
            {
                AllScoreLab.transform.localScale = new Vector3(x, y, 1);
            }

        }

        initScoreInfo();
    }
    public void F_Init(MiniPlayMgr parentScr)
    {
        m_parentScr = parentScr;
    }

    /// <summary>
    /// Once miniGameEnd sets m_IsGameEnd, both value setters leave the text untouched; nothing here
    /// clears the flag.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.miniGameEnd)
        {
            m_IsGameEnd = true;
        }
    }

    public void F_ChangeToValue(int num)
    {
        if (!m_IsGameEnd)
        {
            // The "n0" format adds group separators and no decimals, so 1234567 shows as 1,234,567
            // with comma grouping.
            AllScoreLab.text = num.ToString("n0");
        }
        
    }

    public void F_changeValue()
    {
        if (!m_IsGameEnd)
        {
            // Reads the current reward from m_RedoubleDB instead of taking a value.
            AllScoreLab.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_SelectReward.ToString("n0");
        }
    }

    private void initScoreInfo()
    {
        if(AllScoreLab)
        {
            AllScoreLab.text = "0";
        }
    }
}
