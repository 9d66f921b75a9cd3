/*
 * Shows the big-win alert. F_ShowAlert reads the tier from its parameter, primes the shared
 * LinePanel win-line manager and loads per-scene sounds. It then runs LateShowBigWin, after 3 s
 * when ChWildPos75 is set, which picks the amount, effect and tween length and starts the
 * count-up. Once canShowBigWin is on, Update drives several timers: after 2 s it shows the close
 * button, plays the tier sound and cycles winning lines every 1.5 s, while the counter label
 * follows ChangeAnim's x position. OnClickClose works in two stages: the first jumps to the final
 * amount, the second closes through OnClickClose2.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigWinNew_pre : ViewBase,AlertHandler,EventHandler
{
	public GameObject MainObj;
	public GameObject Collect;
	public GameObject closeObj;
	public GameObject LBObj;
	public UILabel LineBonus;
	public UIAtlas IconAtlas;
	public UIAtlas IconAtlas2;
	public UIAtlas IconAtlas3;
	public UIAtlas IconAtlas4;
	public UISprite[] IconSprite;
	/// <summary>
	/// Details of the line currently on show, refreshed by the line cycle in Update.
	/// </summary>
	private int m_lineId;
	private int m_iconNum;
	private string m_rewardStr = string.Empty;
	private string m_lineIdBonus = string.Empty;
	private string[] m_boxIndex;
	public TweenAlpha AutoEnd;
	public GameObject Main;
	public TweenPosition MyPos;
	public BoxCollider bigBox;
	public GameObject Anim;
	public UILabel WinNum;
	public TweenPosition ChangeAnim;
	public AudioClip[] BigWinSoundEff;
	public GameObject[] EffShow;

	public GameObject WinCollect;
	/// <summary>
	/// While true, Update copies the tween's x position into WinNum each frame.
	/// </summary>
	private bool m_IsAnimPlay = true;

	private float m_WinAllNum;
	public List<DestroyEff> EffDes=new List<DestroyEff>();
	/// <summary>
	/// Compared against summed Time.deltaTime, so it is in seconds: 5000 means 5000 s before
	/// m_NeedQuit is set.
	/// </summary>
	public float m_delayTime=5000f;
	private bool m_NeedQuit;
	private bool m_IfWait;
	private float m_WaitGo;
	private AudioSource m_EffSource;
	private bool m_IfDelay;
	private float m_DelayGo;
	/// <summary>
	/// Seconds before the close button appears, the sound plays and the line cycle starts.
	/// </summary>
	private float m_DelayTime=2f;
	private float m_DelayTime2=5f;
	private bool m_IfDelay2;
	private float m_DelayGo2;
	private float m_ShowLineTime=1.5f;
	/// <summary>
	/// Index of the next winning line to show; wraps to 0 at V_WinRuleNum.
	/// </summary>
	private int lineGo;
	private bool m_IfShowLine;
	private float m_ShowLineGo;
	private bool m_IfEnd;
	/// <summary>
	/// Holds the raw parsed tier until LateShowBigWin reduces it to 0-3.
	/// </summary>
	private int BigWinType;
	private float m_DelayTimeTop=0.6f;
	private bool m_IfDelayTop;
	private float m_DelayGoTop;
	public jiezhou_Script[] jiezhouArr;
	private SlotsWinLineMgr slotsWinLineMgr;
	/// <summary>
	/// Gates all of Update, so nothing runs while LateShowBigWin is still pending.
	/// </summary>
	private bool canShowBigWin;
	/// <summary>
	/// Picks the win amount, effect, count duration and icon atlas, then hands over to StartLater.
	/// </summary>
	void LateShowBigWin(){
		canShowBigWin = true;
		MainObj.SetActive (true);
		// Tiers above 3 read the win from the redouble data, not the last slot win. For example,
		// parameter "5" uses the redouble score, then 5 % 4 = 1 selects effect 1 with a 29 s
		// count.
		if (BigWinType > 3) {
			m_WinAllNum = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp;
		} else {
			m_WinAllNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
		}

		BigWinType=BigWinType%4;
		if (BigWinType == 0) {
			EffShow[0].SetActive(true);
			// ChangeAnim's duration is the length of the count-up: 11, 29, 30 or 70 s by tier.
			// Tier 1 keeps MyPos.to as set in the inspector.
			ChangeAnim.duration=11f;
			MyPos.to=new Vector3(0f,90f,-405f);
		}
		else if(BigWinType==1)
		{
			ChangeAnim.duration=29f;
			EffShow[1].SetActive(true);
		}else if(BigWinType==2)
		{
			ChangeAnim.duration=30f;
			EffShow[2].SetActive(true);	
			MyPos.to=new Vector3(0f,90f,-405f);
		}else if(BigWinType==3)
		{
			ChangeAnim.duration=70f;
			EffShow[3].SetActive(true);
			MyPos.to=new Vector3(0f,90f,-405f);
		}
		// MyPos only starts moving after 4 s, unless a first close calls NumEnabled earlier.
		Invoke("NumEnabled",4f);

		// The atlas follows the slot layout: ThreeThreeThree uses IconAtlas2. A non-empty
		// V_SlotIcon uses IconAtlas4 if it contains "1", otherwise IconAtlas3. Anything else uses
		// IconAtlas.
		for(int i = 0 ; i < IconSprite.Length ; i++){
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree){
				IconSprite[i].atlas = IconAtlas2;
			}else{if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0){
					IconSprite[i].atlas = IconAtlas3;
					if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1")){
						IconSprite[i].atlas = IconAtlas4;
					}else{
						IconSprite[i].atlas = IconAtlas3;
					}
					// Multiplies the current scale by 1.2, only for the V_SlotIcon atlases.
					IconSprite[i].transform.localScale = new Vector3(1.2f * IconSprite[i].transform.localScale.x , 1.2f * IconSprite[i].transform.localScale.y , 1f);
					
				}else{
					IconSprite[i].atlas = IconAtlas;
				}
			}

		}
		StartLater ();
	}
	/// <summary>
	/// int.Parse throws on a non-numeric parameter. Values above 3 switch the win source in
	/// LateShowBigWin.
	/// </summary>
	public void F_ShowAlert(string Parameter){
		BigWinType = int.Parse (Parameter);

		// Expects a LinePanel object carrying SlotsWinLineMgr in the scene. These flags make it
		// show all winning lines while the alert is open.
		slotsWinLineMgr = GameObject.Find ("LinePanel").GetComponent<SlotsWinLineMgr> ();
		slotsWinLineMgr.ShowWinLineInfo ();
		slotsWinLineMgr.m_IsStartShowReward = true;
		slotsWinLineMgr.m_NeedShowAllLine = true;
		slotsWinLineMgr.m_once = false;

		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha (0f);

		InfoSound ();
		// When ChWildPos75 is set, the alert waits 3 s before appearing.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null) {
			Invoke ("LateShowBigWin", 3f);
		} else {
			LateShowBigWin ();
		}
	}
	void NumEnabled(){
		this.MyPos.enabled=true;
	}
	public void F_ClosedAlert(){
		safeUseDB();
		OnClickClose();

	}
	/// <summary>
	/// First call, while m_IfEnd is false: skips the count-up, logs the win, plays the jiezhou
	/// actions and shows Collect. Later calls stop the sound and close, with a 0.6 s delay for a
	/// top big win.
	/// </summary>
	void OnClickClose(){
		if (!m_IfEnd) {
			closeObj.SetActive(false);
			m_IfEnd=true;
			ChangeAnim.enabled=false;
			m_IsAnimPlay=false;
			WinNum.text="$"+m_WinAllNum.ToString("n0");
			int MisIdNow = 0;
			if(m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null){
				MisIdNow = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
			}
			// Analytics line built from the user id, mission id (0 with no mission), win amount
			// and current points.
			m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog ("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0 + 
			                                                      "|G:" + MisIdNow + "|E:" + 13 + "|I:" + 0 + "|C:" + m_WinAllNum + 
			                                                      "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
			for(int i=0;i< jiezhouArr.Length;i++)
			{
				jiezhouArr[i].playAction();
			}
			// Also cancels a pending LateShowBigWin or NumEnabled, so NumEnabled is called
			// directly next.
			CancelInvoke();
			NumEnabled();
			m_DelayTime2=0f;
			Collect.SetActive(true);

		} else {
			if(m_EffSource != null){
				m_EffSource.Stop();
			}
			// Clears the top-big-win flag and hides Main. Update closes 0.6 s later through
			// m_IfDelayTop.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopBigWin){
				m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopBigWin=false;
				Main.SetActive(false);
				m_IfDelayTop=true;
				m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank,"5",null);
			}else{
				OnClickClose2();
				if(m_EffSource != null){
					m_EffSource.Stop();
				}
			}
		}
	}
	void OnClickClose2(){
		if(m_EffSource != null){
			m_EffSource.Stop();
		}
		// Returns the shared line manager to its normal state, so lines are not shown again after
		// the alert.
		GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().m_DelayCount = 0;
		GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().m_IsStartShowReward = false;
		GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().m_NeedShowAllLine = false;
		GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().m_WinLineDontShowAgain = true;
		UnregisterObjEvent(this);
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
	}
	/// <summary>
	/// Setting m_IfEnd sends the next OnClickClose straight to its closing branch.
	/// </summary>
	void AnimEnd(){
		m_IfEnd=true;
	}
	/// <summary>
	/// Points ChangeAnim's end x at the win amount, so the tween's position serves as the counting
	/// number. It also starts the quit timer.
	/// </summary>
	void StartLater () {
		safeUseDB ();
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert,this);
		m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow = true;
		ChangeAnim.to.x=m_WinAllNum;
		ChangeAnim.enabled=true;
		m_IfWait= true;
		m_ControlMgr.m_EventMgr.SendEvent (EM_GAMEEVENT.SpinSound,"0.1");
	}
	
	// Update is called once per frame
	void Update () {
		if (!canShowBigWin) {
			return;
		}
		// With no-line slots, or no line at lineGo, the line cycle is switched off.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType (EM_SlotsGameStyle.NoLine) || m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex (lineGo) == -1) {
			m_IfShowLine=false;
		}
		if(!m_IfDelay2){
			m_DelayGo2+=Time.deltaTime;
			if(m_DelayGo2>m_DelayTime2){
				m_IfDelay2=true;
			}
		}
		
		if(m_IfShowLine){
			m_ShowLineGo+=Time.deltaTime;
			// Every m_ShowLineTime seconds, shows one winning line. Line id 0 takes its icon
			// positions from the slot data; other ids take them from the rule config.
			if(m_ShowLineGo>m_ShowLineTime){
				m_ShowLineGo=0f;
				m_lineId=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdByIndex(lineGo);
				m_iconNum=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetWinIconNumByLine(lineGo);
				m_lineIdBonus = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineBonusByIndex(lineGo);
				if(m_lineId==0)
				{
					m_rewardStr=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetLineIdListByIndex(lineGo);

				}else{
					m_rewardStr=m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(m_lineId);
				}
				

				// The comma list needs at least IconSprite.Length entries, each an integer, or the
				// loop below throws.
				m_boxIndex=m_rewardStr.Split(',');
				for(int i=0;i<IconSprite.Length;i++)
				{
					IconSprite[i].enabled=false;
				}
				for(int i=0;i<IconSprite.Length;i++)
				{
					int indexicon=int.Parse(m_boxIndex[i]);
					IconSprite[i].spriteName=m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(indexicon);
					IconSprite[i].enabled=true;
				}
				// The line bonus string must parse as a float; it is shown with thousands
				// separators.
				LineBonus.text = float.Parse (m_lineIdBonus).ToString("n0");
				lineGo++;
				if(lineGo>=m_ControlMgr.m_DBMgr.m_slotsDB.V_WinRuleNum){
					lineGo=0;
				}

			}
		}
		// After m_delayTime seconds, m_NeedQuit stops the counting and pins the final amount.
		if (m_IfWait) {
			m_WaitGo+=Time.deltaTime;
			if(m_WaitGo>m_delayTime){
				m_IfWait=false;
				m_WaitGo=0f;
				m_NeedQuit=true;
			}


		}
		if(!m_IfDelay){
			m_DelayGo+=Time.deltaTime;
			if(m_DelayGo>m_DelayTime){
				closeObj.SetActive(true);
				m_DelayGo=0f;
				m_IfDelay=true;
				// Sound plays only with effects on and only once, since m_EffSource stays set
				// afterwards.
				if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_EffSource == null){
					Debuger.Log("播放bigWin声效");
					if(BigWinType ==0){
						m_EffSource=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff[0],false);
					}else if(BigWinType ==1){
						m_EffSource=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff[1],false);
					}else if(BigWinType ==2){
						m_EffSource=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff[2],false);
					}else if(BigWinType ==3){
						m_EffSource=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BigWinSoundEff[3],false);
					}
				}
				m_IfShowLine=true;
				// Starting the line timer at its limit shows the first line on the next frame
				// instead of after 1.5 s.
				m_ShowLineGo=m_ShowLineTime;

			}
		}
		
		if (m_IsAnimPlay) {
			WinNum.text="$"+ChangeAnim.transform.localPosition.x.ToString("n0");
			// Exact equality holds only once the tween lands on its end value; then Collect
			// replaces the close button.
			if(ChangeAnim.transform.localPosition.x==m_WinAllNum){
				closeObj.SetActive(false);
				Collect.SetActive(true);
			}
		}
		if (m_NeedQuit) {
			m_IsAnimPlay = false;
			ShowWinText ();
		}
		// Countdown armed by a top-big-win close; it finishes through OnClickClose2.
		if (m_IfDelayTop) {
			m_DelayGoTop+=Time.deltaTime;
			if(m_DelayGoTop>m_DelayTimeTop){
				m_IfDelayTop=false;
				OnClickClose2();
			}
		}
	}
	public void HandleEventMsg (EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId==EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}
	void ShowWinText(){
		WinNum.text = "$"+m_WinAllNum.ToString("n0");
	}

	/// <summary>
	/// Replaces each tier's default clip with the current scene's pack clip when that clip exists.
	/// Otherwise the inspector clip stays.
	/// </summary>
	void InfoSound(){
		string m_SceneName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "SuperWinSound") != null){
		   BigWinSoundEff[0] = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "SuperWinSound");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "MegaWinSound") != null){
			BigWinSoundEff[1] = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "MegaWinSound");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "SuperMegaWinSound") != null){
			BigWinSoundEff[2] = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "SuperMegaWinSound");
		}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "UltimateMegaWinSound") != null){
			BigWinSoundEff[3] = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_SceneName, "UltimateMegaWinSound");
		}

	}
}
