/*
 * A rate-us reward dialog that grants 5000 coins on every way out: the collect button, escape or
 * the alert manager closing it. Each of these ends in OnClickClose, which sends an
 * OnlyAddCoinAdmin event with "5000", adds 5000 points, unregisters and reports forgo.
 */
using System;
using UnityEngine;

public class RateUsGift_pre : ViewBase, AlertHandler, EventHandler
{
	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			this.OnClickClose();
		}
	}

	public void F_ShowAlert(string Parameter)
	{
	}

	public void F_ClosedAlert()
	{
		this.safeUseDB();
		this.OnClickClose();
	}

	private void OnClickCollect()
	{
		this.OnClickClose();
	}

	private void OnClickClose()
	{
		ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, "5000", "true");
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(5000L);
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}
}
