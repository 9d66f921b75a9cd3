/*
 * Shows how many picks remain in a mini-game, styled from GameData, and counts down one per
 * F_checkDateChange call.
 */
using UnityEngine;
using System.Collections;

public class InfoLastStep_pre : ViewBase
{
    public UILabel LastStep;

    private int m_CanPicksNum;
    private Hashtable m_gameInfo;

    void Start()
    {
        safeUseDB();
        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;
        string[] tempCed;
        if (m_gameInfo.ContainsKey("LastStepColor"))
        {
            tempCed = m_gameInfo["LastStepColor"].ToString().Split(',');
            float x = float.Parse(tempCed[0]) / 255.0F;
            float y = float.Parse(tempCed[1]) / 255.0F;
            float z = float.Parse(tempCed[2]) / 255.0F;
            LastStep.color = new Color(x, y, z);
        }

        if (m_gameInfo.ContainsKey("LastStepSize"))
        {
            tempCed = m_gameInfo["LastStepSize"].ToString().Split(',');
            float x = float.Parse(tempCed[0]);
            float y = float.Parse(tempCed[1]);
            LastStep.transform.localScale = new Vector3(x, y, 1);
        }
    }

    public void F_Init(int canPicksNum)
    {
        m_CanPicksNum = canPicksNum;
        ShowInfo();
    }

    public void F_checkDateChange()
    {
        // The count drops on every call, but the label updates only while the count is 0 or more.
        // Starting from 1, calls show 0, then -1 is kept without being shown.
        m_CanPicksNum--;
        if (m_CanPicksNum > -1)
        {
            ShowInfo();
        }
    }

    private void ShowInfo()
    {
        LastStep.text = m_CanPicksNum.ToString();
    }

    /// <summary>
    /// Sets the text directly without changing m_CanPicksNum, so a later countdown still starts
    /// from the stored count.
    /// </summary>
    public void F_ShowLastPickNum(string num)
    {
        LastStep.text = num;
    }
}
