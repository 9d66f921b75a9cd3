/*
 * Shows the bonus of one daily task and, on collect, marks it collected, credits the coins, logs
 * an analytics record and removes itself.
 */
using UnityEngine;

public class DailyTaskMini_pre : ViewBase {
	public UILabel Bonus;
	int Index;
	long AddCoins;
	public void F_InitDailyTaskMini(int tmpIndex)
	{
		safeUseDB();
		Index=tmpIndex;
		AddCoins=m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[tmpIndex].bonusTask;
		Bonus.text=AddCoins.ToString("n0");
	}
	void OnClickCollect()
	{
		// Points are changed before the log line is built, so its A field reads the balance after
		// this bonus; G falls back to 0 with no current mission.
		m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDailyTasks(Index);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,AddCoins.ToString(),"true");
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(AddCoins);
		int tmpMissionId=0;
		if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission!=null)
		{
			tmpMissionId=m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
		}
		m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G","U:"+m_ControlMgr.m_DBMgr.m_LvDB.V_UserId+"|M:"+0+"|G:"+tmpMissionId+"|E:"+8+"|I:"+0+"|C:"+AddCoins.ToString()+"|A:"+m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint.ToString()+"|O:"+0);
		Destroy(this.gameObject);
	}
}
