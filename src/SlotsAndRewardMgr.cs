/*
 * Builds and manages the overlays around the slot reels: Awake turns on one reel-panel layout, and
 * Start reads the slot DB settings, loading and instantiating each enabled feature bar under
 * DiamondPlane. Bar prefabs come from the inspector field if it is set, otherwise from Resources
 * under GameBarResources. Many bars also shrink or shift RewardFatherTf to make room, and the last
 * layout call made in Start wins. Update runs the race delay timers, eases RewardFatherTf toward
 * the target named by minify, and creates the sprite and free-spin-change bars once the free-spin
 * conditions hold. HandleEventMsg reacts to race, hot-symbol, respin and end-of-free-spin events,
 * and the public SetAllJackpotStatus methods show or hide the jackpot panels, then rebuild the win
 * boxes.
 */
using UnityEngine;

public class SlotsAndRewardMgr : ViewBase, EventHandler {
	/// <summary>
	/// Its CreateBoxNew2 is called after the jackpot status methods move RewardFatherTf, so the
	/// win-line boxes are rebuilt for the new layout.
	/// </summary>
	public SlotsWinLineMgr MySlotwin;

	/// <summary>
	/// BGDown is moved down by the number in V_addIconBgDown during Start, and its sprite atlas is
	/// swapped to slots3Atlas when V_SlotIcon contains "1".
	/// </summary>
	public Transform BGDown;
	public Transform BGUp;
	public UISprite slotsPlaneSprite;
	/// <summary>
	/// Start assigns this atlas to BGDown, BGUp and slotsPlaneSprite for icon sets whose V_SlotIcon
	/// contains "1".
	/// </summary>
	public UIAtlas slots3Atlas;

	/// <summary>
	/// Time in seconds that m_ifDelayRace stays set before Update clears it; RaceOpenValue events
	/// that arrive in that window are deferred.
	/// </summary>
	private float m_DelayRaceTime = 1;	
	/// <summary>
	/// Time in seconds that Update waits before running a deferred ChangeSlotsPanel.
	/// </summary>
	private float m_DelayRacePanelTime = 0.6f;	
	/// <summary>
	/// Both tweens play forward when a race is open and in reverse when it is closed (see
	/// ChangeSlotsPanel).
	/// </summary>
	public TweenPosition MovePanelTween;
	public TweenPosition MovePanelTween2;
	/// <summary>
	/// RewardFatherTf is the container that most feature inits resize. The usual pairs are position
	/// (0,-36) with scale 0.9, (0,-55) with 0.8, and (0,0) with 1 for the full-size layout.
	/// </summary>
	public Transform RewardFatherTf;

	public Transform DiamondPlaneFather;
	public Transform DiamondPlaneFatherFather;

	/// <summary>
	/// Every bar instantiated by this class is parented under DiamondPlane.
	/// </summary>
	public GameObject DiamondPlane;

	public GameObject CuddlyPlay;
	public GameObject GloriousPlay;

	//新增
	public GameObject UnicornMagicTurntable;
	public GameObject MinersGoldTurntable;


	//新增
	public GameObject AlightPre;
	public GameObject BigIconFlyPre;
	public GameObject TwoBirdWildPre;
	public GameObject JumpWild;
	public GameObject VampireMoneyPre;
	public GameObject SoaringEaglePre;
	public GameObject WildRosePre;
	public GameObject TimeBarPre;
	public GameObject SpriteBarPre;
	public GameObject MoveBarPre;
	public GameObject OnceJackpotBar;
	public GameObject TwoWildPre;
	public GameObject OnlyTwoWildPre;
	public GameObject FreeSpinChangePre;
	public GameObject ReSpinNewPre;
	public GameObject CollectIconJackPotBar;
	public GameObject BgTitlePre;
	public GameObject OneJackPotPre;
	public GameObject DiamondPre;
	public GameObject TellersPre;
	public GameObject GeniesPre;
	public GameObject HattersPre;
	public GameObject WalletPre;
	public GameObject JackPotPre;
	public GameObject DragonsPre;
	public GameObject RespinBar;
	public GameObject IndiaImgPre;
	public GameObject AllJackPotPre;
	public GameObject MedusaRespinPre;
	/// <summary>
	/// SymbolObj is activated and initialised on the first HotSymbol event. Later events only call
	/// ShowSymbol on SymbolScr.
	/// </summary>
	public GameObject SymbolObj;
	public HotSymbol_pre SymbolScr;

	/// <summary>
	/// No code in this class sets m_ifDelayRace to true. While it is true, race events only set
	/// m_ifDelayRacePanel.
	/// </summary>
	private bool m_ifDelayRace;			//是否延时刷新Panel
	private bool m_ifDelayRacePanel;	//是否true延时刷新赛跑panel

	/// <summary>
	/// Both timers count up by Time.deltaTime in Update and are reset to 0 when their flag is
	/// cleared.
	/// </summary>
	private float m_DelayRaceTimeGo;	//延时刷新Panel计时值
	private float m_DelayRacePanelTimeGo;//赛跑panel显示计时值

	/// <summary>
	/// Holds the live respin bar. It is null when no respin bar exists, which is how HandleEventMsg
	/// avoids creating a second one.
	/// </summary>
	private RespinBar_pre m_RespinBarScr; 
	private GameObject MinersGoldTurntableObj;
	/// <summary>
	/// Indexed by the integer value of V_SlotPanel in Awake, so the array order must match the
	/// EM_SlotPanelType values.
	/// </summary>
	public GameObject[] ObjLists; 

	private GameObject TimeBarObj;
	private TimeBar_pre TimeBarScr;
	private GameObject BgTitleObj;

	private GameObject SpriteBarObj;
	/// <summary>
	/// CheckNeedChangeBG sets this flag during free spins when CollectTitle is non-zero, and Update
	/// clears it once it has built the sprite bar.
	/// </summary>
	private bool SpriteBarOK;

	private GameObject FreeSpinChangeObj;
	private GameObject WildRoseObj;

	private GameObject MedusaRespinObj;


	private GameObject VampireMoneyObj;
	private GameObject SoaringEagleObj;

	private GameObject MoveBarObj;
	private MoveBar_pre MoveBarScr;

	private GameObject TwoWildObj;
	private CollectWildTwoBar_pre TwoWildScr;

	private GameObject OnlyTwoWildObj;
	private OnlyWildTwoBar_pre OnlyTwoWildScr;

	private GameObject OnceJackpotObj;
	private OnceJackPotBar_pre OnceJackpotScr;

	private GameObject CollectIconJackPotObj;
	private CollectIconJackPotBar_pre CollectIconJackPotScr;

	private GameObject AllJackPotObj;

	private GameObject AlightObj;
	private Alight_pre AlightScr;

	private GameObject BigIconFlyObj;
	private BigIconFly_pre BigIconFlyScr;

	private GameObject TwoBirdWildObj;
	private TwoBirdWild_pre TwoBirdWildScr;

	private GameObject JumpWildObj;
	private JumpWild_pre JumpWildScr;

	/// <summary>
	/// When non-null, a single-jackpot title exists, and SetAllJackpotStatus toggles it along with
	/// the layout.
	/// </summary>
	private OneJackPotBar_pre OneJackPotScr;
	private GameObject IndiaImgObj;

	/// <summary>
	/// One-shot gate for the sprite bar in Update. It is cleared once the bar is built, and being
	/// public it can be re-armed from outside.
	/// </summary>
	[HideInInspector] public bool m_isPanelShow=true;
	/// <summary>
	/// One-shot gate for the free-spin-change bar in Update.
	/// </summary>
	[HideInInspector] public bool m_isPanelShow2=true;
	/// <summary>
	/// SizeChange recognises "min", "minzhong" and "max". Any other value, including the initial
	/// empty string, leaves RewardFatherTf wherever the last direct assignment put it.
	/// </summary>
	[HideInInspector] public string minify=string.Empty;
	/// <summary>
	/// When true, Start resolves every bar prefab up front, before the per-feature checks. It
	/// starts false and nothing in this class changes it.
	/// </summary>
	private bool CheckPreLoad = false;
	/// <summary>
	/// Loaded once by initRespinSound and reused on later respins.
	/// </summary>
	private AudioClip m_RespinAudio;
	/// <summary>
	/// The looping source returned by the sound manager, kept so StopRespinSound can stop it.
	/// </summary>
	private AudioSource m_RespinSource;

	void Awake (){
		// safeUseDB is called first, before the DB is read through m_ControlMgr.
		safeUseDB ();
		// Casting the enum to int picks the panel object. A value outside ObjLists' bounds throws
		// IndexOutOfRangeException.
		ObjLists [(int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel].SetActive(true);
	}

	// Use this for initialization
	void Start () {
		// These registrations route the four events to HandleEventMsg. Each branch there relies on
		// its event being registered here.
		RegisterEventHandle (EM_GAMEEVENT.RaceOpenValue, this);
		RegisterEventHandle (EM_GAMEEVENT.HotSymbol, this);
		RegisterEventHandle (EM_GAMEEVENT.Respin, this);
		RegisterEventHandle (EM_GAMEEVENT.EndFreeSpin, this);

        // Each LoadAndSetPrefab call keeps an inspector-assigned prefab and only falls back to
        // Resources when the field is null.
        if (CheckPreLoad)
        {
            IndiaImgPre = LoadAndSetPrefab(IndiaImgPre, "IndiaImg");
            RespinBar = LoadAndSetPrefab(RespinBar, "RespinBar");
            FreeSpinChangePre = LoadAndSetPrefab(FreeSpinChangePre, "FreeSpinChangeBar");
            SpriteBarPre = LoadAndSetPrefab(SpriteBarPre, "SpriteBar");

            DiamondPre = LoadAndSetPrefab(DiamondPre, "DiamondBar");
            TellersPre = LoadAndSetPrefab(TellersPre, "TellersBar");
            WalletPre = LoadAndSetPrefab(WalletPre, "WalletBar");
            GeniesPre = LoadAndSetPrefab(GeniesPre, "GeniesBar");
            HattersPre = LoadAndSetPrefab(HattersPre, "HattersBar");
            JackPotPre = LoadAndSetPrefab(JackPotPre, "JackPotBar");
            BgTitlePre = LoadAndSetPrefab(BgTitlePre, "BgTitle");
            TimeBarPre = LoadAndSetPrefab(TimeBarPre, "TimeBar");

            //新增01
            OneJackPotPre = LoadAndSetPrefab(OneJackPotPre, "OneJackPotBar");
            MoveBarPre = LoadAndSetPrefab(MoveBarPre, "MoveBar");
            TwoWildPre = LoadAndSetPrefab(TwoWildPre, "CollectWildTwoBar");
            ReSpinNewPre = LoadAndSetPrefab(ReSpinNewPre, "ReSpinNew");
            OnlyTwoWildPre = LoadAndSetPrefab(OnlyTwoWildPre, "OnlyWildTwoBar");
            TwoBirdWildPre = LoadAndSetPrefab(TwoBirdWildPre, "TwoBirdWild");
            BigIconFlyPre = LoadAndSetPrefab(BigIconFlyPre, "BigIconFly");
            JumpWild = LoadAndSetPrefab(JumpWild, "JumpWild");
            AlightPre = LoadAndSetPrefab(AlightPre, "Alight");
            OnceJackpotBar = LoadAndSetPrefab(OnceJackpotBar, "OnceJackPotBar");
            CollectIconJackPotBar = LoadAndSetPrefab(CollectIconJackPotBar, "CollectIconJackPotBar");
            WildRosePre = LoadAndSetPrefab(WildRosePre, "WildRosePlayer");
            VampireMoneyPre = LoadAndSetPrefab(VampireMoneyPre, "VampireMoneyPlayer");
            SoaringEaglePre = LoadAndSetPrefab(SoaringEaglePre, "SoaringEaglePlayer");
            AllJackPotPre = LoadAndSetPrefab(AllJackPotPre, "AllJackPot");
            DragonsPre = LoadAndSetPrefab(DragonsPre, "DragonsBar");
        }
		// At most one diamond-style bar is built, chosen by V_DiamondBarName. "ArcticBar" reuses
		// the TellersBar prefab and InitTellersBar, and any other name builds none.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
		{
			DiamondPre = LoadAndSetPrefab(DiamondPre,"DiamondBar");
			InitDiamondBar();
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar" || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
		{
			TellersPre = LoadAndSetPrefab(TellersPre,"TellersBar");
			InitTellersBar();
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
		{
			WalletPre = LoadAndSetPrefab(WalletPre,"WalletBar");
			InitWalletBar();
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar")
		{
			GeniesPre = LoadAndSetPrefab(GeniesPre,"GeniesBar");
			InitGeniesBar();
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
		{
			HattersPre = LoadAndSetPrefab(HattersPre,"HattersBar");
			InitHattersBar();
		}



		// The jackpot bar is independent of the diamond choice, so both can appear together.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotBarName == "JackPotBar") {
			JackPotPre = LoadAndSetPrefab(JackPotPre,"JackPotBar");
			InitJackPotBar ();
		}
		// An empty V_BgTitle disables the title bar. Any other value enables it, and the text
		// itself is not used here.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle != string.Empty) {
			BgTitlePre = LoadAndSetPrefab(BgTitlePre,"BgTitle");
			InitBgTitle ();
		}
		// As with the title, any non-empty V_TimeBarPlay enables the time bar.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay != string.Empty) {
			TimeBarPre = LoadAndSetPrefab(TimeBarPre,"TimeBar");
			InitTimeBar ();
		}






		//新增
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_OneJackPotName == "OneJackPot") {
			// InitOneJackPot also shrinks RewardFatherTf to (0,-36) at scale 0.9.
			OneJackPotPre = LoadAndSetPrefab(OneJackPotPre,"OneJackPotBar");
			InitOneJackPot();
		}
		// The V_ALLTopCollectName checks below are separate if statements, but they compare one
		// string with distinct literals, so at most one of them matches. The V_FlyWildRankNum and
		// OnceJackPotBarOpen checks are independent and can add bars on top of it.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ALLTopCollect") {
			MoveBarPre = LoadAndSetPrefab(MoveBarPre,"MoveBar");
			InitAllTopCollect ();
			// InitAllTopCollect runs before InitMoveBar here. The layout call only touches
			// RewardFatherTf, so the order of the two does not change the bar itself.
			InitMoveBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="CollectWildTwo")
		{
			TwoWildPre = LoadAndSetPrefab(TwoWildPre,"CollectWildTwoBar");
			InitAllTopCollect();
			InitTwoWild();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="ReSpinNew")
		{
			ReSpinNewPre = LoadAndSetPrefab(ReSpinNewPre,"ReSpinNew");
			InitAllTopCollect();
			InitReSpinNew();
		}
		
		// Only the exact value 2 builds the two-bird wild bar.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum==2)
		{
			TwoBirdWildPre = LoadAndSetPrefab(TwoBirdWildPre,"TwoBirdWild");
			InitTwoBirdWild();
			InitAllTopCollect();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="OnlyWildTwo")
		{
			OnlyTwoWildPre = LoadAndSetPrefab(OnlyTwoWildPre,"OnlyWildTwoBar");
			// Unlike most top-collect features, OnlyWildTwo leaves RewardFatherTf at its current
			// layout.
			InitOnlyWildTwo();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName =="Phoenix")
		{
			AlightPre = LoadAndSetPrefab(AlightPre,"Alight");
			InitAlight();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFly =="Jadeprincess")
		{
			BigIconFlyPre = LoadAndSetPrefab(BigIconFlyPre,"BigIconFly");
			InitBigIconFly();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_JumpWild =="JumpWild")
		{
			JumpWild = LoadAndSetPrefab(JumpWild,"JumpWild");
			InitJumpWild();
		}
		// Any non-zero OnceJackPotBarOpen enables this bar, whatever V_ALLTopCollectName holds.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.OnceJackPotBarOpen!=0)
		{
			OnceJackpotBar = LoadAndSetPrefab(OnceJackpotBar,"OnceJackPotBar");
			InitAllTopCollect ();
			InitOnceJackpotBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="CollectIconJackPot")
		{
			CollectIconJackPotBar = LoadAndSetPrefab(CollectIconJackPotBar,"CollectIconJackPotBar");
			// InitAllTopCollect2 gives the smaller layout, (0,-55) at scale 0.8. If the
			// all-jackpot check below also matches, InitAllJackPot overrides it with (0,-36) at
			// 0.9.
			InitAllTopCollect2();
			InitCollectIconJackPotBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="WildRose")
		{
			WildRosePre = LoadAndSetPrefab(WildRosePre,"WildRosePlayer");
			InitAllTopCollect();
			InitWildRoseBar();
		}

		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="MedusaRespinGame")
		{
			MedusaRespinPre = LoadAndSetPrefab(MedusaRespinPre,"MedusaRespinGame");
			// The Medusa, UnicornMagic and SoaringEagle bars do not call a layout method, so
			// RewardFatherTf keeps whatever an earlier branch set.
			InitMedusaRespinGameBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="VampireMoney")
		{
			VampireMoneyPre = LoadAndSetPrefab(VampireMoneyPre,"VampireMoneyPlayer");
			InitAllTopCollect();
			InitVampireMoneyBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="MinersGoldGame")
		{
			MinersGoldTurntable = LoadAndSetPrefab(MinersGoldTurntable,"MinersGoldTurntable");
			InitAllTopCollect();
			InitMinersGoldGameBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="GloriousPlay")
		{
			GloriousPlay = LoadAndSetPrefab(GloriousPlay,"GloriousPlay");
			InitAllTopCollect();
			InitGloriousPlayBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="CuddlyPlay")
		{
			CuddlyPlay = LoadAndSetPrefab(CuddlyPlay,"CuddlyPlay");
			InitAllTopCollect();
			InitCuddlyPlayBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="UnicornMagic")
		{
			UnicornMagicTurntable = LoadAndSetPrefab(UnicornMagicTurntable,"UnicornMagicTurntable");
			InitUnicornMagicBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="SoaringEagle")
		{
			SoaringEaglePre = LoadAndSetPrefab(SoaringEaglePre,"SoaringEaglePlayer");
			InitSoaringEagleBar();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLjackPotName=="ALLjackPot"
		    ||m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType!=-1)
		{
			// The all-jackpot panel is built if the name matches or if the current mission sets
			// AllJackPotPanelType to anything but -1. For example, a mission with type 0 gets it
			// even when V_ALLjackPotName is empty.
			AllJackPotPre = LoadAndSetPrefab(AllJackPotPre,"AllJackPot");
			InitAllJackPot();
		}

		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName =="DragonsBar")
		{
			DragonsPre = LoadAndSetPrefab(DragonsPre,"DragonsBar");
			InitDragonsBar();
		}
		// When a scene opens mid-respin, the bar is only rebuilt if V_Respin is "0", but the
		// respin sound is prepared and started in either case.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin=="0")
			{
				RespinBar = LoadAndSetPrefab(RespinBar,"RespinBar");
				InitReSpinBarFromScence();	
			}
			initRespinSound();
			PlayRespinSound();			
		}

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_addIconBgDown!=string.Empty)
		{
			// V_addIconBgDown must parse as a float. For example, "20" lowers BGDown by 20 local
			// units while keeping its x and z.
			BGDown.localPosition=new Vector3(BGDown.localPosition.x,BGDown.localPosition.y-float.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_addIconBgDown),BGDown.localPosition.z);
		}

		// This is a substring check, so any V_SlotIcon containing the character "1" switches to
		// slots3Atlas and moves the plane sprite to y = 60.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains ("1")) {
			BGDown.GetComponent<UISprite>().atlas = slots3Atlas;
			BGUp.GetComponent<UISprite>().atlas = slots3Atlas;
			slotsPlaneSprite.atlas = slots3Atlas;
			slotsPlaneSprite.transform.localPosition=new Vector3(0, 60, 0);
		}
		// Called in this order: the first hides the title and time bar if free spins remain, and
		// the second asks the DB for time-bar data when no free spins remain.
		CheckNeedChangeBG();
		CheckNeedChangeBG2();
	}
	
	// Update is called once per frame
	void Update () {
		// The race delay lasts m_DelayRaceTime seconds (1). After that, RaceOpenValue events apply
		// immediately again.
		if(m_ifDelayRace)
		{
			m_DelayRaceTimeGo+=Time.deltaTime;
			if(m_DelayRaceTimeGo>m_DelayRaceTime)
			{
				m_ifDelayRace=false;
				m_DelayRaceTimeGo=0;	
			}
		}
		// A race event deferred during the delay waits here. Once the panel timer passes
		// m_DelayRacePanelTime (0.6 s), the flag and timer reset and ChangeSlotsPanel runs once.
		if(m_ifDelayRacePanel)
		{
			m_DelayRaceTimeGo+=Time.deltaTime;
			if(m_DelayRacePanelTimeGo>m_DelayRacePanelTime)
			{
				m_ifDelayRacePanel=false;
				m_DelayRacePanelTimeGo=0;
				ChangeSlotsPanel();
			}
		}
		// Runs every frame so RewardFatherTf keeps easing toward the target for the current minify
		// value.
		SizeChange ();

		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0 && m_isPanelShow && m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle!=0)
		{
			// GameObject.Find looks for the name InitSpriteBar assigns, and Unity's bool
			// conversion treats "not found" as false. Together with the two cleared flags, this
			// builds the sprite bar only once.
			if (SpriteBarOK && GameObject.Find ("SpriteBarObj") == false) {
				SpriteBarPre = LoadAndSetPrefab(SpriteBarPre,"SpriteBar");
				m_isPanelShow=false;
				SpriteBarOK=false;
				InitSpriteBar();
				// "min" makes SizeChange ease RewardFatherTf to y = -36 and scale 0.9.
				minify="min";
			}
		}
		// This does not depend on V_FreeSpinNum. A non-zero FreeSpinChangeTitle and the one-shot
		// m_isPanelShow2 gate are enough, and "minzhong" then eases to y = 0 at scale 0.9.
		if (m_isPanelShow2 && m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle != 0 && GameObject.Find ("FreeSpinChangeObj") == false) {
			FreeSpinChangePre = LoadAndSetPrefab(FreeSpinChangePre,"FreeSpinChangeBar");
			m_isPanelShow2=false;
			InitFreeSpinChangeBar();
			minify="minzhong";
		}

	}
	/// <summary>
	/// Each call moves 10% of the remaining distance, so the approach is exponential and tied to
	/// frame rate. For example, y starting at 0 with target -36 becomes -3.6, then -6.84, then
	/// about -9.76. The "min" check and the "minzhong"/"max" chain are separate, but the values are
	/// distinct, so at most one branch applies.
	/// </summary>
	private void SizeChange()
	{
		if(minify=="min")
		{
			RewardFatherTf.localPosition=new Vector3(0,Mathf.Lerp(RewardFatherTf.localPosition.y,-36,0.1f),RewardFatherTf.localPosition.z);
			RewardFatherTf.localScale=new Vector3( Mathf.Lerp(RewardFatherTf.localScale.x,0.9f,0.1f),Mathf.Lerp(RewardFatherTf.localScale.y,0.9f,0.1f),Mathf.Lerp(RewardFatherTf.localScale.z,0.9f,0.1f));
		}
		if(minify=="minzhong")
		{
			RewardFatherTf.localPosition=new Vector3(0,Mathf.Lerp(RewardFatherTf.localPosition.y,0,0.1f),RewardFatherTf.localPosition.z);
			RewardFatherTf.localScale=new Vector3( Mathf.Lerp(RewardFatherTf.localScale.x,0.9f,0.1f),Mathf.Lerp(RewardFatherTf.localScale.y,0.9f,0.1f),Mathf.Lerp(RewardFatherTf.localScale.z,0.9f,0.1f));
		}
		else if(minify=="max")
		{
			RewardFatherTf.localPosition=new Vector3(0,Mathf.Lerp(RewardFatherTf.localPosition.y,0,0.1f),RewardFatherTf.localPosition.z);
			RewardFatherTf.localScale=new Vector3( Mathf.Lerp(RewardFatherTf.localScale.x,1,0.1f),Mathf.Lerp(RewardFatherTf.localScale.y,1,0.1f),Mathf.Lerp(RewardFatherTf.localScale.z,1,0.1f));
		}
	}
	//加载资源
	public GameObject LoadAndSetPrefab(GameObject PrefabObj,string PrefabName)
	{
		// An inspector-assigned prefab wins. Otherwise the prefab is loaded from Resources at
		// "GameBarResources/" plus the name, and null is returned if nothing is there. A null
		// result makes the following Instantiate call throw.
		if(PrefabObj!=null)
		{
			return PrefabObj;
		}
		else
		{
			if(Resources.Load("GameBarResources/"+PrefabName))
			{
				return Resources.Load("GameBarResources/"+PrefabName) as GameObject;
			}
			else
			{
				return null;
			}
		}
	}

	/// <summary>
	/// The unicorn turntable sits 95 units up and at z = -50. InitScr receives this GameObject so
	/// the bar can reach back to this manager.
	/// </summary>
	private void InitUnicornMagicBar()
	{
		GameObject TempObj = Instantiate(UnicornMagicTurntable)as GameObject;
		TempObj.name="UnicornMagicBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,95,-50);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		UnicornMagicTurntable_pre TempScr=TempObj.GetComponent<UnicornMagicTurntable_pre>();
		if(TempScr!=null)
		{
			TempScr.InitScr(this.gameObject);
		}		
	}

	/// <summary>
	/// Same pattern as the unicorn turntable but centred at y = 0. RewardFatherTf was already
	/// shrunk by InitAllTopCollect in Start.
	/// </summary>
	private void InitMinersGoldGameBar()
	{
		GameObject TempObj = Instantiate(MinersGoldTurntable)as GameObject;
		TempObj.name="MinersGoldBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,0,-50);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		MinersGoldTurntable_pre TempScr=TempObj.GetComponent<MinersGoldTurntable_pre>();
		if(TempScr!=null)
		{
			TempScr.InitScr(this.gameObject);
		}		
	}


	/// <summary>
	/// Centred at z = -50. InitScr gets this GameObject, following the same pattern as the other
	/// turntable-style bars.
	/// </summary>
	private void InitGloriousPlayBar()
	{
		GameObject TempObj = Instantiate(GloriousPlay)as GameObject;
		TempObj.name="GloriousPlay";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,0,-50);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		GloriousPlay_pre TempScr=TempObj.GetComponent<GloriousPlay_pre>();
		if(TempScr!=null)
		{
			TempScr.InitScr(this.gameObject);
		}		
	}
	/// <summary>
	/// Identical placement to GloriousPlay. Only the prefab and component type differ.
	/// </summary>
	private void InitCuddlyPlayBar()
	{
		GameObject TempObj = Instantiate(CuddlyPlay)as GameObject;
		TempObj.name="CuddlyPlay";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,0,-50);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		CuddlyPlay_pre TempScr=TempObj.GetComponent<CuddlyPlay_pre>();
		if(TempScr!=null)
		{
			TempScr.InitScr(this.gameObject);
		}		
	}
	/// <summary>
	/// The diamond, tellers, hatters, genies and wallet bars all use the DiamondBar_pre component.
	/// Which init method is called decides the variant, and the transform sets the position.
	/// </summary>
	private void InitDiamondBar()
	{
		GameObject TempObj = Instantiate(DiamondPre)as GameObject;
		TempObj.name="DiamondBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,-235,-20);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		DiamondBar_pre TempScr=TempObj.GetComponent<DiamondBar_pre>();
		if(TempScr!=null)
		{
			TempScr.InitDiamond();
		}
	}
	/// <summary>
	/// Tellers and Arctic share this bar, at (508,-100), on the side of the plane.
	/// </summary>
	private void InitTellersBar()
	{
		GameObject TempObj = Instantiate(TellersPre)as GameObject;
		TempObj.name="TellersBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(508,-100,-20);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		DiamondBar_pre TempScr=TempObj.GetComponent<DiamondBar_pre>();
		if(TempScr!=null)
		{
			TempScr.InitTellers();
		}
	}

	/// <summary>
	/// Placed at (484,-77), close to the genies and tellers position of (508,-100).
	/// </summary>
	private void InitHattersBar()
	{
		GameObject TempObj = Instantiate(HattersPre)as GameObject;
		TempObj.name="Hatters";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(484,-77,-20);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		DiamondBar_pre TempScr=TempObj.GetComponent<DiamondBar_pre>();
		if(TempScr!=null)
		{
			TempScr.InitGenies();
		}
	}

	/// <summary>
	/// Uses the same position as the tellers bar.
	/// </summary>
	private void InitGeniesBar()
	{
		GameObject TempObj = Instantiate(GeniesPre)as GameObject;
		TempObj.name="GeniesBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(508,-100,-20);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		DiamondBar_pre TempScr=TempObj.GetComponent<DiamondBar_pre>();
		if(TempScr!=null)
		{
			TempScr.InitGenies();
		}
	}

	/// <summary>
	/// The wallet bar sits centred, below the reels at y = -224.
	/// </summary>
	private void InitWalletBar()
	{
		GameObject TempObj = Instantiate(WalletPre)as GameObject;
		TempObj.name="WallerBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,-224,-20);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		DiamondBar_pre TempScr=TempObj.GetComponent<DiamondBar_pre>();
		if(TempScr!=null)
		{
			TempScr.InitWallet();
		}
	}

	/// <summary>
	/// The jackpot bar sits far below the plane at y = -569, with z = -19.5.
	/// </summary>
	private void InitJackPotBar()
	{
		GameObject TempObj = Instantiate(JackPotPre)as GameObject;
		TempObj.name="JackPotBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,-569,-19.5f);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		JackPotBar_pre TempScr=TempObj.GetComponent<JackPotBar_pre>();
		if(TempScr!=null)
		{
			TempScr.InitJackPot();
		}
	}


	/// <summary>
	/// Sets the shrunken layout and then places the title above the reels. BgTitleObj is kept so
	/// the free-spin code can hide and re-show it.
	/// </summary>
	private void InitBgTitle()
	{
		RewardFatherTf.localPosition=new Vector3(0, -36, 0);
		RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);
		BgTitleObj = Instantiate(BgTitlePre)as GameObject;
		BgTitleObj.name="BgTitleObj";
		BgTitleObj.transform.parent=DiamondPlane.transform;
		BgTitleObj.transform.localScale=new Vector3(1, 1, 1);
		BgTitleObj.transform.localPosition=new Vector3(0, 50, -18);
	}
	/// <summary>
	/// TimeBarScr is kept so CheckNeedChangeBG and ResetSlotRes can switch the bar off and on
	/// around free spins.
	/// </summary>
	private void InitTimeBar()
	{
		TimeBarObj = Instantiate(TimeBarPre)as GameObject;
		TimeBarObj.name="TimeBarObj";
		TimeBarObj.transform.parent=DiamondPlane.transform;
		TimeBarObj.transform.localScale=new Vector3(1.1f, 1.1f, 1.1f);
		TimeBarObj.transform.localPosition=new Vector3(0, 40, -18);
		TimeBarScr = TimeBarObj.GetComponent<TimeBar_pre>();
		if(TimeBarScr!=null)
		{
			TimeBarScr.InitScr(this.gameObject);
		}
	}
	/// <summary>
	/// The object name "SpriteBarObj" must stay as is, because Update looks it up by that name to
	/// avoid building a second one.
	/// </summary>
	private void InitSpriteBar()
	{
		SpriteBarObj = Instantiate(SpriteBarPre)as GameObject;
		SpriteBarObj.name="SpriteBarObj";
		SpriteBarObj.transform.parent=DiamondPlane.transform;
		SpriteBarObj.transform.localScale=new Vector3(1, 1, 1);
		SpriteBarObj.transform.localPosition=new Vector3(0, 5, -30);
		SpriteBar_pre SpriteBarScr = SpriteBarObj.GetComponent<SpriteBar_pre>();
		SpriteBarScr.InitScr(this.gameObject);
	}

	/// <summary>
	/// The name "FreeSpinChangeObj" is what Update searches for, so it gates re-creation.
	/// </summary>
	private void InitFreeSpinChangeBar()
	{
		FreeSpinChangeObj = Instantiate(FreeSpinChangePre)as GameObject;
		FreeSpinChangeObj.name="FreeSpinChangeObj";
		FreeSpinChangeObj.transform.parent=DiamondPlane.transform;
		FreeSpinChangeObj.transform.localScale=new Vector3(1, 1, 1);
		FreeSpinChangeObj.transform.localPosition=new Vector3(0, 0, 30);
		FreeSpinChangeBar_Pre FreeSpinChangeBarScr = FreeSpinChangeObj.GetComponent<FreeSpinChangeBar_Pre>();
		FreeSpinChangeBarScr.InitScr(this.gameObject);
	}

	/// <summary>
	/// Scaled 1.15 in x and y only, leaving z at 1, and raised 30 units.
	/// </summary>
	private void InitWildRoseBar()
	{
		WildRoseObj = Instantiate(WildRosePre)as GameObject;
		WildRoseObj.name="WildRosePlayerObj";
		WildRoseObj.transform.parent=DiamondPlane.transform;
		WildRoseObj.transform.localScale=new Vector3(1.15f, 1.15f, 1);
		WildRoseObj.transform.localPosition=new Vector3(0, 30, 30);
		WildRosePlayer_pre WildRosePlayerScr = WildRoseObj.GetComponent<WildRosePlayer_pre>();
		WildRosePlayerScr.InitScr(this.gameObject);
	}

	/// <summary>
	/// The Medusa game sits at DiamondPlane's origin and does not resize RewardFatherTf.
	/// </summary>
	private void InitMedusaRespinGameBar()
	{
		MedusaRespinObj = Instantiate(MedusaRespinPre)as GameObject;
		MedusaRespinObj.name="MedusaRespinGameObj";
		MedusaRespinObj.transform.parent=DiamondPlane.transform;
		MedusaRespinObj.transform.localScale=new Vector3(1, 1, 1);
		MedusaRespinObj.transform.localPosition=new Vector3(0, 0, 0);
		MedusaRespinGame_pre MedusaRespinPlayerScr = MedusaRespinObj.GetComponent<MedusaRespinGame_pre>();
		MedusaRespinPlayerScr.InitScr(this.gameObject);
	}
	
	
	/// <summary>
	/// Same scale as the WildRose bar but raised 43 units at z = 0.
	/// </summary>
	private void InitVampireMoneyBar()
	{
		VampireMoneyObj = Instantiate(VampireMoneyPre)as GameObject;
		VampireMoneyObj.name="VampireMoneyPlayerObj";
		VampireMoneyObj.transform.parent=DiamondPlane.transform;
		VampireMoneyObj.transform.localScale=new Vector3(1.15f, 1.15f, 1);
		VampireMoneyObj.transform.localPosition=new Vector3(0, 43, 0);
		VampireMoneyPlayer_pre VampireMoneyPlayerScr = VampireMoneyObj.GetComponent<VampireMoneyPlayer_pre>();
		VampireMoneyPlayerScr.InitScr(this.gameObject);
	}
	/// <summary>
	/// Placed at the origin with z = 30 and unit scale. No layout change is made.
	/// </summary>
	private void InitSoaringEagleBar()
	{
		SoaringEagleObj = Instantiate(SoaringEaglePre)as GameObject;
		SoaringEagleObj.name="SoaringEagleObj";
		SoaringEagleObj.transform.parent=DiamondPlane.transform;
		SoaringEagleObj.transform.localScale=new Vector3(1, 1, 1);
		SoaringEagleObj.transform.localPosition=new Vector3(0, 0, 30);
		SoaringEaglePlayer_pre SoaringEaglePlayerScr = SoaringEagleObj.GetComponent<SoaringEaglePlayer_pre>();
		SoaringEaglePlayerScr.InitScr(this.gameObject);
	}
	/// <summary>
	/// Placed high, at y = 180, and scaled 1.12 in x and y.
	/// </summary>
	private void InitTwoWild()
	{
		TwoWildObj = Instantiate(TwoWildPre)as GameObject;
		TwoWildObj.name="CollectWildTwoBar";
		TwoWildObj.transform.parent=DiamondPlane.transform;
		TwoWildObj.transform.localScale=new Vector3(1.12f, 1.12f, 1);
		TwoWildObj.transform.localPosition=new Vector3(0, 180, -10);
		TwoWildScr = TwoWildObj.GetComponent<CollectWildTwoBar_pre>();
		if(TwoWildScr!=null)
		{
			TwoWildScr.InitScr(this.gameObject);
		}
	}
	/// <summary>
	/// Only a local reference is kept, so this class cannot reach the ReSpinNew bar after creation.
	/// </summary>
	private void InitReSpinNew()
	{
		GameObject TempObj = Instantiate(ReSpinNewPre)as GameObject;
		TempObj.name="ReSpinNewBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localScale=new Vector3(1.12f, 1.12f, 1);
		TempObj.transform.localPosition=new Vector3(0,40,-10);
		ReSpinNew_pre TempScr=TempObj.GetComponent<ReSpinNew_pre>();
		if(TempScr!=null)
		{
			TempScr.InitScr(this.gameObject);
		}
	}
	/// <summary>
	/// InitScr is only called when the prefab carries OnlyWildTwoBar_pre.
	/// </summary>
	private void InitOnlyWildTwo()
	{
		OnlyTwoWildObj = Instantiate(OnlyTwoWildPre)as GameObject;
		OnlyTwoWildObj.name="OnlyWildTwoBar";
		OnlyTwoWildObj.transform.parent=DiamondPlane.transform;
		OnlyTwoWildObj.transform.localScale=new Vector3(1, 1, 1);
		OnlyTwoWildObj.transform.localPosition=new Vector3(0,0,-30);
		OnlyTwoWildScr = OnlyTwoWildObj.GetComponent<OnlyWildTwoBar_pre>();
		if(OnlyTwoWildScr!=null)
		{
			OnlyTwoWildScr.InitScr(this.gameObject);
		}
	}
	/// <summary>
	/// Built together with InitAllTopCollect for the "ALLTopCollect" setting. MoveBarScr keeps the
	/// component.
	/// </summary>
	private void InitMoveBar()		
	{
		MoveBarObj = Instantiate(MoveBarPre)as GameObject;
		MoveBarObj.name="MoveBarObj";
		MoveBarObj.transform.parent=DiamondPlane.transform;
		MoveBarObj.transform.localScale=new Vector3(1.1f, 1.1f, 1.1f);
		MoveBarObj.transform.localPosition=new Vector3(0, 45, -30);
		MoveBarScr = MoveBarObj.GetComponent<MoveBar_pre>();
		if(MoveBarScr!=null)
		{
			MoveBarScr.InitScr(this.gameObject);
		}
	}
	/// <summary>
	/// Built whenever OnceJackPotBarOpen is non-zero, at z = -18 in front of the plane.
	/// </summary>
	private void InitOnceJackpotBar()
	{
		OnceJackpotObj = Instantiate(OnceJackpotBar)as GameObject;
		OnceJackpotObj.name="OnceJackpotBarObj";
		OnceJackpotObj.transform.parent=DiamondPlane.transform;
		OnceJackpotObj.transform.localScale=new Vector3(1, 1, 1);
		OnceJackpotObj.transform.localPosition=new Vector3(0,0,-18);
		OnceJackpotScr = OnceJackpotObj.GetComponent<OnceJackPotBar_pre>();
		if(OnceJackpotScr!=null)
		{
			OnceJackpotScr.InitScr(this.gameObject);
		}
	}
	
	/// <summary>
	/// Scaled 1.2 to match the smaller 0.8 layout that InitAllTopCollect2 gives RewardFatherTf.
	/// </summary>
	private void InitCollectIconJackPotBar()
	{
		CollectIconJackPotObj = Instantiate(CollectIconJackPotBar)as GameObject;
		CollectIconJackPotObj.name="CollectIconJackPotBarObj";
		CollectIconJackPotObj.transform.parent=DiamondPlane.transform;
		CollectIconJackPotObj.transform.localScale=new Vector3(1.2f, 1.2f, 1);
		CollectIconJackPotObj.transform.localPosition=new Vector3(0,0,-18);
		CollectIconJackPotScr = CollectIconJackPotObj.GetComponent<CollectIconJackPotBar_pre>();
		if(CollectIconJackPotScr!=null)
		{
			CollectIconJackPotScr.InitScr(this.gameObject);
		}
	}

	/// <summary>
	/// Shrinks the layout like InitAllTopCollect, then creates the title. OneJackPotScr is stored
	/// so SetAllJackpotStatus can toggle it.
	/// </summary>
	private void InitOneJackPot()
	{
		RewardFatherTf.localPosition=new Vector3(0, -36, 0);
		RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);

		GameObject TempObj = Instantiate(OneJackPotPre)as GameObject;
		TempObj.name="OneJackPot";
		// Setting transform.parent keeps world position, rotation and scale. The scale set under
		// DiamondPlaneFather therefore carries over as a world scale when the object moves to
		// DiamondPlane, and DiamondPlane is its final parent.
		TempObj.transform.parent=DiamondPlaneFather;
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(20, 50, -18);
		OneJackPotScr = TempObj.GetComponent<OneJackPotBar_pre>();
		if(OneJackPotScr!=null)
		{
			OneJackPotScr.InitOneJackPot();
		}
	}


	/// <summary>
	/// This is the standard shrink. It sets fixed values, so calling it more than once in Start
	/// gives the same result.
	/// </summary>
	private void InitAllTopCollect()
	{
		RewardFatherTf.localPosition=new Vector3(0, -36, 0);
		RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);		
	}

	/// <summary>
	/// A deeper shrink, used only for CollectIconJackPot.
	/// </summary>
	private void InitAllTopCollect2()
	{
		RewardFatherTf.localPosition=new Vector3(0, -55, 0);
		RewardFatherTf.localScale=new Vector3(0.8f, 0.8f, 0.8f);		
	}
	/// <summary>
	/// Offsets RewardFatherTf without scaling it. Nothing in this class calls it.
	/// </summary>
	private void InitAllTopCollect3()
	{
		RewardFatherTf.localPosition=new Vector3(0, -36, 0);
		RewardFatherTf.localScale=new Vector3(1f, 1f, 1f);		
	}
	
	/// <summary>
	/// Shrinks the layout to (0,-36) with scale 0.9 for either panel type. It then creates the
	/// all-jackpot panel and, only for panel type 0, the IndiaImg overlay.
	/// </summary>
	private void InitAllJackPot()
	{
		RewardFatherTf.localPosition=new Vector3(0, -36, 0);
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType==2)
		{
			RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);
		}
        AllJackPotObj = Instantiate(AllJackPotPre) as GameObject;
		AllJackPotObj.name="AllJackPot";
		AllJackPotObj.transform.parent=DiamondPlane.transform;
		AllJackPotObj.transform.localPosition=new Vector3(0, 50, -50);
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType==0)
		{
			IndiaImgPre = LoadAndSetPrefab(IndiaImgPre, "IndiaImg");
			InitIndiaImg();
		}
		AllJackPotObj.transform.localScale=new Vector3(1, 1, 1);
		AllJackPot_pre AllJackPotScr = AllJackPotObj.GetComponent<AllJackPot_pre>();
		if(AllJackPotScr!=null)
		{
			AllJackPotScr.LabelInit();
		}
	}
	/// <summary>
	/// Animated variant: it only sets minify, so SizeChange eases the layout over frames instead of
	/// snapping it. It does nothing when no all-jackpot panel exists.
	/// </summary>
	public void SetAllJackpotStatus3(bool IfStart)
	{
		if(AllJackPotObj!=null)
		{
			if(IfStart)
			{
				minify="min";
			}
			else
			{
				minify="max";
			}
			if(IndiaImgObj!=null)
			{
				IndiaImgObj.SetActive(IfStart);
			}
			AllJackPotObj.SetActive(IfStart);
		}
	}
	/// <summary>
	/// Snaps the layout, shows or hides the jackpot panels, and rebuilds the win boxes. On hide,
	/// the ThreeFourFiveFourThree layout stays shrunk at (0,-30) with scale 0.9, while other
	/// layouts return to full size. If both panels exist, the OneJackPot branch runs second, so its
	/// layout is the one left in place.
	/// </summary>
	public void SetAllJackpotStatus(bool IfStart)
	{
		if(AllJackPotObj!=null)
		{
			if(IfStart)
			{
				RewardFatherTf.localPosition=new Vector3(0, -36, 0);
				RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);
			}
			else
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeFourFiveFourThree)
				{
					RewardFatherTf.localPosition=new Vector3(0, -30, 0);
					RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);					
				}
				else
				{
					RewardFatherTf.localPosition=new Vector3(0, 0, 0);
					RewardFatherTf.localScale=new Vector3(1, 1, 1);
				}
			}
			if(IndiaImgObj!=null)
			{
				IndiaImgObj.SetActive(IfStart);
			}
			AllJackPotObj.SetActive(IfStart);
			MySlotwin.CreateBoxNew2();
		}
		if(OneJackPotScr!=null)
		{
			if(IfStart)
			{
				RewardFatherTf.localPosition=new Vector3(0, -36, 0);
				RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);
			}
			else
			{
				RewardFatherTf.localPosition=new Vector3(0, 0, 0);
				RewardFatherTf.localScale=new Vector3(1, 1, 1);
			}
			OneJackPotScr.ActiveTitle(IfStart);
			MySlotwin.CreateBoxNew2();
		}
	}
	/// <summary>
	/// Only the ThreeFourFiveFourThree layout moves: to y = 0 on start and y = -30 on stop, with
	/// scale untouched. The win boxes are rebuilt for every layout anyway.
	/// </summary>
	public void SetAllJackpotStatus2(bool IfStart)
	{
		if(IfStart)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeFourFiveFourThree)
			{
				RewardFatherTf.localPosition=new Vector3(0, 0, 0);					
			}
		}
		else
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel==EM_SlotPanelType.ThreeFourFiveFourThree)
			{
				RewardFatherTf.localPosition=new Vector3(0, -30, 0);					
			}
		}
		MySlotwin.CreateBoxNew2();
	}

	/// <summary>
	/// The dragons bar sits at DiamondPlane's origin and is initialised through InitDragons.
	/// </summary>
	private void InitDragonsBar()
	{
		GameObject TempObj = Instantiate(DragonsPre)as GameObject;
		TempObj.name="DragonsBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,0,0);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		DragonsBar_pre TempScr=TempObj.GetComponent<DragonsBar_pre>();
		if(TempScr!=null)
		{
			TempScr.InitDragons();
		}
	}

	/// <summary>
	/// Built when V_BigIconFly equals "Jadeprincess". BigIconFlyScr keeps the component.
	/// </summary>
	private void InitBigIconFly()
	{
		BigIconFlyObj = Instantiate(BigIconFlyPre)as GameObject;
		BigIconFlyObj.name="BigIconFlyBar";
		BigIconFlyObj.transform.parent=DiamondPlane.transform;
		BigIconFlyObj.transform.localScale=new Vector3(1, 1, 1);
		BigIconFlyObj.transform.localPosition=new Vector3(0,0,-10);
		BigIconFlyScr = BigIconFlyObj.GetComponent<BigIconFly_pre>();
		if(BigIconFlyScr!=null)
		{
			BigIconFlyScr.InitScr(this.gameObject);
		}
	}
	/// <summary>
	/// Placed at z = -100, further forward than the other bars.
	/// </summary>
	private void InitTwoBirdWild()
	{
		TwoBirdWildObj = Instantiate(TwoBirdWildPre)as GameObject;
		TwoBirdWildObj.name="TwoBirdWildBar";
		TwoBirdWildObj.transform.parent=DiamondPlane.transform;
		TwoBirdWildObj.transform.localScale=new Vector3(1, 1, 1);
		TwoBirdWildObj.transform.localPosition=new Vector3(0,0,-100);
		TwoBirdWildScr = TwoBirdWildObj.GetComponent<TwoBirdWild_pre>();
		if(TwoBirdWildScr!=null)
		{
			TwoBirdWildScr.InitScr(this.gameObject);
		}
	}

	/// <summary>
	/// Built when V_AlightName is "Phoenix". It sits at z = 35.
	/// </summary>
	private void InitAlight()
	{
		AlightObj = Instantiate(AlightPre)as GameObject;
		AlightObj.name="AlightBar";
		AlightObj.transform.parent=DiamondPlane.transform;
		AlightObj.transform.localScale=new Vector3(1, 1, 1);
		AlightObj.transform.localPosition=new Vector3(0,0,35);
		AlightScr = AlightObj.GetComponent<Alight_pre>();
		if(AlightScr!=null)
		{
			AlightScr.InitScr(this.gameObject);
		}
	}
	/// <summary>
	/// JumpWild is itself the prefab field, so this instantiates the inspector or Resources object
	/// directly.
	/// </summary>
	private void InitJumpWild()
	{
		JumpWildObj = Instantiate(JumpWild)as GameObject;
		JumpWildObj.name="JumpWildBar";
		JumpWildObj.transform.parent=DiamondPlane.transform;
		JumpWildObj.transform.localScale=new Vector3(1, 1, 1);
		JumpWildObj.transform.localPosition=new Vector3(0,0,-10);
		JumpWildScr = JumpWildObj.GetComponent<JumpWild_pre>();
		if(JumpWildScr!=null)
		{
			JumpWildScr.InitScr(this.gameObject);
		}
	}

	/// <summary>
	/// Used when a scene starts during a respin. It differs from InitReSpinBarFromGame only in the
	/// init method it calls on RespinBar_pre.
	/// </summary>
	private void InitReSpinBarFromScence()
	{
		GameObject TempObj = Instantiate(RespinBar)as GameObject;
		TempObj.name="RespinBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,334,-20);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		m_RespinBarScr=TempObj.GetComponent<RespinBar_pre> ();
		if(m_RespinBarScr!=null)
		{
			m_RespinBarScr.InitRespinBarFromScence();
		}
	}
	/// <summary>
	/// Used when a respin starts during play. Both paths store the component in m_RespinBarScr,
	/// which prevents duplicates.
	/// </summary>
	private void InitReSpinBarFromGame()
	{
		GameObject TempObj = Instantiate(RespinBar)as GameObject;
		TempObj.name="RespinBar";
		TempObj.transform.parent=DiamondPlane.transform;
		TempObj.transform.localPosition=new Vector3(0,334,-20);
		TempObj.transform.localScale=new Vector3(1, 1, 1);
		m_RespinBarScr=TempObj.GetComponent<RespinBar_pre> ();
		if(m_RespinBarScr!=null)
		{
			m_RespinBarScr.InitReSpinBarFromGame();
		}
	}

	/// <summary>
	/// Only created for all-jackpot panel type 0. The jackpot status methods show and hide it
	/// together with AllJackPotObj.
	/// </summary>
	private void InitIndiaImg()
	{
		IndiaImgObj= Instantiate(IndiaImgPre)as GameObject;
		IndiaImgObj.name = "IndiaImgUp";
		IndiaImgObj.transform.parent=DiamondPlane.transform;
		IndiaImgObj.transform.localPosition=new Vector3(0, 71, -18);
		IndiaImgObj.transform.localScale=new Vector3(1, 1, 1);
	}

	/// <summary>
	/// Does nothing if no respin bar exists.
	/// </summary>
	private void ChangeReSpinBarFromGame()
	{
        if (m_RespinBarScr != null)
        {
            m_RespinBarScr.ChangeReSpinBarFromGame();
        }
	}
	//当收到消息的时候
	public void HandleEventMsg( EM_GAMEEVENT EventId , string Parameter1 , string Parameter2 ){
		// For race events, the slot panels move right away unless the race delay is active. In
		// that case the move is deferred to Update.
		if(EventId == EM_GAMEEVENT.RaceOpenValue)
		{
			if(!m_ifDelayRace)
			{
				ChangeSlotsPanel();
			}
			else
			{
				m_ifDelayRacePanel=true;
			}
		}
		else if(EventId == EM_GAMEEVENT.HotSymbol)
		{
			// The first HotSymbol event activates and initialises the symbol view, and later
			// events just refresh it.
			if(!SymbolObj.activeSelf)
			{
				SymbolObj.SetActive(true);
				SymbolScr.InitSymbol();
			}
			else if(SymbolObj.activeSelf)
			{
				SymbolScr.ShowSymbol();
			}
		}
		else if(EventId == EM_GAMEEVENT.Respin)
		{
			// Parameter1 "1" starts a respin, "0" ends it and "2" changes the bar; other values
			// are ignored. On start, a bar is only built when V_Respin is "0" and none exists, so
			// repeated "1" events do not stack bars.
			if(Parameter1=="1")
			{
				if(m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin=="0" && m_RespinBarScr == null)
				{				
					RespinBar = LoadAndSetPrefab(RespinBar,"RespinBar");
					InitReSpinBarFromGame();
				}
				initRespinSound();
				PlayRespinSound();			
			}
			else if(Parameter1=="0")
			{
				// On end, the sound stops and the bar is destroyed. The reference is cleared so
				// the next "1" can build a fresh bar.
				StopRespinSound();
				if(m_RespinBarScr!=null)
				{
					Destroy(m_RespinBarScr.gameObject);
				}
				m_RespinBarScr = null;
			}
			else if(Parameter1=="2")
			{
				// Unity's bool conversion treats a destroyed component as false as well as null.
				if(m_RespinBarScr)
				{					
					ChangeReSpinBarFromGame();
				}
			}
		}
		else if(EventId == EM_GAMEEVENT.EndFreeSpin)
		{
			if(Parameter1=="0")//单局结束
			{
				// After a single free spin, the title and time bar are hidden while spins remain.
				CheckNeedChangeBG();
			}
			else//全局结束
			{
				// Any value other than "0" is treated as the end of the whole free-spin run.
				ResetSlotRes();
			}
		}
	}
	
	/// <summary>
	/// Play(true) runs both tweens forward and Play(false) runs them in reverse, so the panels
	/// follow the race-open state in the race DB.
	/// </summary>
	private void ChangeSlotsPanel()
	{	
		if(m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
		{
			MovePanelTween.Play(true);
			MovePanelTween2.Play(true);
		}
		else
		{
			MovePanelTween.Play(false);
			MovePanelTween2.Play(false);
		}
	}
	
	/// <summary>
	/// Only acts while free spins remain. It arms the sprite bar for Update and hides the title,
	/// restoring full size, and turns the time bar off when each exists.
	/// </summary>
	private void CheckNeedChangeBG()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum>0)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle!=0)
			{
				SpriteBarOK=true;
			}		
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle!=string.Empty && BgTitleObj!=null)
			{
				BgTitleObj.SetActive(false);
				RewardFatherTf.localPosition=new Vector3(0, 0, 0);
				RewardFatherTf.localScale=new Vector3(1f, 1f, 1);
			}
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay!=string.Empty && TimeBarObj!=null && TimeBarScr !=null)
			{
				TimeBarScr.SetTimeBarOnOff(false);
			}
		}
	}


	/// <summary>
	/// When no free spins remain and a time bar is configured, it asks the slots DB through
	/// F_TimeBarServer.
	/// </summary>
	private void CheckNeedChangeBG2()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum<=0)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay!=string.Empty)
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.F_TimeBarServer();
			}
		}
	}

	/// <summary>
	/// Reverses CheckNeedChangeBG once free spins reach zero. It shows the title again with the
	/// shrunk (0,-36) layout at scale 0.9 and switches the time bar back on.
	/// </summary>
	private void ResetSlotRes()
	{
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum<=0)
		{
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_BgTitle!=string.Empty && BgTitleObj!=null)
			{
				BgTitleObj.SetActive(true);
				RewardFatherTf.localPosition=new Vector3(0, -36, 0);
				RewardFatherTf.localScale=new Vector3(0.9f, 0.9f, 0.9f);
			}
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarPlay!=string.Empty && TimeBarObj!=null && TimeBarScr !=null)
			{
				TimeBarScr.SetTimeBarOnOff(true);
			}
		}
	}
	/// <summary>
	/// 准备资源
	/// </summary>
	private void initRespinSound(){
		// The clip is looked up by the current mission's name and the key "ReSpin". It is cached,
		// so only the first respin queries the resource pack, and it stays null if the pack has no
		// such clip.
		string BookName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_RespinAudio == null) {

			if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(BookName,"ReSpin")!=null)
			{
				m_RespinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(BookName,"ReSpin");
			}
			else
			{
				m_RespinAudio =null;
			}
		}
	}
	/// <summary>
	/// 播放Respin音源
	/// </summary>
	private void PlayRespinSound(){
		// Plays only when the effects setting is non-zero. The true argument asks for a looping
		// source, which is kept so it can be stopped later.
		if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0)
		{
			m_RespinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RespinAudio,true);
		}
	}
	/// <summary>
	/// 停止播放Respin音源
	/// </summary>
	private void StopRespinSound(){
		// Stops only a source that exists and is still playing, so an end-of-respin event without
		// sound does nothing here.
		if(m_RespinSource != null && m_RespinSource.isPlaying){
			m_RespinSource.Stop();
		}
	}
}
