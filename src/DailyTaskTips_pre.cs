/*
 * Drives the daily-task button's look from settings data: a lock hint, a working count, a
 * finished-but-uncollected state or a fully finished state. Start calls ClickDailyTasks, which
 * unlocks and refreshes only when the task dictionary has entries.
 */
using UnityEngine;

public class DailyTaskTips_pre : ViewBase {
	public UISprite IdleSprite;
	public GameObject EffDailyTask;
	public GameObject FinshedButNotCollect;
	public GameObject Finshed;
	public GameObject Working;
	public UILabel WorkingLable;
	public GameObject Locking;
	public GameObject LockTips;

	public void OnClickLock()
	{
		// The 5-second auto-hide is scheduled only while the tip is hidden, so repeated clicks do
		// not stack timers.
		if(!LockTips.activeSelf)
		{
			Invoke("CloseLockTips",5);
		}
		LockTips.SetActive(true);
	}
	void CloseLockTips()
	{
		CancelInvoke("CloseLockTips");
		LockTips.SetActive(false);
	}
	void Start () {
		safeUseDB();
		ClickDailyTasks();
	}
	public void ClickDailyTasks()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Count!=0)
		{
			Locking.SetActive(false);
			InitDailyTasks();
		}

	}
	void InitDailyTasks()
	{
		// Any remaining tasks show the working state with their count.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.LeftAllTasks!=0)
		{
			Working.SetActive(true);
			Finshed.SetActive(false);
			IdleSprite.enabled=true;
			FinshedButNotCollect.SetActive(false);
			EffDailyTask.SetActive(false);
			
			WorkingLable.text=m_ControlMgr.m_DBMgr.m_SettingDB.LeftAllTasks.ToString();
			return;
		}
		else
		{
			// With none left, the overall collect flag is checked first, then each task's own
			// flag; one uncollected task is enough for the finished-but-uncollected state.
			if(m_ControlMgr.m_DBMgr.m_SettingDB.IsCollectAllTasks=="false")
			{
				Working.SetActive(false);
				Finshed.SetActive(false);
				
				FinshedButNotCollect.SetActive(true);
				
				return;
			}
			else
			{
				foreach(int i in m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Keys)
				{
					if(m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic[i].isCollectTask=="false")
						
					{
						Working.SetActive(false);
						Finshed.SetActive(false);
						
						FinshedButNotCollect.SetActive(true);
						
						return;
					}
				}
				
				// Reached only when every task is collected.
				Finshed.SetActive(true);
				Working.SetActive(false);
				
				FinshedButNotCollect.SetActive(false);
				
				IdleSprite.enabled=true;
				EffDailyTask.SetActive(false);
			}
			
		}
		
		
		
	}
}
