/*
 * Shows the player's race rank and the reward for that rank on an alert that the leave button, the
 * play button and Escape all close.
 */
using UnityEngine;
using System.Globalization;

public class GoOutRank_pre : ViewBase, AlertHandler, EventHandler
{
    public UILabel rankNum;
    public UILabel winNum;
    private string winReward;
    private string KorW;
	
	void Start () {
        // The own rank string is parsed and used one-based into the full rank list. The reward's
        // last character is a unit and the rest is a number, so "2.5K" gives K and 2.5, shown as
        // 2,500.
        rankNum.text = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetNearRankInfoByIndex(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetSelfRankIndex()).rank;
        KorW = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Substring(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Length - 1, 1);
        winReward = m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Remove(m_ControlMgr.m_DBMgr.m_RaceDB.F_GetAllRankInfoByIndex(int.Parse(rankNum.text) - 1).reward.Length - 1,1);

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        // Only K and M are converted; any other unit leaves winNum as it was.
        if (KorW == "K")
        {
            winNum.text = (double.Parse(winReward, CultureInfo.InvariantCulture) * 1000).ToString("n0");
        }
        else if (KorW == "M")
        {
            winNum.text = (double.Parse(winReward, CultureInfo.InvariantCulture) * 1000000).ToString("n0");

        }
    }
	/// <summary>
	/// OnClickLeave
	/// </summary>
    void OnClickLeave()
    {
        // Sends the racing panel home, when that panel exists, before closing.
        if (GameObject.Find("RaceingPanel"))
        {
            GameObject.Find("RaceingPanel").GetComponent<RaceingPanel_pre>().OnClickBackHome2();
        }
        OnClickClose();
    }
    void OnClickPlay()
    {
        OnClickClose();
    }
    #region 接口方法
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
    public void F_ShowAlert(string Parameter)
    {      
    }
    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }
    #endregion
}
