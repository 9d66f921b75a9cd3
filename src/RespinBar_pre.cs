/*
 * Fills a respin counter's labels, either from mission data when entering the scene or from slot
 * state during play. The shown count is total minus used, and the shown total is one less than
 * stored; RespinAll 4 and RespinNum 1 give "3" and "3".
 */
using UnityEngine;

public class RespinBar_pre : ViewBase
{
	public UILabel RespinNum;

	public UILabel RespinAll;

	public UILabel RespinLab;

	public void InitRespinBarFromScence()
	{
		safeUseDB();
		RespinNum.enabled = true;
		RespinAll.enabled = true;
		RespinLab.enabled = true;
		RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinNum).ToString();
		RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinAll - 1).ToString();
	}

	public void InitReSpinBarFromGame()
	{
		safeUseDB();
		RespinNum.enabled = true;
		RespinAll.enabled = true;
		RespinLab.enabled = true;
		RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum).ToString();
		RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();
	}

	/// <summary>
	/// Shows one more respin used than InitReSpinBarFromGame does. It skips safeUseDB, so one of
	/// the init methods must have run first.
	/// </summary>
	public void ChangeReSpinBarFromGame()
	{
		RespinNum.enabled = true;
		RespinAll.enabled = true;
		RespinLab.enabled = true;
		RespinNum.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum - 1).ToString();
		RespinAll.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
