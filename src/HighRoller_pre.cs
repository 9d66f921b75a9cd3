/*
 * Shows the high-roller notice with the entry amount, MinBet times OpenRule, and a checkbox whose
 * state is saved as HighRollerOnce on close.
 */
using UnityEngine;

public class HighRoller_pre : ViewBase, AlertHandler
{
    public UILabel MyLab;
    public UISprite WildYes;

	void Start () {
        safeUseDB();
        MyLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10344), (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinBet * m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule).ToString("n0"));
	}
	
	void Update () {
	
	}
    #region 接口方法
    public void F_ShowAlert(string Parameter)
    {  
    }
    public void F_ClosedAlert()
    {
        OnClickClose();    
    }
    #endregion

    /// <summary>
    /// Toggles the tick by enabling or disabling its sprite.
    /// </summary>
    void OnClickShow()
    {
        if (WildYes.enabled)
        {
            WildYes.enabled = false;
        }
        else
        {
            WildYes.enabled = true;
        }
    }

    void OnClickClose()
    {
        // A ticked box sets HighRollerOnce, and the alert always returns Cancel.
        if (WildYes.enabled)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.HighRollerOnce = true;            
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
