/*
 * Picks which quit-confirmation layout to show, then tears it down again. On start it builds a
 * resource path from a hash of the promoted image name. If the promotion flag is set and that file
 * is in the resource pack, it loads the texture into QuitBackImg and shows NewQuit; otherwise it
 * shows OldQuit. Escape, alert close and close all end in OnClickClose, which unregisters events,
 * frees "Quit"-tagged atlas resources and reports forgo.
 */
using System;
using UnityEngine;

public class QuitConfirm_pre : ViewBase, AlertHandler, EventHandler
{
	public GameObject OldQuit;

	public GameObject NewQuit;

	public UISprite QuitBackImg;

	private void Start()
	{
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		string text = "Quit/" + ViewBase.m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_777Img);
		if (ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_If777 && ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(text))
		{
			Texture2D mainTexture = null;
			mainTexture = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(text);
			// The "Quit" tag given here is the one OnClickClose deletes by, so the swapped-in
			// atlas is released when the dialog closes.
			ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.QuitBackImg, text, mainTexture, "AllPngWH", "Quit");
			this.QuitBackImg.MakePixelPerfect();
			this.NewQuit.SetActive(true);
		}
		else
		{
			this.OldQuit.SetActive(true);
		}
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

	private void OnClickYes()
	{
		ViewBase.m_ControlMgr.m_PhoneHelper.OutApp();
	}

	private void OnClickDownLoad()
	{
		ViewBase.m_ControlMgr.m_PhoneHelper.F_GotoGolgleShop(ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_Url777);
	}

	private void OnClickClose()
	{
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("Quit", true);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
	}
}
