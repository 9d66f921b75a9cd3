/*
 * Runs the mission-select category switch. V_NeedMissionType holds "0" to "3" as a string, and "3"
 * selects the VIP room. Each click handler sets the type, darkens the chosen button, shows a
 * change effect for 2.5 s, and calls CloseAll 1.2 s later to rebuild the list. InitMission copies
 * that category's entries into the shared m_MissionDic and ActivityWindowDic, sets the background,
 * and rebuilds the mission boxes. ReSetPos then shows the list and eases the scroll bar to the
 * saved value.
 */
using UnityEngine;

public class ScencePanelController_pre : ViewBase
{
	public UISprite[] buttonSprite;

	public GameObject MainButton;

	public GameObject BigChuanglian;

	public GameObject VipBg2;

	public GameObject LightEff;

	public GameObject LightEff2;

	public GameObject ChangeEff;

	public UISprite VipRoomButtomIdel;

	public GameObject VipButtom;

	public GameObject LobbyButton;

	public UISprite BackGround;

	public SelScenceMgr SelScenceMgrScr;

	public GameObject ChildRoot;

	public UIScrollBar ScrollBar;

	private bool CanResetMissionBoxSlider;

	private string ComBgName = "big_bg";

	private string VipBgName = "big_bg_Vip";

	/// <summary>
	/// For any type other than "3", the type is parsed as an index into buttonSprite, so it must be
	/// "0" to "2". That path does not call InitMission.
	/// </summary>
	private void Start()
	{
		safeUseDB();
		if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3")
		{
			MainButton.SetActive(value: false);
			VipRoomButtomIdel.enabled = false;
			VipButtom.SetActive(value: false);
			LobbyButton.SetActive(value: true);
			InitMission();
			ChildRoot.SetActive(value: false);
		}
		else
		{
			MainButton.SetActive(value: true);
			buttonSprite[int.Parse(m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType)].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			ReSetPos();
		}
	}

	private void ResetMissionBoxSlider()
	{
		CanResetMissionBoxSlider = true;
	}

	/// <summary>
	/// Raises scrollValue by deltaTime each frame, one full unit per second, until it reaches
	/// MissionBoxSliderValue, then clamps it there; a target of 0.5 takes about half a second.
	/// </summary>
	private void Update()
	{
		if (CanResetMissionBoxSlider)
		{
			if (ScrollBar.scrollValue >= m_ControlMgr.m_PhoneHelper.MissionBoxSliderValue)
			{
				ScrollBar.scrollValue = m_ControlMgr.m_PhoneHelper.MissionBoxSliderValue;
				CanResetMissionBoxSlider = false;
			}
			else
			{
				ScrollBar.scrollValue += Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Sends ChangeSound "1", the counterpart of the "0" sent when a switch starts.
	/// </summary>
	private void CloseChangeEff()
	{
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
		ChangeEff.SetActive(value: false);
	}

	/// <summary>
	/// Toggles: any non-VIP category switches to "3", and "3" switches back to "0".
	/// </summary>
	public void ClickHighLimit()
	{
		m_ControlMgr.m_PhoneHelper.CallHolaAnalysislog("T06", "08");
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
		VipRoomButtomIdel.enabled = false;
		if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType != "3")
		{
			m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "3";
			VipButtom.SetActive(value: false);
			LobbyButton.SetActive(value: true);
			ChangeEff.SetActive(value: true);
			Invoke("CloseChangeEff", 2.5f);
		}
		else
		{
			m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "0";
			buttonSprite[0].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			buttonSprite[1].color = new Color(1f, 1f, 1f, 1f);
			buttonSprite[2].color = new Color(1f, 1f, 1f, 1f);
			VipButtom.SetActive(value: true);
			LobbyButton.SetActive(value: false);
			ChangeEff.SetActive(value: true);
			Invoke("CloseChangeEff", 2.5f);
		}
		Invoke("CloseAll", 1.2f);
	}

	private void OnClickJackpot()
	{
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
		VipRoomButtomIdel.enabled = false;
		m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "2";
		buttonSprite[2].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		buttonSprite[0].color = new Color(1f, 1f, 1f, 1f);
		buttonSprite[1].color = new Color(1f, 1f, 1f, 1f);
		VipButtom.SetActive(value: true);
		LobbyButton.SetActive(value: false);
		ChangeEff.SetActive(value: true);
		Invoke("CloseChangeEff", 2.5f);
		Invoke("CloseAll", 1.2f);
	}

	private void OnClickTour()
	{
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
		buttonSprite[1].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		buttonSprite[0].color = new Color(1f, 1f, 1f, 1f);
		buttonSprite[2].color = new Color(1f, 1f, 1f, 1f);
		VipRoomButtomIdel.enabled = false;
		m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "1";
		VipButtom.SetActive(value: true);
		LobbyButton.SetActive(value: false);
		ChangeEff.SetActive(value: true);
		Invoke("CloseChangeEff", 2.5f);
		Invoke("CloseAll", 1.2f);
	}

	private void OnClickFeatur()
	{
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
		buttonSprite[0].color = new Color(0.5f, 0.5f, 0.5f, 1f);
		buttonSprite[1].color = new Color(1f, 1f, 1f, 1f);
		buttonSprite[2].color = new Color(1f, 1f, 1f, 1f);
		VipRoomButtomIdel.enabled = false;
		m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType = "0";
		VipButtom.SetActive(value: true);
		LobbyButton.SetActive(value: false);
		ChangeEff.SetActive(value: true);
		Invoke("CloseChangeEff", 2.5f);
		Invoke("CloseAll", 1.2f);
	}

	private void CloseAll()
	{
		// Zeroing the saved slider value makes Update clamp on its first frame, so the list
		// reopens scrolled to the start.
		m_ControlMgr.m_PhoneHelper.MissionBoxSliderValue = 0f;
		if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3")
		{
			MainButton.SetActive(value: false);
		}
		else
		{
			MainButton.SetActive(value: true);
		}
		ScrollBar.scrollValue = 0f;
		InitMission();
		ChildRoot.SetActive(value: false);
	}

	public void InitMission()
	{
		// Dictionary.Add throws on a key already present, so both shared dictionaries are cleared
		// before each rebuild.
		m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Clear();
		m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Clear();
		switch (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType)
		{
		// Categories "1" and "2" add no activity windows, leaving ActivityWindowDic empty. An
		// unknown type leaves both dictionaries empty and the visuals unchanged.
		case "0":
			foreach (int key6 in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0.Keys)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(key6, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic0[key6]);
			}
			foreach (int key7 in m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic0.Keys)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Add(key7, m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic0[key7]);
			}
			BackGround.spriteName = ComBgName;
			VipBg2.SetActive(value: false);
			LightEff.SetActive(value: true);
			LightEff2.SetActive(value: false);
			BigChuanglian.SetActive(value: false);
			break;
		case "1":
			foreach (int key2 in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1.Keys)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(key2, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic1[key2]);
			}
			BackGround.spriteName = ComBgName;
			VipBg2.SetActive(value: false);
			LightEff.SetActive(value: true);
			LightEff2.SetActive(value: false);
			BigChuanglian.SetActive(value: false);
			break;
		case "2":
			foreach (int key4 in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2.Keys)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(key4, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic2[key4]);
			}
			BackGround.spriteName = ComBgName;
			VipBg2.SetActive(value: false);
			LightEff.SetActive(value: true);
			LightEff2.SetActive(value: false);
			BigChuanglian.SetActive(value: false);
			break;
		case "3":
			foreach (int key3 in m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3.Keys)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic.Add(key3, m_ControlMgr.m_DBMgr.m_MissionDB.m_MissionDic3[key3]);
			}
			foreach (int key5 in m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic3.Keys)
			{
				m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic.Add(key5, m_ControlMgr.m_DBMgr.m_MissionDB.ActivityWindowDic3[key5]);
			}
			BackGround.spriteName = VipBgName;
			VipBg2.SetActive(value: true);
			LightEff.SetActive(value: false);
			LightEff2.SetActive(value: true);
			BigChuanglian.SetActive(value: true);
			break;
		}
		// The index is reset and the panel is moved to the origin with a 1300 × 600 clip range
		// before the boxes are shown.
		m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedIndexVal = 0;
		SelScenceMgrScr.InitAllMissionBox();
		SelScenceMgrScr.gameObject.transform.localPosition = Vector3.zero;
		SelScenceMgrScr.gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 1300f, 600f);
		// ReSetPos runs 0.1 s later, after InitAllMissionBox has returned.
		Invoke("ReSetPos", 0.1f);
	}

	private void ReSetPos()
	{
		ChildRoot.SetActive(value: true);
		ResetMissionBoxSlider();
	}
}
