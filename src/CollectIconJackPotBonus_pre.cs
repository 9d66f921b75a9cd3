/*
 * Counts a collected-icon jackpot up on screen and pays it out on close. F_ShowAlert stores the
 * current mission, which Update needs before it runs. Start plays the jackpot sound and closes by
 * itself after 10 s. Closing clears the mission's bonus slot and sends the coin event.
 */
using UnityEngine;

public class CollectIconJackPotBonus_pre : ViewBase , AlertHandler,EventHandler
{
	public UILabel WinBonus;
	private MissionDB.MissionInfo m_myMission;
	private float Bonus;//当前Bonus数值
	public AudioClip[] WinSoundEff;
	private AudioClip m_Audio;
	private AudioSource m_Source;

	void Start(){
		safeUseDB ();
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);
		Invoke ("OnClickGoto", 10f);
		initSoundEff ();
		PlayDiamondStartEff ();
	}
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert) {
			OnClickClose ();
		}
	}

	public void F_ShowAlert (string Parameter)
	{
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
	}
	public void Update(){
		transform.localPosition = new Vector3 (0f , 180f, -100f);
		// Each frame adds 20% of the target per second, at least 0.2, until within 1 of the
		// target. For example, 1000 at 60 fps adds about 3.3 per frame. 50 adds the 0.2 minimum.
		if (Bonus < float.Parse (m_myMission.CollectIconBonusNow) - 1) {
			if(float.Parse (m_myMission.CollectIconBonusNow) * Time.deltaTime * 0.2f < 0.2f){
				Bonus += 0.2f;
			}else{
				Bonus += float.Parse (m_myMission.CollectIconBonusNow) * Time.deltaTime * 0.2f;
			}

			WinBonus.text="$"+Bonus.ToString("n0");
		} else {
			// The final display parses the target as long, so a fractional value would throw here.
			WinBonus.text="$"+long.Parse(m_myMission.CollectIconBonusNow).ToString("n0");
		}
	}
	public void OnClickClose(){
		WinBonus.text="$"+long.Parse(m_myMission.CollectIconBonusNow).ToString("n0");
		// Zeroes this jackpot slot before crediting the coins, so it is paid once.
		m_myMission.CollectIconBonus[m_myMission.CollectIconBonusPos]="0";
		StopDiamondStartEff ();
		m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum=0;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_myMission.CollectIconBonusNow,"true");
		UnregisterObjEvent(this);		
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd);
	}
	void OnClickGoto(){
		OnClickClose();
	}
	void OnClickStopAdd(){
		// Jumping Bonus to the target makes the next Update show the final amount.
		Bonus=float.Parse(m_myMission.CollectIconBonusNow);
	}

	void initSoundEff(){
		string SceneName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
	 	if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(SceneName,"JackPotSelect") != null){
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(SceneName,"JackPotSelect");	
		}else {
			m_Audio = WinSoundEff[0];
		}
	}

	void PlayDiamondStartEff(){
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0){
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio,false);
		}
	}

	void StopDiamondStartEff(){
		// Effects-off short-circuits first, since m_Source is not set then.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source.isPlaying){
			m_Source.Stop();
		}
	}
}
