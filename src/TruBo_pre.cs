/*
 * Shows a limited-time activity badge with a countdown. Start and the ActiveOk event load the
 * activity info from the settings DB. Update counts CountTime down once per accumulated second and
 * rewrites the countdown text. Every m_checkPicTime seconds it also shows the badge if the
 * activity image file exists in resources. While the badge is shown, Title and CoolDown take turns
 * every m_ChangeTime seconds; with no info or no time left, the badge is hidden each frame.
 * Clicking it opens the activity info alert.
 */
using UnityEngine;
using System;

public class TruBo_pre : ViewBase, EventHandler
{
	public GameObject Father;
	public UILabel Title;
	public UILabel CoolDown;
	public BoxCollider CollBox;
	public GameObject Eff;
	private SettingDB.ActivityInfo m_LimitInfo;
	private float m_Refresh;
	private bool m_IfStartChange = false; 
	private float m_ChangeTimeGo = 0;
	/// <summary>
	/// This starts equal to m_checkPicTime, so the first frame already passes the strict
	/// greater-than check and the image is looked up at once.
	/// </summary>
	private float m_checkPicTimeGo = 10;
	private float m_checkPicTime = 10;
	private String m_BackImg = String.Empty;
	private float m_ChangeTime = 3;

	void Start ()
	{
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.ActiveOk, this);
		m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble (eDoubleRisk.ActiveLimit);
	}

	void Update ()
	{
		if (m_IfStartChange) {												//如果开始变换
			m_ChangeTimeGo += Time.deltaTime;								//变换时间播放
			if (m_ChangeTimeGo > m_ChangeTime) {							//如果变换时间大于 播放推 变换时间 随后测试倒计时
				m_ChangeTimeGo = 0;	
				if (Title.gameObject.activeSelf) {
					CoolDown.gameObject.SetActive(true);
					Title.gameObject.SetActive(false);
				} else {
					CoolDown.gameObject.SetActive(false);
					Title.gameObject.SetActive(true);
				}
			}
		}
		
		m_checkPicTimeGo += Time.deltaTime; //计时图片时间倒计时
		if (m_LimitInfo != null) {
			if (m_LimitInfo.CountTime > 0) {							//如果倒计时>0 
				m_Refresh += Time.deltaTime;
				if (m_Refresh >= 1) {
					// Subtracting one keeps the leftover fraction (1.03 becomes 0.03), so seconds
					// are not lost to frame timing.
					m_Refresh--;
					m_LimitInfo.CountTime--;
					SetInfoStr ();										//设置文字信息
				}
				if (m_checkPicTimeGo > m_checkPicTime) {				//如果(图片变换时间)计时器时间倒计时大于显示时间 
					m_checkPicTimeGo = 0;
					// The resource name is "active/" followed by the CalculateMD5Hash result for
					// ActiveImgAdd.
					m_BackImg = "active/" + m_ControlMgr.m_PhoneHelper.CalculateMD5Hash (m_LimitInfo.ActiveImgAdd);
					if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes (m_BackImg)) {
						SetInfoOn ();
					}
				}
			} else {																						//如果倒计时停止小于0
				SetInfoOff ();
			}
		} else {
			SetInfoOff ();
		}
	}

	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)					//事件响应
	{
		if (EventId == EM_GAMEEVENT.ActiveOk) {
			m_LimitInfo = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDouble (eDoubleRisk.ActiveLimit);		//m_LimitInfo管理设置数据信息的  配置双重活动限制				
		}
	}

	private void SetInfoStr ()
	{
		TimeSpan ts = new TimeSpan (0, 0, m_LimitInfo.CountTime);
		if (ts.Days > 0) {
			// Days are folded into hours so counts longer than a day stay in HH:MM:SS form; 90061
			// seconds shows as 25:01:01.
			CoolDown.text = String.Format ("{0:00}:{1:00}:{2:00}", (ts.Days * 24) + ts.Hours, ts.Minutes, ts.Seconds);
		} else {
			CoolDown.text = String.Format ("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
		}
	}

	public void SetInfoOn ()
	{
		m_IfStartChange = true;
		m_ChangeTimeGo = 0;	
		Father.SetActive (true);
		Eff.SetActive (true);
		// Title is switched on only when neither label is active. That way the periodic SetInfoOn
		// calls keep whichever label the alternation is currently showing.
		if (!CoolDown.gameObject.activeSelf && !Title.gameObject.activeSelf) {
			CoolDown.gameObject.SetActive (false);
			Title.gameObject.SetActive (true);
		}
		CollBox.enabled = true;
	}

	public void SetInfoOff ()
	{
		m_IfStartChange = false;
		Father.SetActive (false);
		Eff.SetActive (false);
		CoolDown.gameObject.SetActive (false);
		Title.gameObject.SetActive (false);
		CollBox.enabled = false;
	}

	private void OnClick ()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.ActiveInfoBox, m_ControlMgr.m_DBMgr.m_SettingDB.F_GetDoubleIndex (eDoubleRisk.ActiveLimit), null, String.Empty, true);

	}
}
