/*
 * Drives a mining-themed slots view with three pool counters, breakable covers, a 0-to-20 cart
 * counter and a bonus wheel. Game events come in through HandleEventMsg: results recompute the
 * pool targets that Update counts toward, flagged spins break covers and advance the carts, and
 * StopCanSpin opens the wheel. A wheel round runs InfoTurntable, then OnClickTurntableSpin, then
 * Update's spin, then StopSpinNow and SetText, once for each entry in MinersTurntablePos. The
 * round ends with TurntableBouns, OnClickTurntableCollect, ResetLate and ResetAll. Wheel entries
 * are "type-value" strings: type 0 is a pool, 1 a multiplier, 2 coins and 3 free spins.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Implements EventHandler so RegisterEventHandle can route the events chosen in InitScr to
/// HandleEventMsg.
/// </summary>
public class MinersGoldTurntable_pre : ViewBase,EventHandler
{
	//显示奖池底图的UISprite
	public UISprite	JackPotBg;
	
	//显示奖池动画的UIAtlas
	public UIAtlas MinersAtlas;
	/// <summary>
	/// Like MinersAtlas, each of these atlases has its main texture replaced at the end of InitScr
	/// by the texture of the same role from the current mission's resource pack.
	/// </summary>
	public UIAtlas MinersBoomAtlas;
	public UIAtlas MinersBigBoomAtlas;
	public UIAtlas MinersBoomWildAtlas;
	public UIAtlas MinersGaiAtlas;

	
	//显示奖池金钱的UIlabel
	public UILabel 	MiniValue;
	public UILabel 	MajorValue;
	public UILabel 	GrandValue;

	//显示金矿时的prefb
	public GameObject GaiObj;
	
	/// <summary>
	/// The sprite name also carries state: SetText sets "jack", "coins" or "free", and "jack" keeps
	/// the total from being shown automatically after the last stop.
	/// </summary>
	public UISprite BonusTitle;
	/// <summary>
	/// Value1 shows the mine or stage number and Value2 the broken count out of 20.
	/// </summary>
	public UILabel MiniTurntableValue1;
	public UILabel MiniTurntableValue2;
	public GameObject FingerEff;
	public GameObject FingerEff1;
	public GameObject FingerEff2;
	public GameObject MinersCarEff;
	public GameObject MiniTurntableEff;
	public UILabel BonusWin;
	public UILabel BonusWinAll;
	/// <summary>
	/// Holds the running multiplier as text; "1" means no multiplier yet, SetText adds to it and
	/// TurntableBouns parses it.
	/// </summary>
	public UILabel BonusMult;
	public UISprite BonusCollect;
	public GameObject TurntableAll;
	public GameObject SpinObj;
	public GameObject TurntableObj;
	public GameObject TurntableLableObj;
	/// <summary>
	/// TurntableLablePre is indexed by entry type 0 to 3; TurntableLable has one slot per entry of
	/// MinersTurntableArr, by the same index.
	/// </summary>
	public GameObject[] TurntableLablePre;
	/// <summary>
	/// Indexed 0 to 2; InfoTurntable shows fewer of them as MinersTurntableNum rises.
	/// </summary>
	public GameObject[] TurntableBg;
	public GameObject[] TurntableLable;
	/// <summary>
	/// InfoMinersCar shows the first MinersBrokenNum carts, so this needs at least as many elements
	/// as that count can reach.
	/// </summary>
	public GameObject[] MinersCar;
	/// <summary>
	/// Each cover's index, as a string, is what MinersBrokenPos lists.
	/// </summary>
	public GameObject[] Gai;
	
	//存储奖池信息的SlotsAndRewardMgr
	private SlotsAndRewardMgr slotsAndRewardMgr;
	
	//存储奖池信息的MyMission
	private MissionDB.MissionInfo 	m_myMission ;
	
	//存储奖池的动画速度
	private float 				MinorBonusGo;
	/// <summary>
	/// These hold the values shown on screen, which climb toward the targets below in Update.
	/// </summary>
	private float 				MajorBonusGo;
	private float 				GrandBonusGo;
	
	//存储奖池信息的奖池金额
	private long 				MinorBonus;
	/// <summary>
	/// Target values, computed as fixed part plus base times play cost.
	/// </summary>
	private long 				MajorBonus;
	private long 				GrandBonus;
	
	//奖池动画的速度
	private float		 		MinorSpeed;
	/// <summary>
	/// Units per second, chosen so the remaining gap closes in `speed` seconds.
	/// </summary>
	private float 				MajorSpeed;
	private float 				GrandSpeed;
	/// <summary>
	/// Stop angle in degrees for each wheel slot, indexed by StopIndex; compared with Unity's
	/// normalized angle, so it should lie in 0 to 360.
	/// </summary>
	public float[] SetAngles;
	private int StopIndex;
	/// <summary>
	/// Seconds a counter climb takes: a target of 9000 with 6000 shown gives 1000 per second, so
	/// the climb finishes in 3 seconds.
	/// </summary>
	private float speed=3;
	/// <summary>
	/// Wheel speed in degrees per second; it starts at -380 and eases toward -80 before the wheel
	/// may stop.
	/// </summary>
	private float m_PlaySpeed;
	private float m_NowRondY;
	private bool Spining;
	/// <summary>
	/// Labels that InfoTurntable creates; ResetAll destroys them.
	/// </summary>
	private List<GameObject> LablePreList = new List<GameObject>();
	private GameObject LablePre;
	/// <summary>
	/// Set when BrokenBegin starts at least one cover animation; it picks between a delayed
	/// BrokenEnd and an immediate one.
	/// </summary>
	private bool HasBroken;

	#region LocalSoundEff
	//金矿转盘滚动音效
	public AudioClip m_Wheel;
	/// <summary>
	/// Loaded by initSoundEff from the mission pack; a clip stays null when the pack lacks it.
	/// </summary>
	private AudioClip m_AudioMinersCar;
	private AudioClip m_AudioGai;
	private AudioClip m_AudioMiniTurntable;
	private AudioClip m_AudioFinger;	
	private AudioClip m_AudioFingerGold;
	private AudioClip m_AudioFingerFree;
	private AudioClip m_AudioFingerMult;
	private AudioClip m_AudioTurntable;
	private AudioClip m_AudioBonus;
	//目前播放的音效
	private AudioSource m_Source;
	#endregion
	
	/// <summary>
	/// Ins the scr.
	/// 初始化功能
	/// </summary>
	/// <param name="father">Father.</param>
	public void InitScr(
		GameObject father)
	{
		//初始化数据中心
		//init db
		safeUseDB();
		//取出本关卡信息
		//get Mission
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		
		// Clips are loaded before any handler can play them.
		initSoundEff();

		// Each event registered here is handled in HandleEventMsg.
		RegisterEventHandle((EM_GAMEEVENT.slotsResultOk),this);
		RegisterEventHandle((EM_GAMEEVENT.StartPlayIconAnim),this);
		RegisterEventHandle((EM_GAMEEVENT.slotsInfoChange),this);
		RegisterEventHandle((EM_GAMEEVENT.StopCanSpin),this);
		RegisterEventHandle((EM_GAMEEVENT.StartSpin),this);
		RegisterEventHandle((EM_GAMEEVENT.MinersGoldBrokening),this);
		// Plays the break animation of any covers already listed in MinersBrokenPos, without
		// sound; it reads m_myMission, so that field must be set first.
		BrokenBeginFrist();
		//设置奖池num
		//set jackpot num
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0)
		{
			GaiObj.SetActive(false);
		}
		else
		{
			GaiObj.SetActive(true);
		}
		// Example: OnceMinor 500, OnceMinorBase 10 and PlayCost 100 give a target of 1500.
		MinorBonus		= m_myMission.OnceMinor	+ m_myMission.OnceMinorBase  * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		MajorBonus		= m_myMission.OnceMajor	+ m_myMission.OnceMajorBase  * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		GrandBonus		= m_myMission.OnceGrand	+ m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

			
		//手工动画，成功快速转移，其余缓慢转移
		//motion animation,fast change if success,else change slowly
		MinorSpeed 		= (MinorBonus		- MinorBonusGo	) / speed;
		// Each speed covers its remaining gap in `speed` seconds.
		MajorSpeed 		= (MajorBonus		- MajorBonusGo	) / speed;
		GrandSpeed 		= (GrandBonus		- GrandBonusGo	) / speed;
		// A target at or below the shown value is not counted down: the speed is zeroed and the
		// display jumps to it, so counters only climb.
		if(MinorSpeed<=0)
		{
			MinorSpeed=0;
			MinorBonusGo=MinorBonus;
		}
		if(MajorSpeed<=0)
		{
			MajorSpeed=0;
			MajorBonusGo=MajorBonus;
		}
		if(GrandSpeed<=0)
		{
			GrandSpeed=0;
			GrandBonusGo=GrandBonus;
		}
		
		
		// Each texture is looked up by name in the current mission's resource pack.
		MinersAtlas.spriteMaterial.mainTexture=InitWildAnimRes("MinersGoldPic");
		
		MinersBigBoomAtlas.spriteMaterial.mainTexture=InitWildAnimRes("BigBoomPic");
		MinersBoomAtlas.spriteMaterial.mainTexture=InitWildAnimRes("BoomPic");
		MinersBoomWildAtlas.spriteMaterial.mainTexture=InitWildAnimRes("BoomWildPic");
		MinersGaiAtlas.spriteMaterial.mainTexture=InitWildAnimRes("GaiPic");
	}
	/// <summary>
	/// Fetches the texture resName from the pack named after the current mission.
	/// </summary>
	private Texture2D InitWildAnimRes(string resName)
	{
		string slotsGameName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		Texture2D AnimationRes=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(slotsGameName,resName);
		return AnimationRes;
	}
	/// <summary>
	/// Handles the event message.
	/// 监听函数
	/// </summary>
	/// <param name="EventId">Event identifier.</param>
	/// <param name="Parameter1">Parameter1.</param>
	/// <param name="Parameter2">Parameter2.</param>
	public void HandleEventMsg(
			EM_GAMEEVENT EventId, 
			string Parameter1,
			string Parameter2)
	{
		//slots 结果返回成功
		//when slots result is ok
		if (EventId == EM_GAMEEVENT.slotsResultOk || 0 == EventId) {
						//取出本关卡信息
						//get this misson info

			MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			// Same target and speed rules as InitScr, rerun after each result; this branch is also
			// entered when EventId is the enum's zero value.
			MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;

			//手工动画，成功快速转移，其余缓慢转移
						//motion animation,fast change if success,else change slowly
			MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
			MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
			GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
			if (MinorSpeed <= 0) {
				MinorSpeed = 0;
				MinorBonusGo = MinorBonus;
			}
			if (MajorSpeed <= 0) {
				MajorSpeed = 0;
				MajorBonusGo = MajorBonus;
			}
			if (GrandSpeed <= 0) {
				GrandSpeed = 0;
				GrandBonusGo = GrandBonus;
			}
		}
		//开始旋转了
		//roller begin to move
		if(EventId==EM_GAMEEVENT.StartPlayIconAnim && m_ControlMgr.m_DBMgr.m_slotsDB.MinersGoldBrokening)
		{
			// The flag is cleared before BrokenBegin, so one flagged result breaks covers once.
			m_ControlMgr.m_DBMgr.m_slotsDB.MinersGoldBrokening=false;
			BrokenBegin();
		}
		// The wheel opens only when there are at least two entries; the delay is 1 s when a total
		// win string is set, else 0.5 s.
		if(EventId==EM_GAMEEVENT.StopCanSpin&&m_myMission.MinersTurntableArr!=null&&m_myMission.MinersTurntableArr.Length>1)
		{
			if(m_myMission.MinersTurntableAllWin!="0")
				Invoke("InfoTurntable",1f);
			else
				Invoke("InfoTurntable",.5f);
		
		}
		if(EventId==EM_GAMEEVENT.StartSpin)
		{
			// Same free-spin rule for the cover object as InitScr.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0)
			{
				GaiObj.SetActive(false);
			}
			else
			{
				GaiObj.SetActive(true);
			}
		}
	}
	/// <summary>
	/// Update this instance.
	/// 用于每帧刷新的函数
	/// </summary>
	void Update()
	{
		// The counter snaps to the target once the gap drops below a thousandth of the speed. That
		// covers speed 0 and overshoot: at 1000 per second, a gap under 1 snaps.
		if (MinorBonus - MinorBonusGo < MinorSpeed / 1000) {
						MinorBonusGo = MinorBonus;
				} else {
						MinorBonusGo += MinorSpeed * Time.deltaTime;
				}
		if (MajorBonus - MajorBonusGo < MajorSpeed / 1000) {
						MajorBonusGo = MajorBonus;
				} else {
						MajorBonusGo += MajorSpeed * Time.deltaTime;
				}
		if (GrandBonus - GrandBonusGo < GrandSpeed / 1000) {
						GrandBonusGo = GrandBonus;
				} else {
						GrandBonusGo += GrandSpeed * Time.deltaTime;
				}
		// "n0" gives current-culture thousand separators and no decimals.
		MiniValue.text=MinorBonusGo.ToString("n0");
		MajorValue.text=MajorBonusGo.ToString("n0");
		GrandValue.text=GrandBonusGo.ToString("n0");
		
		if(Spining)
		{	
			// The angle accumulates; Unity reads localEulerAngles back in the 0-to-360 range,
			// which is what the stop window is tested against.
			m_NowRondY+=m_PlaySpeed*Time.deltaTime;
			TurntableObj.transform.localEulerAngles=new Vector3(0f,0f,m_NowRondY);
			// The stop window is the target angle plus or minus 1 degree.
			if(TurntableObj.transform.localEulerAngles.z<(SetAngles[StopIndex]+1.0f)&&TurntableObj.transform.localEulerAngles.z>(SetAngles[StopIndex]-1.0f))
			{
				// The wheel stops only once the speed has eased above -81; passes through the
				// window while still fast are ignored.
				if(m_PlaySpeed>-81)
				{
					Spining=false;
					// Snaps exactly onto the target angle so the pointer sits centred.
					TurntableObj.transform.localEulerAngles=new Vector3(0f,0f,SetAngles[StopIndex]);
					StopDiamondStartEff();
					m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFinger,false);
					Invoke("StopSpinNow",1f);
				}
			}
			else
			{
				// Eases by 100 degrees per second: from -380 it reaches -80 after 3 seconds and
				// then stays there until the window is hit.
				if(m_PlaySpeed<=-80)
				{
					m_PlaySpeed+=Time.deltaTime*100;
				}
			}
		}
	}
	/// <summary>
	/// The landed entry's type is the first "-" field of MinersTurntableArr at
	/// MinersTurntablePos[0], which still holds the current stop here. A multiplier lights
	/// FingerEff2, coins and free spins light FingerEff1, and a pool adds nothing.
	/// </summary>
	private void StopSpinNow()
	{
		FingerEff.SetActive(true);
		if(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[0]=="1")
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFingerMult,false);
			FingerEff2.SetActive(true);
		}
		else if(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[0]=="2")
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFingerGold,false);
			FingerEff1.SetActive(true);
		}
		else if(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[0]=="3")
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioFingerFree,false);
			FingerEff1.SetActive(true);
		}
		else if(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[0]=="0")
		{

		}
		Invoke("SetText",1.5f);
	}
	/// <summary>
	/// Applies the current stop's result, then removes that stop from MinersTurntablePos.
	/// </summary>
	private void SetText()
	{
		FingerEff2.SetActive(false);
		if(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[0]=="1")
		{
			// The first multiplier replaces "1" and later ones are added: stops of 2 then 3 give
			// "2" then "5".
			if(BonusMult.text!="1")
				BonusMult.text=(float.Parse(BonusMult.text)+float.Parse(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[1])).ToString();
			else
				BonusMult.text=m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[1];
		}
		else if(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[0]=="0")
		{
			// MinersTurntableNum "0", "1" or "2" picks the minor, major or grand pool; the
			// displayed value is shown and the reward is recomputed from mission data. The string
			// "TurntableBouns" matches the method below.
			switch(m_myMission.MinersTurntableNum)
			{
				case "0":
					BonusWin.text=MiniValue.text;
					m_myMission.OnceRewardNum= m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Minor", base.gameObject, "TurntableBouns", true);
					break;
				case "1":
					BonusWin.text=MajorValue.text;
					m_myMission.OnceRewardNum= m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Major", base.gameObject, "TurntableBouns", true);
					break;
				case "2":
					BonusWin.text=GrandValue.text;
					m_myMission.OnceRewardNum= m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
					m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Grand", base.gameObject, "TurntableBouns", true);
					break;
			}
			BonusTitle.spriteName="jack";
		}
		else if(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[0]=="2")
		{
			// Coin entries show the parsed value with separators.
			BonusWin.text=long.Parse(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[1]).ToString("n0");
			BonusTitle.spriteName="coins";
		}
		else
		{
			// Any other type, including 3, is shown as free spins.
			BonusWin.text=long.Parse(m_myMission.MinersTurntableArr[int.Parse(m_myMission.MinersTurntablePos[0])].Split(new char[1]{'-'})[1]).ToString("n0");
			BonusTitle.spriteName="free";
		}
		// If stops remain, the spin button comes back for the next spin.
		m_myMission.MinersTurntablePos.RemoveAt(0);
		if(m_myMission.MinersTurntablePos.Count>0)
		{
			SpinObj.SetActive(true);
		}
		else
		{
			// After the last stop the total is shown automatically unless the last result was a
			// pool.
			if(BonusTitle.spriteName!="jack")
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBonus,false);
				FingerEff1.SetActive(true);
				TurntableBouns();
			}
		}
	}
	/// <summary>
	/// If MinersTurntableAllWin is not "0", that total is shown. Otherwise BonusWin, parsed with
	/// separators, is multiplied by BonusMult and truncated to int: "1,500" times "2" gives 3000.
	/// </summary>
	private void TurntableBouns()
	{
		if(m_myMission.MinersTurntableAllWin!="0")
		{
			BonusWinAll.text=long.Parse(m_myMission.MinersTurntableAllWin).ToString("n0");
			BonusCollect.spriteName="Collect2";
		}
		else
		{
			long winValue;
			long.TryParse(BonusWin.text,NumberStyles.Number,CultureInfo.CurrentCulture,out winValue);
			BonusWinAll.text=((int)(winValue*(float.Parse(BonusMult.text)))).ToString();
			BonusCollect.spriteName="StartNow1";
		}
		BonusCollect.gameObject.SetActive(true);
	}
	/// <summary>
	/// With a set total, the coins are sent with OnlyAddCoinAdmin and the reset waits 3 s;
	/// otherwise it waits 0.6 s.
	/// </summary>
	private void OnClickTurntableCollect()
	{
		BonusCollect.gameObject.SetActive(false);
		if(m_myMission.MinersTurntableAllWin!="0")
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,m_myMission.MinersTurntableAllWin,"true");
			Invoke("ResetLate",3f);
		}
		else
		{
			Invoke("ResetLate",.6f);
		}

	}
	private void ResetLate()
	{
		// The wheel's spin set the counter that holds back CanSpin; the wheel ends here.
		m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum=0;
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin,null,null);
		// Restores the defaults SetText relies on: multiplier "1" and title "coins".
		BonusWin.text=string.Empty;
		BonusWinAll.text=string.Empty;
		BonusMult.text="1";
		BonusTitle.spriteName="coins";
		MinersCarEff.SetActive(false);
		MiniTurntableEff.SetActive(false);
		FingerEff.SetActive(false);
		FingerEff1.SetActive(false);
		BonusCollect.gameObject.SetActive(false);
		TurntableAll.SetActive(false);
		ResetAll();

		
	}
	/// <summary>
	/// The stop slot is the first pending position; Update takes over the spin from -380 degrees
	/// per second.
	/// </summary>
	private void OnClickTurntableSpin()
	{
		StopIndex=int.Parse(m_myMission.MinersTurntablePos[0]);
		m_PlaySpeed=-380f;
		Spining=true;
		SpinObj.SetActive(false);
		FingerEff.SetActive(false);
		PlayDiamondStartEff();
	}
	/// <summary>
	/// Resets the wheel angle, then shows all three backgrounds for stage "0", drops the first for
	/// "1" and keeps only the third for "2", enlarging the label ring slightly each time.
	/// </summary>
	private void InfoTurntable()
	{
		TurntableObj.transform.localEulerAngles=Vector3.zero;
		switch(m_myMission.MinersTurntableNum)
		{
			case "0":
				TurntableBg[0].SetActive(true);
				TurntableBg[1].SetActive(true);
				TurntableBg[2].SetActive(true);
				TurntableLableObj.transform.localScale=new Vector3(1f,1f,1f);
				break;
			case "1":
				TurntableBg[0].SetActive(false);
				TurntableBg[1].SetActive(true);
				TurntableBg[2].SetActive(true);
				TurntableLableObj.transform.localScale=new Vector3(1.02f,1.02f,1f);
				break;
			case "2":
				TurntableBg[0].SetActive(false);
				TurntableBg[1].SetActive(false);
				TurntableBg[2].SetActive(true);
				TurntableLableObj.transform.localScale=new Vector3(1.05f,1.05f,1f);
				break;
		}
		// One label per entry, built from the prefab of its type, parented to its slot and given a
		// zero local pose so it takes the slot's position and rotation.
		for(int i=0;i<m_myMission.MinersTurntableArr.Length;i++)
		{
			switch(m_myMission.MinersTurntableArr[i].Split(new char[1]{'-'})[0])
			{
				case "0":	
					LablePre=Instantiate(TurntableLablePre[0]) as GameObject;
					LablePre.transform.localEulerAngles=Vector3.zero;
					// Pool labels use the sprite "Jackpot" followed by MinersTurntableNum.
					LablePre.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName="Jackpot"+m_myMission.MinersTurntableNum;
					break;
				case "1":
					LablePre=Instantiate(TurntableLablePre[1]) as GameObject;
					LablePre.transform.FindChild("Label").GetComponent<UILabel>().text=m_myMission.MinersTurntableArr[i].Split(new char[1]{'-'})[1]+"x";
					break;
				case "2":
					LablePre=Instantiate(TurntableLablePre[2]) as GameObject;
					// Coin labels are shortened by ChangeKM.
					LablePre.transform.FindChild("Label").GetComponent<UILabel>().text="$ "+ChangeKM(long.Parse(m_myMission.MinersTurntableArr[i].Split(new char[1]{'-'})[1]));
					break;
				case "3":
					LablePre=Instantiate(TurntableLablePre[3]) as GameObject;
					LablePre.transform.FindChild("Label").GetComponent<UILabel>().text=m_myMission.MinersTurntableArr[i].Split(new char[1]{'-'})[1]+" FREESPIN";
					break;
			}	
			LablePre.transform.parent=TurntableLable[i].transform;
			LablePre.transform.localPosition=Vector3.zero;
			LablePre.transform.localScale=Vector3.one;
			LablePre.transform.localEulerAngles=Vector3.zero;
			LablePreList.Add(LablePre);
		}
		SpinObj.SetActive(true);
		TurntableAll.SetActive(true);
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioTurntable,false);
	}
	/// <summary>
	/// One million or more gives whole millions by integer division: 2,500,000 gives "2M". Smaller
	/// values use separators: 999,999 gives "999,999".
	/// </summary>
	public string ChangeKM(long money)
	{
		string monyeUnit=string.Empty;
		if((money/1000000)>=1)
		{
			monyeUnit="M";
		}
		else
		{
			monyeUnit=string.Empty;
		}
		if(monyeUnit=="M")
		{
			money=money/1000000;
			return money+monyeUnit;
		}
		else
		{
			return money.ToString("n0");
		}
	}
	/// <summary>
	/// MinersBrokenNum is a count as a string. "0" hides every cart; any other value shows that
	/// many carts from the first. "20" also starts the cart effect and, 1 s later, the mini-wheel
	/// effect. The position list is cleared afterwards.
	/// </summary>
	public void InfoMinersCar()
	{
		if(m_myMission.MinersBrokenNum=="0")
		{
			for(int i=0;i<MinersCar.Length;i++)
			{
				MinersCar[i].SetActive(false);
				
			}
		}
		else
		{
			for(int i=0;i<int.Parse(m_myMission.MinersBrokenNum);i++)
			{
				MinersCar[i].SetActive(true);
			}
		}
		if(m_myMission.MinersBrokenNum=="20")
		{
			MinersCarEff.SetActive(true);
			Invoke("SetMiniTurntableEff",1f);
		}
		MiniTurntableValue1.text="MINE "+(int.Parse(m_myMission.MinersTurntableNum)+1);
		MiniTurntableValue2.text=m_myMission.MinersBrokenNum+"/20";
		m_myMission.MinersBrokenPos=null;
	}
	/// <summary>
	/// Plays the mini-wheel sound and shows its effect.
	/// </summary>
	private void SetMiniTurntableEff()
	{
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniTurntable,false);
		MiniTurntableEff.SetActive(true);

	}
	/// <summary>
	/// Works on a copy of the position list. Active covers at listed indexes start animating; if
	/// any did, the sound plays and BrokenEnd follows after 2 s, otherwise it runs at once.
	/// ResetGai follows after 2 s either way.
	/// </summary>
	public void BrokenBegin()
	{
		List<string> BrokenPos=new List<string>(m_myMission.MinersBrokenPos);
		for(int i=0;i<Gai.Length;i++)
		{
			if(BrokenPos.Contains(i.ToString())&&Gai[i].activeSelf)
			{
				Gai[i].GetComponent<UISpriteAnimation>().enabled=true;
				HasBroken=true;
			}
		}
		if(HasBroken)
		{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioGai,false);
				Invoke("BrokenEnd",2f);
		}
		else
		{
				BrokenEnd();
		}
		Invoke("ResetGai",2f);
	}
	/// <summary>
	/// Clears the break flag and plays the cart sound.
	/// </summary>
	private void BrokenEnd()
	{
		HasBroken=false;
		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMinersCar,false);

	}
	/// <summary>
	/// Same cover selection as BrokenBegin, used at start-up without sound or the HasBroken flag.
	/// </summary>
	public void BrokenBeginFrist()
	{
		List<string> BrokenPos=new List<string>(m_myMission.MinersBrokenPos);
		for(int i=0;i<Gai.Length;i++)
		{
			if(BrokenPos.Contains(i.ToString())&&Gai[i].activeSelf)
			{
				Gai[i].GetComponent<UISpriteAnimation>().enabled=true;
			}
		}
		Invoke("ResetGaiFrist",2f);
	}
	/// <summary>
	/// Covers whose animation was started are stopped, rewound and hidden, so broken covers stay
	/// gone; the cart counter then updates.
	/// </summary>
	private void ResetGaiFrist()
	{
		for(int i=0;i<Gai.Length;i++)
		{
					if(Gai[i].GetComponent<UISpriteAnimation>().enabled==true)
					{
						Gai[i].GetComponent<UISpriteAnimation>().enabled=false;
						Gai[i].GetComponent<UISpriteAnimation>().Reset();
						Gai[i].SetActive(false);
					}

		}
		InfoMinersCar();
	}
	/// <summary>
	/// Same clean-up as ResetGaiFrist, following BrokenBegin.
	/// </summary>
	private void ResetGai()
	{
		for(int i=0;i<Gai.Length;i++)
		{
				if(Gai[i].GetComponent<UISpriteAnimation>().enabled==true)
				{
					Gai[i].GetComponent<UISpriteAnimation>().enabled=false;
					Gai[i].GetComponent<UISpriteAnimation>().Reset();
					Gai[i].SetActive(false);
				}

		}
		InfoMinersCar();

	}
	/// <summary>
	/// Shows every cover again at frame "01", hides every cart and destroys the wheel labels. Stage
	/// 0 shows "STAGE 2", 1 shows "STAGE 3" and 2 shows "STAGE 0".
	/// </summary>
	private void ResetAll()
	{
		for(int i=0;i<Gai.Length;i++)
		{
			Gai[i].GetComponent<UISprite>().spriteName="01";
			Gai[i].SetActive(true);
		}
		for(int i=0;i<MinersCar.Length;i++)
		{
			MinersCar[i].SetActive(false);
		}
		if(int.Parse(m_myMission.MinersTurntableNum)==2)
		{
			MiniTurntableValue1.text="STAGE 0";
		}
		else
		{
			MiniTurntableValue1.text="STAGE "+(int.Parse(m_myMission.MinersTurntableNum)+2);
		}
		MiniTurntableValue2.text="0/20";
		foreach(var obj in LablePreList)
		{
			Destroy(obj);
		}

	}

	/// <summary>
	/// 响应ondestory事件
	/// respond ondestory event
	/// </summary>
	void OnDestroy()
	{
		// Unregisters this handler so events no longer reach a destroyed view.
		UnregisterObjEvent(this);
	}
	
	#region LocalSoundEff
	/// <summary>
	/// Inits the sound effect.
	/// </summary>
	private void initSoundEff(){
		// Each clip is fetched once to test for null and again to store it; a missing clip leaves
		// the field null.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMinersCar") != null) {
			m_AudioMinersCar = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioMinersCar");
		} else {
			m_AudioMinersCar = null;
		}
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioGai") != null) {
			m_AudioGai = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioGai");
		} else {
			m_AudioGai = null;
		}
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniTurntable") != null) {
			m_AudioMiniTurntable = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioMiniTurntable");
		} else {
			m_AudioMiniTurntable = null;
		}
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFinger") != null) {
						m_AudioFinger = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioFinger");
				} else {
						m_AudioFinger = null;
				}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioTurntable")!=null){
						m_AudioTurntable=m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioTurntable");
						}else{
						m_AudioTurntable=null;
				}if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBonus")!=null){
						m_AudioBonus=m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioBonus");
						}else{
						m_AudioBonus=null;
				}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerMult")!=null){
						m_AudioFingerMult=m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioFingerMult");
						}else{
						m_AudioFingerMult=null;
				}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerFree")!=null){
						m_AudioFingerFree=m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioFingerFree");
						}else{
						m_AudioFingerFree=null;
				}
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioFingerGold")!=null){
				m_AudioFingerGold=m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack	(m_myMission.name, "AudioFingerGold");
				}else{
				m_AudioFingerGold=null;
		}
	}
	/// <summary>
	/// The wheel sound plays only when the effects setting is nonzero; its source is kept so
	/// StopDiamondStartEff can stop it.
	/// </summary>
	void PlayDiamondStartEff(){
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)m_Source=m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Wheel,false);
	}
	void StopDiamondStartEff(){
		// Stops the wheel sound under the same setting check, only while it is still playing.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)if(m_Source.isPlaying)m_Source.Stop();
	}
	#endregion
}
