/*
 * Runs a two-stage jackpot bonus popup. In stage one the player taps one of three boxes; the
 * picked box shows the tier read from the slots DB and the other two show the remaining tiers.
 * After LabEnd has been called three times, StartSecond hides the boxes and shows that tier's
 * reward animation. Update then counts the won coins up from 0 to the bonus over NumSpeed seconds.
 * Collecting, by button or Esc, credits the bonus once; three seconds later Update hands back the
 * alert, releases the JackPot resources and sends OneJackPot.
 */
using UnityEngine;

public class OneJackPotBonus_pre : ViewBase, AlertHandler,EventHandler {

	//主标题提示
	public UILabel MainLab;
	public GameObject MainEff;

	//第一阶段
	public GameObject FristObj;

	//第二阶段
	public GameObject SecondObj;
	public GameObject YanHuaObj;

	public UISprite BGUp;

	//第一阶段可点函数
	public BoxCollider[] ClickBox;
	//第一阶段-点完后展示图片
	public TweenScale[] ClickScale;
	//-点完后变换图片
	public UISprite[] ClickSprite;
	//-倍数展示
	public UILabel[] ClickLab;
	//-特效
	public GameObject[] ClickEff;

	//用户自选哪一个
	private int m_OnClickType;

	//服务器发来的哪一个
	private int m_OnClickType2;

	//用户赢的金币量
	private long m_OnClickBonus;
	//用户赢得金币量的变化显示
	private long m_HalfWinBouns;
	//第一阶段一个出来后，第二阶段才现实
	private int m_AlphaEnd;

	//第二阶段战士用
	public GameObject WinCollectGo;
	public UILabel WinBouns_Lab;
	/// <summary>
	/// One reward animation per tier; StartSecond activates index m_OnClickType minus 1 for tiers 1
	/// to 3.
	/// </summary>
	public GameObject[] WinAni_RewardObj;


	/// <summary>
	/// True while the stage-two coin counter runs; StartSecond sets it, and Update clears it after
	/// NumSpeed seconds, or OnClickClose clears it earlier.
	/// </summary>
	private bool m_WaitTime_f;
	//总共跑得时间
	private double m_WaitGo;
	//收取确认按钮延迟时间
	private bool m_IfDelay;
	/// <summary>
	/// Seconds elapsed since OnClickClose started the closing delay, compared against m_DelayTime
	/// in Update.
	/// </summary>
	private float m_DelayGo;
	//延迟时间
	private float m_DelayTime=3;

	//金币变化速度
	private double ChangNumSpeed;
	//在计时多少秒之后，金币飞完，出现OK按钮
	private double NumSpeed=8;



	public AudioClip[] WinSoundEff;

	public AudioClip SoundEff;
	private AudioClip m_Audio;
	/// <summary>
	/// Source returned when the background selection clip starts; StopDiamondStartEff stops it.
	/// </summary>
	private AudioSource m_Source;

	/// <summary>
	/// Swaps the header and the three box sprites to textures from the current mission's resource
	/// pack, tagged JackPot so they are released on close, then reads tier and bonus and starts the
	/// background clip.
	/// </summary>
	void Start () {
		RegisterEventHandle (EM_GAMEEVENT.EscCloseAlert, this);

		string BGname = "OneJackPotSelect";
		string GameName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D ChangTex1 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(GameName, BGname);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp, BGname, ChangTex1, "AllPngWH","JackPot");
		BGUp.MakePixelPerfect();

		BGname = "OneJackPotBox1";
		Texture2D ChangTex2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(GameName, BGname);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ClickSprite[0], BGname, ChangTex2, "AllPngWH", "JackPot");
		ClickSprite[0].MakePixelPerfect();

		BGname = "OneJackPotBox2";
		Texture2D ChangTex3 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(GameName, BGname);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ClickSprite[1], BGname, ChangTex3, "AllPngWH", "JackPot");
		ClickSprite[1].MakePixelPerfect();

		BGname = "OneJackPotBox3";
		Texture2D ChangTex4 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(GameName, BGname);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ClickSprite[2], BGname, ChangTex4, "AllPngWH", "JackPot");
		ClickSprite[2].MakePixelPerfect();

		// The tier comes from the slots DB, not from a tap: 1 gives MINOR, 2 gives MAJOR, any
		// other value GRAND, and StartSecond picks the reward object from it too.
		m_OnClickType = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusType;
		m_OnClickBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotBonusValue;
		initSoundEff();
		PlayDiamondStartEff ();

		// Type 1 uses text 10293 and moves the main effect down to y -230; any other type uses
		// text 10274.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType==1){

			MainLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10293));
			MainEff.transform.localPosition=new Vector3(0,-230,8.5f);

		}else{
			MainLab.text=string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10274));
		}

	}
	
	// Update is called once per frame
	void Update () {

		if(m_WaitTime_f){
		
			// Summing frame time makes the count-up last NumSpeed seconds at any frame rate.
			m_WaitGo+=Time.deltaTime;
			
			// Step is frame time times coins per second; e.g. a bonus of 800,000 over 8 s gives
			// 100,000 per second, so a 0.0167 s frame adds 1,666 after the long cast truncates.
			double TempNum=Time.deltaTime*ChangNumSpeed;
			
			// A step between 0 and 1 would truncate to 0 and freeze the label for small bonuses,
			// so such a frame adds 1 coin.
			if(TempNum<1 && TempNum>0)  TempNum=1;
			
			m_HalfWinBouns+=(long)TempNum;
			
			// When time runs out the counter snaps to the exact bonus, since truncated steps do
			// not sum to it, and the collect button appears.
			if(m_WaitGo>NumSpeed){
				m_WaitTime_f=false;
				WinCollectGo.SetActive(true);
				m_HalfWinBouns=m_OnClickBonus;
			}
			
			WinBouns_Lab.text = m_HalfWinBouns.ToString("n0");
			
		}


		// Waits m_DelayTime (3 s) after OnClickClose; clearing m_IfDelay first makes this block
		// run once.
		if(m_IfDelay){
			m_DelayGo+=Time.deltaTime;
			if(m_DelayGo>m_DelayTime){
				m_IfDelay=false;
				
				// m_IfDelay has just been cleared, so without unregistering, a later Esc would
				// pass OnClickClose's guard and credit the bonus again.
				UnregisterObjEvent(this);
				m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo,string.Empty,string.Empty);
				// Releases resources loaded under the JackPot tag, which includes the swapped
				// header and box textures.
				m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("JackPot",false);
				
				
				StopDiamondStartEff();


				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OneJackPot,"1",null);
			}
		}

	}

	public void F_ShowAlert(string Parameter){
		safeUseDB();
	}
	public void F_ClosedAlert(){

	}

	/// <summary>
	/// Esc takes the same path as the collect button.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId==EM_GAMEEVENT.EscCloseAlert)
		{
			OnClickClose();
		}
	}


	/// <summary>
	/// 用户点击了第一个钻石
	/// 
	/// 2014-11-19 修改- 用户自选方式
	/// 
	/// </summary>
	void OnClick0(){
		// Remembers the picked box so LabEnd reveals the other two labels.
		m_OnClickType2=1;

		NotTouch();
		// Dims the two boxes not picked to half brightness.
		ClickSprite[1].color=new Color(0.5f,0.5f,0.5f,1);
		ClickSprite[2].color=new Color(0.5f,0.5f,0.5f,1);

		// Each branch gives the clicked box the tier of m_OnClickType and spreads the other two
		// tiers over the remaining boxes; OnClick1 and OnClick2 keep the same rule.
		if(m_OnClickType==1){
			ClickLab[0].text="MINOR";
			ClickLab[1].text="MAJOR";
			ClickLab[2].text="GRAND";
		}else if(m_OnClickType==2){
			ClickLab[1].text="MINOR";
			ClickLab[0].text="MAJOR";
			ClickLab[2].text="GRAND";
		}else{
			ClickLab[1].text="MINOR";
			ClickLab[2].text="MAJOR";
			ClickLab[0].text="GRAND";
		}
		// Only the picked label shows now; LabEnd reveals the rest.
		ClickLab[0].gameObject.SetActive(true);

	}
	/// <summary>
	/// 用户点击了第二个钻石
	/// </summary>
	void OnClick1(){
		m_OnClickType2=2;

		NotTouch();

		ClickSprite[0].color=new Color(0.5f,0.5f,0.5f,1);
		ClickSprite[2].color=new Color(0.5f,0.5f,0.5f,1);
		if(m_OnClickType==1){
			ClickLab[1].text="MINOR";
			ClickLab[0].text="MAJOR";
			ClickLab[2].text="GRAND";
		}else if(m_OnClickType==2){
			ClickLab[0].text="MINOR";
			ClickLab[1].text="MAJOR";
			ClickLab[2].text="GRAND";
		}else{
			ClickLab[0].text="MINOR";
			ClickLab[2].text="MAJOR";
			ClickLab[1].text="GRAND";
		}
		ClickLab[1].gameObject.SetActive(true);
		
	}
	/// <summary>
	/// 用户点击了第三个钻石
	/// </summary>
	void OnClick2(){
		m_OnClickType2=3;

		NotTouch();

		ClickSprite[0].color=new Color(0.5f,0.5f,0.5f,1);
		ClickSprite[1].color=new Color(0.5f,0.5f,0.5f,1);
		if(m_OnClickType==1){
			ClickLab[2].text="MINOR";
			ClickLab[0].text="MAJOR";
			ClickLab[1].text="GRAND";
		}else if(m_OnClickType==2){
			ClickLab[0].text="MINOR";
			ClickLab[2].text="MAJOR";
			ClickLab[1].text="GRAND";
		}else{
			ClickLab[0].text="MINOR";
			ClickLab[1].text="MAJOR";
			ClickLab[2].text="GRAND";
		}
		ClickLab[2].gameObject.SetActive(true);
		
	}


	/// <summary>
	/// 第一阶段 - 关闭上面3个按钮的可操作性
	/// </summary>
	void NotTouch(){

		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0){ //-
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff,false);
		}

		
		// Turning off all three colliders makes the pick one-shot; tweens and effects stop, and
		// the boxes return to unit scale.
		ClickBox[0].enabled=false;
		ClickBox[1].enabled=false;
		ClickBox[2].enabled=false;
		
		ClickScale[0].enabled=false;
		ClickScale[1].enabled=false;
		ClickScale[2].enabled=false;
		
		ClickEff[0].SetActive(false);
		ClickEff[1].SetActive(false);
		ClickEff[2].SetActive(false);
		
		ClickBox[0].transform.localScale=Vector3.one;
		ClickBox[1].transform.localScale=Vector3.one;
		ClickBox[2].transform.localScale=Vector3.one;
	}

	/// <summary>
	/// 第一阶段 - 图片展示完后 - 对应展示 赢得的数量和文字 - 然后激活第二阶段
	/// </summary>
	void LabEnd(){

		//-音效处理
		if(m_AlphaEnd==0){ 
			// Plays only on the first call, so three calls give one sound.
			if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0){ //-
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff,false);	
			}	
		}


		// Shows the two labels not picked; any value other than 1 or 2 reveals labels 0 and 1.
		if(m_OnClickType2==1){
			ClickLab[1].gameObject.SetActive(true);
			ClickLab[2].gameObject.SetActive(true);
		}else if (m_OnClickType2==2){
			ClickLab[0].gameObject.SetActive(true);
			ClickLab[2].gameObject.SetActive(true);
		}else{
			ClickLab[0].gameObject.SetActive(true);
			ClickLab[1].gameObject.SetActive(true);
		}
		// The third call starts stage two; calls one and two only reveal labels.
		m_AlphaEnd++;
		if(m_AlphaEnd>=3){
			StartSecond();
		}
	}

	/// <summary>
	/// 第二阶段 正式开始
	/// </summary>
	void StartSecond(){
	
		FristObj.SetActive(false);
		
		// Tiers 1 to 3 map to reward objects 0 to 2; other values show none.
		switch(m_OnClickType){
			
		case 1:
			WinAni_RewardObj[0].SetActive(true);
			break;
		case 2:
			WinAni_RewardObj[1].SetActive(true);
			break;
		case 3:
			WinAni_RewardObj[2].SetActive(true);
			break;
		}
		
		//-赢金币开始飞
		m_WaitTime_f=true;
		WinBouns_Lab.text="0";
		m_HalfWinBouns=0;

		// Coins per second for the count-up in Update; a bonus of 0 gives speed 0, so the label
		// stays at 0.
		ChangNumSpeed=m_OnClickBonus/NumSpeed;

		YanHuaObj.SetActive(true);
			
		SecondObj.SetActive(true);

		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0){ //-
			switch(m_OnClickType){
				
			case 1:
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0],false);
				break;
			case 2:
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0],false);
				break;
			case 3:
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WinSoundEff[0],false);
				break;
			}
		}
	}

	/// <summary>
	/// 第二阶段 - 做最后的金额收取
	/// </summary>
	void OnClickClose(){
		// Both the collect button and Esc land here, so the guard makes collecting one-shot.
		if(m_IfDelay) return;
		m_IfDelay=true;
		WinCollectGo.GetComponent<BoxCollider>().enabled=false;

		// The whole bonus is credited here, before the closing delay; a bonus of zero or less
		// sends nothing.
		if(m_OnClickBonus>0){
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_OnClickBonus.ToString(),"true");//扩大配置档位 - 这个一次回收比较好
		}

		// Collecting mid-count stops the counter and shows the final figure at once.
		if(m_WaitTime_f){
			m_WaitTime_f=false;
			WinBouns_Lab.text=m_OnClickBonus.ToString("n0");
		}

		m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying=false;

	}

	/// <summary>
	/// 背景钻石音效播放
	/// </summary>
	void initSoundEff() {
		string name =m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		
		// m_Audio stays null when the mission's pack has no JackPotSelect clip.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (name, "JackPotSelect") != null) {
			m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack (name, "JackPotSelect");
		} else {
			m_Audio = null;
		}
	}

	/// <summary>
	/// 播放音效
	/// </summary>
	void PlayDiamondStartEff() {
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0){
		// m_Source is only assigned when effects are on; StopDiamondStartEff makes the same check
		// before using it.
		m_Source=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio,false);
		}
	}

	/// <summary>
	/// 关闭音效
	/// </summary>
	void  StopDiamondStartEff()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0){
			if(m_Source.isPlaying)
				m_Source.Stop();
		}
	}


}
