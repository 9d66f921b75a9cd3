/*
 * Plays a timed reveal of special-win icons. Start turns an underscore-separated index list from
 * the slots DB into icon sprites and tween start positions taken from the reward config, shifted
 * in race mode. Update then activates tweens 0 to 4 at the inspector times m_DelayEffTime1 to 5,
 * restarting a collect sound each time, and at m_DelayEffTime6 closes the alert with OK.
 */
using UnityEngine;
using System.Collections.Generic;

public class PandaAnim_pre : ViewBase, AlertHandler {

	public TweenPosition[] PandaTween; 
	
	public UISprite[] PandaIcon;
	
	private float m_DelayEffTimeGo=0;
	public float m_DelayEffTime1;
	public float m_DelayEffTime2;
	public float m_DelayEffTime3;
	public float m_DelayEffTime4;
	public float m_DelayEffTime5;
	public float m_DelayEffTime6;
	
	private bool m_IfDelayEff1=true;
	private bool m_IfDelayEff2=true;
	private bool m_IfDelayEff3=true;
	private bool m_IfDelayEff4=true;
	private bool m_IfDelayEff5=true;
	private bool m_IfDelayEff6=true;
	
	/// <summary>
	/// Only F_ShowAlert with "1" sets this; Start reads it, so it only applies if F_ShowAlert ran
	/// first.
	/// </summary>
	private bool m_IfRace;
	
	private List<int> m_PandaList=new List<int>();


	public AudioClip m_Collect;
	private AudioSource m_CollecuSource;
	// Use this for initialization
	void Start () {

		safeUseDB();
		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);
		// A list like "3_7_12" becomes [3, 7, 12]; any piece that is not a number makes int.Parse
		// throw.
		string[] PandaStr=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSpeWinIconPosByIndex(0).Split('_');

		for(int i=0;i<PandaStr.Length;i++){
			m_PandaList.Add(int.Parse(PandaStr[i]));
		}

		// Entry i fills icon i and tween i, so the list must be no longer than PandaIcon and
		// PandaTween.
		for(int i=0;i<m_PandaList.Count;i++){

			Vector3 TempPos=m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_PandaList[i]);
			PandaIcon[i].spriteName=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_PandaList[i]);
			if(m_IfRace){
				// In race mode the start position is shifted by 67 on every axis.
				PandaTween[i].from=new Vector3(TempPos.x+67,TempPos.y+67,TempPos.z+67);
				PandaTween[i].transform.localPosition=new Vector3(TempPos.x+67,TempPos.y+67,TempPos.z+67);
			}else{
				PandaTween[i].from=TempPos;
				PandaTween[i].transform.localPosition=new Vector3(TempPos.x,TempPos.y,TempPos.z);
			}
			
		}


		m_IfDelayEff1=true;

	}
	
	// Update is called once per frame
	void Update () {
		// One timer drives all stages; each flag makes its stage fire once, and one long frame can
		// fire several stages together.
		m_DelayEffTimeGo+=Time.deltaTime;

		if(m_IfDelayEff1 && m_DelayEffTimeGo>m_DelayEffTime1){
			m_IfDelayEff1=false;
			
			PandaTween[0].gameObject.SetActive(true);

			PlayMusic();
		}
		if(m_IfDelayEff2 && m_DelayEffTimeGo>m_DelayEffTime2){
			m_IfDelayEff2=false;
			
			PandaTween[1].gameObject.SetActive(true);

			PlayMusic();
		}
		if(m_IfDelayEff3 && m_DelayEffTimeGo>m_DelayEffTime3){
			m_IfDelayEff3=false;
			
			PandaTween[2].gameObject.SetActive(true);
			
			PlayMusic();
		}
		if(m_IfDelayEff4 && m_DelayEffTimeGo>m_DelayEffTime4){
			m_IfDelayEff4=false;
			
			PandaTween[3].gameObject.SetActive(true);
			
			PlayMusic();
		}
		if(m_IfDelayEff5 && m_DelayEffTimeGo>m_DelayEffTime5){
			m_IfDelayEff5=false;
			
			PandaTween[4].gameObject.SetActive(true);

			PlayMusic();		
		}
		if(m_IfDelayEff6 && m_DelayEffTimeGo>m_DelayEffTime6){
			m_IfDelayEff6=false;
			
			// The sixth time closes the alert with OK instead of showing an icon.
			OnClickClose();

		}
	}

	void OnClickClose(){

		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK,string.Empty,string.Empty);

	}
	public void F_ShowAlert(string Parameter){
		if(Parameter=="1") m_IfRace=true;
	}
	public void F_ClosedAlert(){
	}

	void PlayMusic(){
		//-
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0){
			// If the clip is already playing, the old source stops and a new one starts, so each
			// reveal restarts the sound.
			if(!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_Collect))	m_CollecuSource=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Collect,false);
			else {m_CollecuSource.Stop();m_CollecuSource=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Collect,false);}
		}
	}
}
