/*
 * Drives a jackpot bar that rolls three bonus numbers (minor, major, grand) toward targets built
 * from the current mission and play cost, fills a slider with collected points, and spawns point
 * objects at reel positions. Start and the slotsResultOk/slotsInfoChange events recompute the
 * targets, and Update moves the shown numbers toward them each frame. The OneJackPot event spawns
 * either icon animations or points, and EndIcon16_Anim continues from icons to points.
 * EndWalletPoint then starts a chain of Update timers: finish sound, a short delay, the slider
 * refill, and possibly DiamondPointEnd. InitOneJackPot loads the bar art and sounds and sets the
 * slider without animation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OneJackPotBar_pre : ViewBase,EventHandler {
	public GameObject MainObj;
	public GameObject[] EffList;
	public GameObject 	Icon_16Pre;
	public GameObject 	OneJackPotPointPre;
	/// <summary>
	/// Keys are reel icon indices turned into positions by F_GetPosByIconIndex, and each value is
	/// handed to its point as Num. The OneJackPot event replaces this with the slotsDB dictionary
	/// itself, not a copy.
	/// </summary>
	private Dictionary<int,int>	m_CreatPosList = new Dictionary<int, int>();
	/// <summary>
	/// Both script lists are cleared before each spawn batch and only added to afterwards.
	/// </summary>
	private List<Icon_16Anim_pre>	Icon_16Scr = new List<Icon_16Anim_pre>();
	private List<OneJackPotPoint_pre>	OneJackPotPoitnScr = new List<OneJackPotPoint_pre>();
	
	public UISprite		BGUp;
	private MissionDB.MissionInfo m_myMission;
	public UISprite		BGDown;
	public GameObject	BGDownFather;
	public UISprite		BGOld;

	public UISlider 	DiamondSlide;
	public UILabel 		MiniValue;
	public UILabel 		MajorValue;
	public UILabel 		MegaValue;
	public UILabel 		MegaMinBetLab;
	public GameObject 	MegaMinBet;

	/// <summary>
	/// Raw jackpot amounts, read only by OnEndMove when InitOneJackPot runs.
	/// </summary>
	private long		m_JackPotDataMini;
	private long		m_JackPotDataMajor;
	private long		m_JackPotDataMega;

	/// <summary>
	/// Guards that keep each sound to one play per trigger. Callers reset them to false right
	/// before calling the play method.
	/// </summary>
	private bool		m_IsPlayedDiamondStartEff;
	private bool		m_IsPlayedDiamondFinishEff;
	public AudioClip	DiamondFinishAudioDef;
	public AudioClip	DiamondStartAudioDef;

	private AudioClip	m_DiamondFinishAudio;
	private	AudioSource	m_DiamondFinishSource;
	private AudioClip	m_DiamondStartAudio;
	private	AudioSource	m_DiamondStartSource;

	void Start () {
		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk,this);
		RegisterEventHandle(EM_GAMEEVENT.JackPotEnd,this);
		RegisterEventHandle(EM_GAMEEVENT.OneJackPot,this);
		RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange,this);
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

		// V_OneJackPotType is used as an index into EffList, so it must be below EffList.Length.
		EffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType].SetActive(true);

		// Layout "1" moves the labels, effect, min-bet badge and backgrounds to fixed positions.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_AllJackPotBonusType == "1")
		{
			MiniValue.transform.localPosition = new Vector3(390.0f,336.0f,-12.0f);
			MajorValue.transform.localPosition = new Vector3(-350.0f,336.0f,-12.0f);
			MegaValue.transform.localPosition = new Vector3(18f,336.0f,-12.0f);
			EffList[0].transform.localPosition = new Vector3(23.0f,-5.0f,90.0f);
			EffList[0].transform.localScale = new Vector3(1.16f,1.09f,1.09f);
			MegaMinBet.transform.localPosition = new Vector3(44.0f,-14.0f,0.0f);

			BGOld.transform.localPosition = new Vector3(231f,-228.0f,0.0f);
			BGDown.transform.localPosition = new Vector3(20.2f, -241.0f, 1f);
			BGDown.transform.localScale = new Vector3(832.0f,15.0f,1.0f);
		}

		// Target is the fixed part plus the base part times play cost; e.g. OnceMinor 1000,
		// OnceMinorBase 50, V_PlayCost 20 gives 1000 + 50*20 = 2000.
		MinorBonus = m_myMission.OnceMinor + (m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
		MajorBonus = m_myMission.OnceMajor + (m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
		GrandBonus = m_myMission.OnceGrand + (m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);

		// Per-second rate that closes the gap in `speed` seconds; e.g. from 0 to 2000 gives 2000/3
		// ≈ 666.7 per second. A zero or negative gap sets the rate to 0 and snaps the shown value,
		// so a lower target never rolls downward.
		MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
		MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
		GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
		if(MinorSpeed <= 0)
		{
			MinorSpeed = 0;
			MinorBonusGo = MinorBonus;
		}
		if(MajorSpeed <= 0)
		{
			MajorSpeed = 0;
			MajorBonusGo = MajorBonus;
		}
		if(GrandSpeed <= 0)
		{
			GrandSpeed = 0;
			GrandBonusGo = GrandBonus;
		}
	}
	
	/// <summary>
	/// Finish delay after EndWalletPoint, in seconds, counted by Update.
	/// </summary>
	private float m_DiamondFinishTime = 0.1f;
	private bool m_IfPointFinish = false;
	private float m_DiamondFinishTimeGo = 0.0f;

	/// <summary>
	/// Extra delay between the finish sound and the slider refill.
	/// </summary>
	private float m_DelayCollectTime = 0.1f;
	private bool m_IfDelayCollect = false;
	private float m_DelayCollectTimeGo = 0.0f;

	private double 	m_JackPotValue1 = 0.0f;
	private double	m_JackPotValueSpeed1 = 0.0f;
	private bool	m_IfStartJackPot1 = false;
	private float	m_StartJackPotTime1 = 40.0f;
	private float	m_StartJackPotGo1 = 0.0f;
	private double	m_JackPotValue2 = 0.0f;
	private double	m_JackPotValueSpeed2 = 0.0f;
	private bool	m_IfStartJackPot2 = false;
	private float	m_StartJackPotTime2 = 40.0f;
	private float	m_StartJackPotGo2 = 0.0f;
	private double	m_JackPotValue3 = 0.0f;
	private double	m_JackPotValueSpeed3 = 0.0f;
	private bool	m_IfStartJackPot3 = false;
	private float	m_StartJackPotTime3 = 40.0f;
	private float	m_StartJackPotGo3 = 0.0f;
	/// <summary>
	/// Slider state: current fraction, target fraction, fill rate per second, and a 0.5 s fill
	/// duration.
	/// </summary>
	private float	m_JackPotValue4 = 0.0f;
	private float	m_JackPotValue4All = 0.0f;
	private float	m_JackPotValueSpeed4 = 0.0f;
	private bool	m_IfStartJackPot4 = false;
	private float	m_StartJackPotTime4 = 0.5f;
	private float	m_StartJackPotGo4 = 0.0f;

	/// <summary>
	/// Seconds a bonus number takes to roll to a new target.
	/// </summary>
	private	float	speed = 3.0f;
	/// <summary>
	/// Shown values; they start at 0, so the first roll counts up from zero.
	/// </summary>
	private	float	MinorBonusGo;
	private	float	MajorBonusGo;
	private	float	GrandBonusGo;
	private	long	MinorBonus;
	private	long	MajorBonus;
	private	long	GrandBonus;
	private	float	MinorSpeed;
	private	float	MajorSpeed;
	private	float	GrandSpeed;

    void Update () {
		// The value snaps once the remaining gap is below a thousandth of the per-second rate
		// (≈0.67 for a rate of 666.7). A step that overshoots leaves a negative gap, which also
		// snaps on the next frame, so the value settles exactly on the target.
		if(MinorBonus - MinorBonusGo < MinorSpeed / 1000.0f){MinorBonusGo = MinorBonus;}
		else{MinorBonusGo += MinorSpeed * Time.deltaTime;}
		if(MajorBonus - MajorBonusGo < MajorSpeed / 1000.0f){MajorBonusGo = MajorBonus;}
		else{MajorBonusGo += MajorSpeed * Time.deltaTime;}
		if(GrandBonus - GrandBonusGo < GrandSpeed / 1000.0f){GrandBonusGo = GrandBonus;}
		else{GrandBonusGo += GrandSpeed * Time.deltaTime;}
		
		// "n0" rounds to whole numbers with group separators from the current culture.
		MiniValue.text = MinorBonusGo.ToString("n0");
		MajorValue.text = MajorBonusGo.ToString("n0");
		MegaValue.text = GrandBonusGo.ToString("n0");

		// Linear slider fill. At the end it snaps to the exact target so float drift cannot leave
		// the slider short.
		if(m_IfStartJackPot4)
		{
			m_StartJackPotGo4 += Time.deltaTime;
			m_JackPotValue4 += Time.deltaTime * m_JackPotValueSpeed4;
			if(m_StartJackPotGo4 >= m_StartJackPotTime4)
			{
				m_JackPotValue4 = m_JackPotValue4All;
				m_IfStartJackPot4 = false;
				m_StartJackPotGo4 = 0.0f;
			}

			DiamondSlide.sliderValue = m_JackPotValue4;
			// Cleared on every frame of the fill.
			m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
		}

		// Second stage of the finish chain, armed by the finish stage below. It refreshes the
		// slider from mission data and, in bonus mode, flags allJackPotPlaying and sends
		// DiamondPointEnd. In non-bonus mode InitOneJackPotPoint already sent that event when
		// points were spawned.
		if(m_IfDelayCollect)
		{
			m_DelayCollectTimeGo += Time.deltaTime;
			if(m_DelayCollectTimeGo > m_DelayCollectTime)
			{
				m_IfDelayCollect = false;
				m_DelayCollectTimeGo = 0.0f;
				ChangeWalletValue();
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus)
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying = true;
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd,null,null);
				}
			}
		}

		// First stage after EndWalletPoint: about 0.1 s later (rounded up to whole frames) the
		// finish sound plays and the collect stage starts. The slider changes roughly 0.2 s after
		// the call.
		if(m_IfPointFinish)
		{
			m_DiamondFinishTimeGo += Time.deltaTime;
			if(m_DiamondFinishTimeGo > m_DiamondFinishTime)
			{
				m_DiamondFinishTimeGo = 0.0f;
				m_IfPointFinish = false;
				// Cleared so PlayDiamondFinishEff actually plays.
				m_IsPlayedDiamondFinishEff = false;
				PlayDiamondFinishEff();
				m_IfDelayCollect = true;
			}
		}
    }

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.OneJackPot)
		{
			// Only Parameter1 "0" spawns; other values are ignored.
			if(Parameter1 == "0")
			{
				m_CreatPosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotPos;
				// With the animation flag set, icons are spawned first, and EndIcon16_Anim is the
				// entry that goes on to point creation.
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotAnim)
				{InitIcon_16Point();}
				else
				{InitOneJackPotPoint();}
			}
		}
		else if(EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
		{
			MinorBonus = m_myMission.OnceMinor + (m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			MajorBonus = m_myMission.OnceMajor + (m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			GrandBonus = m_myMission.OnceGrand + (m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
			
			// The rate is measured from the value shown right now, so a target change in mid-roll
			// starts a fresh 3-second roll from there.
			MinorSpeed = (MinorBonus - MinorBonusGo) / speed;
			MajorSpeed = (MajorBonus - MajorBonusGo) / speed;
			GrandSpeed = (GrandBonus - GrandBonusGo) / speed;
			if(MinorSpeed <= 0)
			{
				MinorSpeed = 0;
				MinorBonusGo = MinorBonus;
			}
			if(MajorSpeed <= 0)
			{
				MajorSpeed = 0;
				MajorBonusGo = MajorBonus;
			}
			if(GrandSpeed <= 0)
			{
				GrandSpeed = 0;
				GrandBonusGo = GrandBonus;
			}
		}
	}

	public void ActiveTitle(bool IfActive)
	{
		MainObj.SetActive(IfActive);
	}

	/// <summary>
	/// The target fraction is OneJackPotGo / OneJackPotAll; e.g. 30/120 = 0.25. A slider above the
	/// target (such as after a reset) snaps down at once. Otherwise it fills over 0.5 s, e.g. from
	/// 0.1 at (0.25-0.1)/0.5 = 0.3 per second. An equal value still runs the fill at a rate of 0.
	/// </summary>
	private void ChangeWalletValue()
	{
		m_JackPotValue4All = (float)m_myMission.OneJackPotGo / (float)m_myMission.OneJackPotAll;
		if(m_JackPotValue4 > m_JackPotValue4All){m_JackPotValue4 = m_JackPotValue4All;}
		else
		{
			m_IfStartJackPot4 = true;
			m_StartJackPotGo4 = 0.0f;
			m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
		}

		DiamondSlide.sliderValue = m_JackPotValue4;
		m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
	}

	/// <summary>
	/// Public trigger for the finish chain that Update runs.
	/// </summary>
	public void EndWalletPoint()
	{
		m_IfPointFinish = true;
	}

	private void InitIcon_16Point()
	{
		Icon_16Scr.Clear();
		foreach(int i in m_CreatPosList.Keys)
		{
			Vector3 myPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
			CreateIcon_16Point(myPos);
		}
	}

	private void CreateIcon_16Point(Vector3 Pos)
	{
		// The icon is placed in the parent's space, the same space as the reel positions, then
		// reparented to this bar. Setting transform.parent keeps the world position, so the icon
		// stays on that reel spot.
		GameObject OneIcon_16 = (GameObject)Instantiate(Icon_16Pre);
		OneIcon_16.name = "new_Icon_16";
		OneIcon_16.transform.parent = transform.parent;
		OneIcon_16.transform.localPosition = new Vector3(Pos.x,Pos.y,-5.0f);
		OneIcon_16.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		OneIcon_16.transform.parent = transform;
		// If the prefab lacks the component, the object remains but is neither initialised nor
		// tracked.
		Icon_16Anim_pre scr = OneIcon_16.GetComponent("Icon_16Anim_pre") as Icon_16Anim_pre;
		if(scr != null)
		{
			scr.F_Init2(gameObject);
			Icon_16Scr.Add(scr);
		}
	}

	public void EndIcon16_Anim()
	{
		InitOneJackPotPoint();
	}

	private void InitOneJackPotPoint()
	{
		// In non-bonus mode DiamondPointEnd is sent at once, before any point is created.
		if(!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfOneJackPotBonus){m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd,null,null);}

		m_IsPlayedDiamondStartEff = false;
		PlayDiamondStartEff();
		OneJackPotPoitnScr.Clear();
		foreach(int i in m_CreatPosList.Keys)
		{
			Vector3 myPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(i);
			CreateOneJackPotPoint(myPos,m_CreatPosList[i]);
		}
	}

	/// <summary>
	/// The reel position is scaled by 0.9 and moved into this bar's space by subtracting the bar's
	/// localPosition. E.g. Pos (100,200) with the bar at (0,-50) gives (90,230) for type 1, and
	/// (115,205) with the ±25 shift for other types. The point gets its start, BGOld's position and
	/// Num.
	/// </summary>
	private void CreateOneJackPotPoint(Vector3 Pos,int Num)
	{
		GameObject OneJackPotPoint = (GameObject)Instantiate(OneJackPotPointPre);
		OneJackPotPoint.name = "WalletPointPre";
		OneJackPotPoint.transform.parent = transform;

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
		{
			OneJackPotPoint.transform.localPosition = new Vector3(Pos.x * 0.9f - transform.localPosition.x,Pos.y * 0.9f - transform.localPosition.y,-1.0f);
		}
		else
		{
			OneJackPotPoint.transform.localPosition = new Vector3(Pos.x * 0.9f - transform.localPosition.x + 25f,Pos.y * 0.9f - transform.localPosition.y - 25f,-1.0f);
		}
		OneJackPotPoint.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

		OneJackPotPoint_pre scr = OneJackPotPoint.GetComponent("OneJackPotPoint_pre") as OneJackPotPoint_pre;
		float tmpPosX = OneJackPotPoint.transform.localPosition.x;
		float tmpPosY = OneJackPotPoint.transform.localPosition.y;
		float BGOldPosX = BGOld.transform.localPosition.x;
		float BGOldPosY = BGOld.transform.localPosition.y;
		if(scr != null)
		{
			scr.F_Init(tmpPosX,tmpPosY,BGOldPosX,BGOldPosY,Num);
			OneJackPotPoitnScr.Add(scr);
		}
	}

	/// <summary>
	/// Fills the labels through string template 10235. The sources are long values, so the
	/// fractional test is zero for values in int range and "n0" is used. Update rewrites these
	/// labels with the rolling values on its next frame.
	/// </summary>
	private void OnEndMove()
	{
		double DataToSet = m_JackPotDataMini;
		if(DataToSet - (int)DataToSet > 0)
		{
			MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235),DataToSet.ToString("n2"));
		}
		else
		{
			MiniValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235),DataToSet.ToString("n0"));
		}

		DataToSet = m_JackPotDataMajor;
		if(DataToSet - (int)DataToSet > 0)
		{
			MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235),DataToSet.ToString("n2"));
		}
		else
		{
			MajorValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235),DataToSet.ToString("n0"));
		}
		
		DataToSet = m_JackPotDataMega;
		if(DataToSet - (int)DataToSet > 0)
		{
			MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235),DataToSet.ToString("n2"));
		}
		else
		{
			MegaValue.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10235),DataToSet.ToString("n0"));
		}
	}

	/// <summary>
	/// Loads three textures from the mission's resource pack into the BGUp, BGDown and BGOld
	/// atlases, then applies per-type and per-mission layout. It then seeds the label values and
	/// sets the slider straight to the stored fraction, without the fill animation.
	/// </summary>
	public void InitOneJackPot()
	{

		safeUseDB();

		initSoundEff();

		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		string tmpAtlasName = "OneJackPotBar";
		string tmpMissName = m_myMission.name;

		Texture2D tmp2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tmpMissName,tmpAtlasName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGUp,tmpAtlasName,tmp2D,"AllPngWH",string.Empty);
		BGUp.MakePixelPerfect();
		
		tmpAtlasName = "OneJackPotPro";
		tmp2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tmpMissName,tmpAtlasName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGDown,tmpAtlasName,tmp2D,"AllPngWH",string.Empty);
		// Default scale first. The type 1 block overrides it, and the mission-name check comes
		// after, so it wins for BGDownFather.
		BGDown.transform.localScale = new Vector3(828f, 22f, 1f);

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
		{
			BGDown.transform.localScale = new Vector3(815f, 22f, 1f);
			BGDown.transform.localPosition = new Vector3(4.0f, -236.0f, 1f);
			BGDownFather.transform.localPosition = new Vector3(-410f,-12f,0f);
		}
		
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FairyForest"){
			BGDownFather.transform.localPosition = new Vector3(-445f,-17f,0f);
		}

		tmpAtlasName = "OneJackPotHead";
		tmp2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tmpMissName,tmpAtlasName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BGOld,tmpAtlasName,tmp2D,"AllPngWH",string.Empty);
		BGOld.MakePixelPerfect();
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotType == 1)
		{
			BGOld.transform.localPosition = new Vector3(0f, -230.0f, 0f);
		}

		if(m_myMission != null)
		{
			m_JackPotDataMini = m_myMission.OneJackPotMinor;
			m_JackPotDataMajor = m_myMission.OneJackPotMajor;
			m_JackPotDataMega = m_myMission.OneJackPotMega;

			m_JackPotValue1 = m_JackPotDataMini;
			m_JackPotValue2 = m_JackPotDataMajor;
			m_JackPotValue3 = m_JackPotDataMega;

			OnEndMove();

			m_JackPotValue4 = (float)m_myMission.OneJackPotGo / (float)m_myMission.OneJackPotAll;
			DiamondSlide.sliderValue = m_JackPotValue4;
			m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = false;
		}
	}

	// 初始化音效
	private void initSoundEff(){
		// A pack clip is used when present, otherwise the inspector default.
		string mTag = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "CollectStart") != null)
			m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "CollectStart");
		else m_DiamondStartAudio = DiamondStartAudioDef;
	
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "CollectFinish") != null)
			m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "CollectFinish");
		else m_DiamondFinishAudio = DiamondFinishAudioDef;

	}
	
	/// <summary>
	/// Plays only when the effect setting is nonzero and the guard is clear. The source is kept so
	/// StopDiamondFinishEff can halt it.
	/// </summary>
	private void PlayDiamondFinishEff()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			if(!m_IsPlayedDiamondFinishEff)
			{
				m_IsPlayedDiamondFinishEff = true;
				m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio,false);
			}
		}
	}

	private void PlayDiamondStartEff()
	{
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			if(!m_IsPlayedDiamondStartEff)
			{
				m_IsPlayedDiamondStartEff = true;
				m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio,false);
			}
		}
	}

	/// <summary>
	/// Stops the kept source only if it exists and is still playing.
	/// </summary>
	private void StopDiamondFinishEff()
	{
		if(m_DiamondFinishSource != null)
		{
			if(m_DiamondFinishSource.isPlaying)
			{m_DiamondFinishSource.Stop();}
		}
	}

	private void StopDiamondStartEff()
	{
		if(m_DiamondStartSource != null)
		{
			if(m_DiamondStartSource.isPlaying){
				m_DiamondStartSource.Stop();
			}
		}
	}
}
