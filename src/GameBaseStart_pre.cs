/*
 * Places the start button from the mini-game StartData table and, on click, asks m_RedoubleDB for
 * mini-game info once.
 */
using UnityEngine;
using System.Collections;

public class GameBaseStart_pre : ViewBase
{
    public GameObject StartBtn;

    private bool m_IsRequest;
    private Hashtable m_StartWinInfo;

    void Start()
    {
        safeUseDB();
        m_StartWinInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.StartData;
        InitWin();
    }
    private void InitWin()
    {

        // startBtn holds "x,y", so "120,-40" puts the button at (120, -40) and keeps its z.
        string[] tempCed = m_StartWinInfo["startBtn"].ToString().Split(',');
        float Btn_x = float.Parse(tempCed[0]);
        float Btn_y = float.Parse(tempCed[1]);
        StartBtn.transform.localPosition = new Vector3(Btn_x, Btn_y, StartBtn.transform.localPosition.z);
        
    }

    void OnClickStart()
    {
        // m_IsRequest is never cleared here, so later clicks send nothing.
        if (!m_IsRequest)
        {
            m_ControlMgr.m_DBMgr.m_RedoubleDB.F_GetMiniGameInfo();
            m_IsRequest = true;
        }
    }
}
