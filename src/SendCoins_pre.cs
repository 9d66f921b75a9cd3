/*
 * Shows how many coins can be sent, using the comma-separated V_SendCoinStr held by the web
 * helper. Start splits it into a value, a current count and a total, and formats these into three
 * localized labels. Collect calls F_SendCoin and then closes. Closing unregisters and reports
 * Cancel.
 */
using System;
using UnityEngine;

public class SendCoins_pre : ViewBase, AlertHandler, EventHandler
{
	private string m_SendCoinsValue = string.Empty;

	private string m_SendCoinsValueNow = string.Empty;

	private string m_SendCoinsValueAll = string.Empty;

	public UILabel InfoLab1;

	public UILabel InfoLab2;

	public UILabel InfoLab3;

	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		// Needs at least three comma-separated fields; with fewer, an index throws. Example:
		// "100,2,5" puts 100 in the second label and 2 and 5 in the third.
		string[] array = ViewBase.m_ControlMgr.m_WebHelper.V_SendCoinStr.Split(new char[]
		{
			','
		});
		this.m_SendCoinsValue = array[0];
		this.m_SendCoinsValueNow = array[1];
		this.m_SendCoinsValueAll = array[2];
		this.InfoLab1.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10211), new object[0]);
		this.InfoLab2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10212), this.m_SendCoinsValue);
		this.InfoLab3.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10213), this.m_SendCoinsValueNow, this.m_SendCoinsValueAll);
	}

	private void Update()
	{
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

	/// <summary>
	/// Nothing happens when the alert manager closes the box, so events are unregistered only
	/// through OnClickClose.
	/// </summary>
	public void F_ClosedAlert()
	{
	}

	private void OnClickCollect()
	{
		ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_SendCoin();
		this.OnClickClose();
	}

	private void OnClickClose()
	{
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
	}
}
