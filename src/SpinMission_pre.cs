/*
 * Shows a spin mission panel with spins toward a target count, a bar for winnings toward a win
 * target and a prize that can be collected when the settings data flags it. HasCheckSpinMission
 * refreshes the texts, StartSpin hides the prize popup, and CanSpin starts the bar animation and
 * checks the prize. Collecting credits the prize locally and posts getTargetBonus. Its callback
 * reloads mission data from the reply, resets the bar and refreshes the texts.
 */
using UnityEngine;
using System.Collections;

public class SpinMission_pre : ViewBase, EventHandler {
    
	public GameObject FatherObj;
	public GameObject bonusMainObj;
	public TweenScale bonusMainTs;
	public GameObject bonusCollect;
	
	public UILabel targetCount1;
	public UILabel targetCount2;
	public UILabel bonus;
	public UILabel targetWin;
	public UILabel Details;
	public UISlider sliderObj;
	
	private bool canCollect = false;
	
	private float NowWinsliderValue = 0;
	
	private bool canAddSliderValue = false;
	
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.HasCheckSpinMission, this);
		RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
	}


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
		if(EventId == EM_GAMEEVENT.HasCheckSpinMission){
			CheckSpinMission();
		}
		if(EventId == EM_GAMEEVENT.StartSpin){
			bonusMainTs.Play (false);
		}
		if(EventId == EM_GAMEEVENT.CanSpin){
			// Acts only while StartRewardTopCollectNum is 0.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0){
				canAddSliderValue = true;
				CheckBonus();
			}
		}
	}
	
	private void Update(){
		// The targetWin check avoids a zero divisor. The bar grows 0.2 per second toward
		// win/targetWin: win 300 of 1000 gives 0.3, about 1.5 seconds from empty. Once reached, or
		// when the ratio is 0, it is set to ratio+0.01 and stops until the next CanSpin.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin != 0 && canAddSliderValue){
			NowWinsliderValue = (float)m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_win / (float)(m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin);
			if(NowWinsliderValue>0 && sliderObj.sliderValue < NowWinsliderValue){
				sliderObj.sliderValue += Time.deltaTime*0.2f;
			}else{
				sliderObj.sliderValue = NowWinsliderValue + 0.01f;
				canAddSliderValue = false;
			}
		}
	}
	
	
	
	private void CheckBonus(){
		// Readiness is the text "true", not a bool.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_canCollect == "true"){
			OnClickOpen();
			bonus.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus.ToString("n0");
			Details.gameObject.SetActive(false);
			bonusCollect.SetActive(true);
		}else{
			bonus.text = "0";
			bonusMainTs.Play (false);
			bonusCollect.SetActive(false);
			Details.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Pays out and hides the prize, then asks the server for the next mission of the current
	/// machine.
	/// </summary>
	private void OnClickBonus(){
			Details.gameObject.SetActive(true);
			bonusMainTs.Play (false);
			bonusCollect.SetActive(false);
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus.ToString(),"true");
			Hashtable parameterData = new Hashtable();
			parameterData.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
			m_ControlMgr.m_WebHelper.F_PostInfoGetResult ("getTargetBonus", parameterData, getTargetBonusCallBack, false);
	}
	
	private void getTargetBonusCallBack(string xml){
		m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission(xml);
		sliderObj.sliderValue = 0;
		CheckSpinMission();
	}
	
	private void OnClickOpen()
    {
		bonusMainTs.Play (true);
        // Auto-closes after 5 seconds. OnClickClose cancels that pending call, so closing by hand
        // does not trigger a second reverse later.
        Invoke("OnClickClose", 5);

	}
	private void OnClickClose()
    {
		CancelInvoke("OnClickClose");
		bonusMainTs.Play (false);
	}

	
	private void CheckSpinMission(){
			FatherObj.SetActive(true);
			targetCount1.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_spinCount + "/" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetCount;
			targetCount2.text = m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_spinCount + "/" + m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetCount;
			targetWin.text = ChangeKM (m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin);
			// The remaining amount is targetWin minus win.
			Details.text = string.Format("Win another {0} to add {1} to your prize", (m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_targetWin - m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_win).ToString("n0"), m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission_bonus.ToString("n0"));
	}

	/// <summary>
	/// Values of at least 1,000,000 show as whole millions with "M", truncated, so 2,500,000
	/// becomes "2M". Smaller or negative values use thousands separators.
	/// </summary>
	public string ChangeKM(long money)
	{
		string s = string.Empty;
		if (money / 100 / 10000 >= 1)
		{
			s = "M";
		}
		else
		{
			s = string.Empty;
		}
		if (s == "M")
		{
			money /= 100 * 10000;
			return money + s;
		}
		else
		{
			return money.ToString("n0");
		}
	}
	private void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
