/*
 * Runs the slot game's control bar. It enables and disables the spin, bet, buy, mission and
 * setting buttons, drives auto-spin sessions, and animates the coin and win labels toward their
 * new totals. Game events registered in Start all arrive in HandleEventMsg. Most timing runs in
 * Update through pairs of flag and accumulator fields that add up Time.deltaTime until a limit and
 * then fire a one-shot action. A manual spin goes from OnClickSpin (press) through Update's hold
 * timer to OnClickSpinRelease, then to ShortPressSpin and StartSpin on the active reel panel.
 * Gold, bets and free-spin and respin counts live in m_ControlMgr.m_DBMgr, which this class both
 * reads and writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameConsole_pre : ViewBase, EventHandler
{
	public GameView GameViewObj;

	public UILabel FirstBuyLable;

	public GameObject FirstBuyObj;

	public GameObject AutoSpinEff;

	public AudioClip CanBack;

	public AudioClip CanNotBack;

	public GameObject PlayTablePanel;

	public GameObject Playtable;

	public GameObject BackScence;

	public GameObject NoRaceBackScence;

	public UISprite BackScenceSprite;

	public UISprite NoRaceBackScenceSprite;

	public GameObject BtnDouble;

	public GameObject noMoneyRed;

	public GameObject ActivityBuyButton;

	public GameObject NotActivityBuyButton;

	public UILabel BetTitle;

	public GameObject MaxBetEff;

	public SlotsWinLineMgr SlotsWinLineMgr;

	public SlotsRewardMgr SlotsRewardMgr;

	public Slots_5_3Pre Slots_5_3Pre;

	public Slots_5_3Pre Slots_5_4Pre;

	public Slots_5_3Pre Slots_3_4_5Pre;

	public Slots_5_3Pre Slots_3_3_3Pre;

	public GameObject NoviceTipsActiveObj;

	public NoviceTipsGame_pre NoviceTipsObj;

	public PropPanel_pre SlotPropPanel;

	public UILabel PlayLine;

	public UILabel GoldNum;

	public UILabel Bet;

	public UILabel TotalBet;

	public UILabel WinNum;

	public UIButtonScale SpinButtonScale;

	public BoxCollider SpinBox;

	public BoxCollider SpinBox2;

	public BoxCollider SpinBox3;

	public UISprite SpinBG;

	public GameObject SpinObj;

	public GameObject AutoObj;

	public GameObject StopObj;

	public BoxCollider AddBox;

	public UISprite AddBG;

	public UISprite FastClick;

	public BoxCollider MaxBetBox;

	public UISprite MaxBetBG;

	public UISprite MaxClick;

	public BoxCollider MinBox;

	public UISprite MinBG;

	public BoxCollider BuyFristBox;

	public BoxCollider BuyBox;

	public BoxCollider MissionBox;

	public BoxCollider SettingBox;

	public BoxCollider PlayTableBox;

	public UISprite PlayTableBG;

	public BoxCollider PlayTableBox2;

	public UISprite PlayTableBG2;

	public ScenceAddCoins_pre AddCoinAnim;

	public NoviceTipsGame_pre NoviceTipScr;

	public UISprite Auto500Pic;

	public UISprite Auto100Pic;

	public UISprite Auto50Pic;

	public UISprite Auto10Pic;

	public UISprite Auto5Pic;

	public GameObject AutoSpinPlane;

	public UILabel AutoSpinNum;

	public TweenAlpha EffPreAlpha;

	public TweenScale EffPreScale;

	public UILabel MoveGoldNum;

	public GameObject GoleNumFather;

	public GameObject BuyEff;

	public GameObject InfoNotice;

	public GameObject Eff;

	public GameObject PropDoubleEff;

	public GameObject PropDoubleFather;

	public GameObject Hand;

	/// <summary>
	/// Seconds left after a tutorial spin before Update requests the result with F_RandFromServer.
	/// It is decremented but never restored here, so once it is spent, later tutorial spins fire on
	/// the first Update.
	/// </summary>
	private float m_noviceTipsTime = 4f;

	/// <summary>
	/// Set by a tutorial spin. The next CanSpin then adds the last win straight onto the coin label
	/// and arms the OnSpinOK callback.
	/// </summary>
	private bool m_ifNoviceTips;

	/// <summary>
	/// Set on every spin start. A Medusa respin only calls Openjihuo once this is true.
	/// </summary>
	private bool m_ifNoviceTips2;

	private bool m_noviceTipsStart;

	/// <summary>
	/// Coins per second for the coin label count-up; the sign follows the direction.
	/// StartGoldChange and several event handlers recompute it, and a shown big win multiplies it
	/// by 5.
	/// </summary>
	private long m_GoldChangeSpeed = 500L;

	/// <summary>
	/// True while Update is moving the coin label toward m_newGoldNum.
	/// </summary>
	private bool m_StartChange;

	/// <summary>
	/// True while a spin is running or controls are locked. ChangeBtnState enables the controls
	/// from its negation, and ShortPressSpin and the bet buttons ignore input while it is set.
	/// </summary>
	private bool m_isSpinRoll;

	/// <summary>
	/// True while Update counts the win label from m_ChangeWinNum up to m_NewWinNum.
	/// </summary>
	private bool m_IsWinChange;

	/// <summary>
	/// Raised when the free-spin cooldown expires. Update then waits V_WaitFreeSpinTime more before
	/// calling StartFreeSpin.
	/// </summary>
	private bool m_ISCanNextFreeSpin;

	/// <summary>
	/// One-shot request. The next StartGoldChange with a positive change consumes it to play the
	/// add-coin animation and the floating "+N" label.
	/// </summary>
	private bool m_IsNeedAddCoinAnim;

	/// <summary>
	/// Coin value currently shown in GoldNum. It can be negative, and ShowGoldChange then prints
	/// "$0".
	/// </summary>
	private long m_GoldNum;

	/// <summary>
	/// Target coin value that the count-up stops at.
	/// </summary>
	private long m_newGoldNum;

	/// <summary>
	/// Signed distance from the shown value to the target, used to pick the count speed.
	/// </summary>
	private long m_ChangeGoldNum;

	/// <summary>
	/// Running coin accumulator advanced each frame. m_GoldNum is copied from it.
	/// </summary>
	private long m_ChangeingGold;

	/// <summary>
	/// Count direction: true counts up and stops at or above the target, false counts down and
	/// stops at or below it.
	/// </summary>
	private bool m_NewGoldAddNum;

	/// <summary>
	/// Win value currently shown in WinNum. Zero or less shows an empty label.
	/// </summary>
	private long m_winNum;

	/// <summary>
	/// Target win value for the win count-up.
	/// </summary>
	private long m_NewWinNum;

	/// <summary>
	/// Running win accumulator. It always counts up from zero.
	/// </summary>
	private long m_ChangeWinNum;

	/// <summary>
	/// Seconds after a StartSpin event before the win label is cleared and the coins are resynced.
	/// </summary>
	private float m_WinStayCount = 1f;

	private bool m_ShowAllWinNum;

	private float m_WinTimeCount;

	/// <summary>
	/// Win label coins per second. Each win count-up recomputes it.
	/// </summary>
	private long m_WinChangeSpeed = 400L;

	/// <summary>
	/// Extra wait in seconds between the end of the free-spin cooldown and the next free spin.
	/// </summary>
	public float V_WaitFreeSpinTime = 0.3f;

	private float m_WaitFreeSpinTimeGo;

	/// <summary>
	/// Free-spin cooldown timer state. m_FreeSpinCoolTime is set per round by CanSpin, to 0.1 s
	/// normally or to a win display time for Medusa respins.
	/// </summary>
	private bool m_IfFreeSpinCool;

	private float m_FreeSpinCoolTime = 0.1f;

	private float m_FreeSpinCoolGo;

	/// <summary>
	/// Delays the coin resync after a GoldChangeSpec event by m_IfDelayoldNumTime seconds.
	/// </summary>
	private bool m_IfDelayoldNum;

	private float m_IfDelayoldNumTime = 0.5f;

	private float m_IfDelayoldNumGo;

	/// <summary>
	/// Gap before the next auto spin. SpinEndShowWinRule2 sets m_AutoSpinTime from the win size,
	/// m_AutoSpinCoolTime is the short gap and m_AutoSpinCoolTimeLong is the fallback.
	/// </summary>
	private bool m_IfAutoSpinGo;

	private float m_AutoSpinGo;

	private float m_AutoSpinTime = 3f;

	private float m_AutoSpinCoolTime = 0.2f;

	private float m_AutoSpinCoolTimeLong = 3f;

	/// <summary>
	/// After a level-up or race-end bonus, Update waits m_addCoinAnim seconds and then sends
	/// AddCoinAnimEnd.
	/// </summary>
	private float m_addCoinAnimCount;

	private float m_addCoinAnim = 2f;

	private bool m_ifAddCoinAnimStart;

	/// <summary>
	/// Sprite names set on the button backgrounds. Update and OnClickSpinRelease compare
	/// SpinBG.spriteName with m_CanSpin and m_CanAutoSpin, so these strings also serve as the spin
	/// button's state.
	/// </summary>
	private string m_CanSpin = "UISpin";

	private string m_SpinStop = "UISpinStop";

	private string m_NotSpin = "UISpinStop";

	private string m_FreeSpinCanSpin = "UISpin";

	private string m_CanAutoSpin = "AutoStop";

	private string m_NotAutoSpin = "AutoSpinNot";

	private string m_CanMaxBet = "MaxBet";

	private string m_NotMaxBet = "MaxBet";

	private string m_CanAdd = "add";

	private string m_NotAdd = "addNot";

	private string m_CanMin = "minus";

	private string m_NotMin = "minusNot";

	private string m_CanBuy = "buy_icon";

	private string m_NotBuy = "NotBuyIcon";

	private string m_CanPlayTable = "PlayTable";

	private string m_NotPlayTable = "PlayTableGray";

	/// <summary>
	/// Loop clip for reel spinning and the source playing it. The source is kept so later calls can
	/// Play, Stop, Pause or change its volume.
	/// </summary>
	private AudioClip m_SpinAudio;

	public AudioSource m_SpinSource;

	/// <summary>
	/// After a spin in normal play, waits m_spiningTime seconds and then requests the result from
	/// the server. The wait is held while a jackpot is playing or collecting.
	/// </summary>
	private float m_spiningTime = 1f;

	private float m_spiningTimeGo;

	private bool m_ifSpining;

	/// <summary>
	/// Tutorial only: seconds after the coin update before NoviceTipScr.OnSpinOK is called.
	/// </summary>
	private float m_onSpinOKTime = 2f;

	private float m_onSpinOKTimeGo;

	private bool m_onSpinOK;

	public AudioClip m_SpinAudioEff;

	public AudioClip m_AutoSpinAudioEff;

	private AudioClip m_PlusBtnAudio;

	private AudioClip m_MinusBtnAudio;

	private AudioClip m_FreeSpinAudio;

	/// <summary>
	/// Looping free-spin, background and free background sources. PlaySpinEff fills them, and
	/// SpinSound and StartSpin set their volume.
	/// </summary>
	private AudioSource m_FreeSpinSource;

	private AudioClip m_BGSoundAudio;

	private AudioSource m_BGSoundSource;

	private AudioClip m_BGFreeAudio;

	private AudioSource m_BGFreeSource;

	/// <summary>
	/// After a diamond bonus, waits m_StartDiaBonusTime seconds and then sends DiamondBonusEnd.
	/// </summary>
	private bool m_IfStartDiaBonus;

	private float m_StartDiaBonusTime = 4f;

	private float m_StartDiaBonusTimeGo;

	/// <summary>
	/// Hold timer for the spin button. At m_StartPressSpinTime2 (0.3 s) the auto-spin effect shows,
	/// and at m_StartPressSpinTime (2.2 s) the press turns into an auto-spin request.
	/// </summary>
	private bool m_IfStartPressSpin;

	private float m_StartPressSpinTime = 2.2f;

	private float m_StartPressSpinTimeGo;

	private float m_StartPressSpinTime2 = 0.3f;

	/// <summary>
	/// Set when the hold reaches the long-press limit, so the release handler starts auto spin
	/// instead of a single spin.
	/// </summary>
	private bool m_IfAutoSpin;

	/// <summary>
	/// True while an auto-spin session keeps starting spins by itself.
	/// </summary>
	private bool m_IfAutoSpinGoing;

	/// <summary>
	/// One-frame handoff from the auto-spin timer to StartNextAutoSpin.
	/// </summary>
	private bool m_IfStartNextAutoSpin;

	/// <summary>
	/// Auto spin was stopped while a spin was still running. That spin finishes, and then the
	/// controls are restored.
	/// </summary>
	private bool m_IfAutoSpinLastTime;

	/// <summary>
	/// One-frame handoff that makes Update call ChangeStopAutoSpinState after the last auto spin.
	/// </summary>
	private bool m_IfAutoSpinLastTimeEnd;

	public GameObject BuyEffect;

	/// <summary>
	/// True after a manual spin starts in normal play without auto spin. A second press then stops
	/// the reels through the SpinStop event.
	/// </summary>
	private bool m_CanStop;

	/// <summary>
	/// Set by FreeSpinClickSpinStart. The next free-spin press then sends FreeSpinClickSpin, once.
	/// </summary>
	private bool m_IfFreeSpinClickSpin;

	/// <summary>
	/// Spin-sound delay after SpinEnd. At m_DelayPauseAll minus 2 s it sends SpinSound "3" (volume
	/// 0.3). At m_DelayPauseAll it sends "10" (volume 1.0) and pauses the spin loop.
	/// </summary>
	private bool m_DelayPause;

	private bool m_DelayPause3;

	private float m_DelayPauseGo;

	private float m_DelayPauseAll = 3f;

	/// <summary>
	/// One-time wait of m_DelayPauseAll2 seconds after Start before the background music begins.
	/// </summary>
	private bool m_DelayPause2;

	private float m_DelayPauseGo2;

	private float m_DelayPauseAll2 = 4f;

	/// <summary>
	/// During the first tutorial entry, toggles m_StartNotClickBool every m_NotClickSpinAll seconds
	/// until the player presses spin.
	/// </summary>
	private bool m_StartNotClickSpin;

	private bool m_StartNotClickBool;

	private float m_NotClickSpinGo;

	private float m_NotClickSpinAll = 5f;

	public GameObject BackHomenObj;

	/// <summary>
	/// Counts spins during the new tutorial. At 3 or more, CanSpin shows BackHomenObj, and the next
	/// spin hides it and resets the count.
	/// </summary>
	private int m_SpinTimes;

	private bool m_ClickFast;

	private AudioClip m_AudioMan;

	/// <summary>
	/// Bars found by name when needed and kept for the collect-wild steps.
	/// </summary>
	private CollectWildTwoBar_pre CollectWildTwoBarObj;

	private OnlyWildTwoBar_pre OnlyWildTwoBar;

	/// <summary>
	/// Delay before SpinEndShowWinRule2 when a prompt may follow the round: the win-tier display
	/// time plus 1 s, or 0.1 s.
	/// </summary>
	private float checkTime;

	/// <summary>
	/// First-buy countdown as a TimeSpan and its "hh:mm:ss" text.
	/// </summary>
	private TimeSpan ts;

	private string lastTime = "00:00:00";

	/// <summary>
	/// Multiplier on the bet for the money-not-enough test. At 1, the check is whether the points
	/// are below one bet.
	/// </summary>
	public float testSpinS = 1f;

	/// <summary>
	/// Awake runs before any Start. With V_NoviceTips 0, the tutorial overlay is switched on and
	/// initialised first.
	/// </summary>
	private void Awake()
	{
		safeUseDB();
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			NoviceTipsActiveObj.SetActive(true);
			NoviceTipsObj.F_Init();
		}
	}

	private void Start()
	{
		// Each event registered here is delivered to HandleEventMsg. A new case added there must
		// also be registered here.
		RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
		RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
		RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
		RegisterEventHandle(EM_GAMEEVENT.slotsInfoChangeFirst, this);
		RegisterEventHandle(EM_GAMEEVENT.FreeSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.LevelUpAddCoinAinm, this);
		RegisterEventHandle(EM_GAMEEVENT.RaceEndAddCoinAinm, this);
		RegisterEventHandle(EM_GAMEEVENT.DelayCoinsAdd, this);
		RegisterEventHandle(EM_GAMEEVENT.DiamondBonus, this);
		RegisterEventHandle(EM_GAMEEVENT.GoldChangeSpec, this);
		RegisterEventHandle(EM_GAMEEVENT.StopWinSound, this);
		RegisterEventHandle(EM_GAMEEVENT.PlayTableInfo, this);
		RegisterEventHandle(EM_GAMEEVENT.FreeSpinShowSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin, this);
		RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin2, this);
		RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdminFloat, this);
		RegisterEventHandle(EM_GAMEEVENT.Respin, this);
		RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpinStart, this);
		RegisterEventHandle(EM_GAMEEVENT.StopAutoSpinOutSide, this);
		RegisterEventHandle(EM_GAMEEVENT.SpinSound, this);
		RegisterEventHandle(EM_GAMEEVENT.AddCoin, this);
		RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBGM, this);
		RegisterEventHandle(EM_GAMEEVENT.GetBuyPropResult, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
		RegisterEventHandle(EM_GAMEEVENT.MedusaReSpinEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.CanSpin2, this);
		m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet;
		// The mini-game gain is cleared after it has been read, so it is subtracted only on this
		// entry.
		if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet > 0)
		{
			m_ControlMgr.m_DBMgr.m_RedoubleDB.V_PlayMiniGameGet = 0;
		}
		if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
		{
			BuyEffect.SetActive(true);
		}
		ShowAllInfo();
		CheckMaxBetTitle();
		CheckMinBetTitle();
		// Controls start locked. ChangeBtnState reads this flag.
		m_isSpinRoll = true;
		ChangeBtnState();
		InitScenceSpinEff();
		// Background music starts from Update once m_DelayPauseAll2 has passed.
		m_DelayPause2 = true;
		InitInStart();
		// First tutorial entry. The stored flags make this block, and its tracking event, run only
		// once.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 == 0)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_0 = 1;
			m_StartNotClickSpin = true;
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 == 0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_5 = 1;
				m_ControlMgr.m_PhoneHelper.GetEventTrack("5_FirstMission", "TutorialStepNew", "TutorialNew");
			}
		}
		else
		{
			m_StartNotClickSpin = false;
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 == 0)
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_10 = 1;
				m_ControlMgr.m_PhoneHelper.GetEventTrack("10_FirstMission", "TutorialStepNew", "TutorialNew");
			}
		}
		// Devices with IfTouchSpin get the second spin collider.
		if (m_ControlMgr.m_PhoneHelper.IfTouchSpin)
		{
			SpinBox2.gameObject.SetActive(true);
		}
		// V_SpecShowTransparent equal to 1 chooses which of the two paytable buttons is active.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpecShowTransparent == 1f)
		{
			PlayTableBox.gameObject.SetActive(true);
			PlayTableBox2.gameObject.SetActive(false);
		}
		else
		{
			PlayTableBox.gameObject.SetActive(false);
			PlayTableBox2.gameObject.SetActive(true);
		}
		AudioManEnter();
	}

	private void AudioManEnter()
	{
		// The clip is looked up again for the assignment and played once, without looping. When
		// there is none, m_AudioMan stays null.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "AudioMan") != null)
		{
			m_AudioMan = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "AudioMan");
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMan, false);
		}
		else
		{
			m_AudioMan = null;
		}
	}

	private void SoundInfo()
	{
		string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SpinSound"))
		{
			SpinBox.gameObject.GetComponent<UIButtonSound>().audioClip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SpinSound");
		}
	}

	/// <summary>
	/// With canBack false, first tells PlayTablePanel to return to the game. Then the paytable and
	/// back buttons stop sending messages, play CanNotBack and show the grey sprites. With true,
	/// the reverse.
	/// </summary>
	private void BackToScence(bool canBack)
	{
		if (canBack)
		{
			Playtable.GetComponent<UIButtonSound>().audioClip = CanBack;
			Playtable.GetComponent<UIButtonMessage>().enabled = true;
			NoRaceBackScence.GetComponent<UIButtonSound>().audioClip = CanBack;
			BackScence.GetComponent<UIButtonSound>().audioClip = CanBack;
			NoRaceBackScence.GetComponent<UIButtonMessage>().enabled = true;
			BackScence.GetComponent<UIButtonMessage>().enabled = true;
			BackScenceSprite.spriteName = "BackBtn";
			NoRaceBackScenceSprite.spriteName = "Home";
		}
		else
		{
			PlayTablePanel.SendMessage("OnClickBackToGame", SendMessageOptions.DontRequireReceiver);
			Playtable.GetComponent<UIButtonSound>().audioClip = CanNotBack;
			Playtable.GetComponent<UIButtonMessage>().enabled = false;
			NoRaceBackScence.GetComponent<UIButtonSound>().audioClip = CanNotBack;
			BackScence.GetComponent<UIButtonSound>().audioClip = CanNotBack;
			NoRaceBackScence.GetComponent<UIButtonMessage>().enabled = false;
			BackScence.GetComponent<UIButtonMessage>().enabled = false;
			BackScenceSprite.spriteName = "BackBtnNot";
			NoRaceBackScenceSprite.spriteName = "homeNot";
		}
	}

	/// <summary>
	/// Clears the cached source so the next PlaySpinEff creates a source for the new clip instead
	/// of calling Play on the old one.
	/// </summary>
	public void ChangeFreeSpinAudio(AudioClip NewFreeSpinAudio)
	{
		m_FreeSpinSource = null;
		m_FreeSpinAudio = NewFreeSpinAudio;
	}

	/// <summary>
	/// Only marks the session as running. The spin count and button state are left unchanged.
	/// </summary>
	public void StartAutoSpin()
	{
		m_IfAutoSpinGoing = true;
	}

	/// <summary>
	/// Sets both the shown and the target win, so the label jumps without a count-up.
	/// </summary>
	public void AddCoins(long result)
	{
		Debuger.Log("AddCoins:" + result);
		m_winNum = result;
		m_NewWinNum = m_winNum;
		ShowWinNum();
	}

	public void OnClickFirstBuy()
	{
		// The alert opens only while a first-buy product id exists and time remains on its
		// countdown.
		if (!(m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid == string.Empty) && m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder != 0)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FirstBuy, string.Empty, null, string.Empty, true);
		}
	}

	/// <summary>
	/// Showing needs the double game to be enabled and no auto spin running or finishing. Hiding
	/// always applies.
	/// </summary>
	private void SetDoubleGameBtn(bool Result)
	{
		if (Result)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfDoubleGame && !m_IfAutoSpinGoing && !m_IfAutoSpinLastTime)
			{
				BtnDouble.SetActive(Result);
			}
		}
		else
		{
			BtnDouble.SetActive(Result);
		}
	}

	private void InitInStart()
	{
		// Clears pending level-up, rank and spin bonuses so StartGoldChange() does not subtract
		// stale amounts from the coin target.
		m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
		m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;
		m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Clear();
		// An OpenRule above 1000 uses text 10290, otherwise 10282, with OpenRule filled into the
		// format.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule > 1000)
		{
			PlayLine.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10290), m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule);
		}
		else
		{
			PlayLine.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10282), m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.OpenRule);
		}
		// Missions with isNew 4 or 6 keep the bet buttons locked. ChangeBtnState and the other
		// state methods repeat this override after their own changes.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
		{
			MaxBetBox.enabled = false;
			AddBox.enabled = false;
			MinBox.enabled = false;
			MaxBetBG.spriteName = m_NotMaxBet;
			AddBG.spriteName = m_NotAdd;
			MinBG.spriteName = m_NotMin;
		}
	}

	/// <summary>
	/// If a delay is already running, tempTime is added to its limit. Otherwise the spin sound
	/// starts (unless money is short) and a new delay of tempTime seconds begins. For example,
	/// DelaySpin(3) followed by DelaySpin(2) during the wait gives a limit of 5 s.
	/// </summary>
	public void DelaySpin(int tempTime)
	{
		if (m_DelayPause)
		{
			m_DelayPauseAll += (float)tempTime;
			return;
		}
		if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
		{
			PlaySpinEff();
		}
		m_DelayPause = true;
		m_DelayPause3 = true;
		m_DelayPauseAll = tempTime;
	}

	/// <summary>
	/// Called by name through Invoke from the Medusa branch of CanSpin.
	/// </summary>
	private void WaitForMedusaRespin()
	{
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.MedusaReSpinTitle);
	}

	/// <summary>
	/// Parameter1 and Parameter2 are strings; events that carry amounts parse them with long.Parse
	/// or float.Parse, which throw on text that is not a number.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		switch (EventId)
		{
		case EM_GAMEEVENT.slotsInfoChange:
			// "levelup" keeps the shown gold and the collect-wild state, so the level-up bonus can
			// count up from the old value.
			if (Parameter1 == "levelup")
			{
				ShowAllInfo(true);
			}
			else
			{
				ShowAllInfo();
			}
			CheckMaxBetTitle();
			CheckMinBetTitle();
			break;
		case EM_GAMEEVENT.slotsInfoChangeFirst:
			ShowAllInfo2();
			break;
		case EM_GAMEEVENT.GetBuyPropResult:
			// A bought prop ends an auto-spin session through the same path as a manual stop.
			if (m_IfAutoSpinGoing)
			{
				StopAutoSpin();
			}
			break;
		case EM_GAMEEVENT.FreeSpinClickSpinStart:
			m_IfFreeSpinClickSpin = true;
			break;
		case EM_GAMEEVENT.SpinSound:
		{
			// Parameter1 is the volume times ten: "3" gives 0.3. While the big-win object exists,
			// only "0.5" is applied, which gives 0.05.
			GameObject gameObject = GameObject.Find("BigWinNew(Clone)");
			if (gameObject && Parameter1 != "0.5")
			{
				break;
			}
			if (m_SpinSource != null)
			{
				m_SpinSource.volume = float.Parse(Parameter1) / 10f;
			}
			if (m_FreeSpinSource != null)
			{
				m_FreeSpinSource.volume = float.Parse(Parameter1) / 10f;
			}
			if (m_BGSoundSource != null)
			{
				m_BGSoundSource.volume = float.Parse(Parameter1) / 10f;
			}
			if (m_BGFreeSource != null)
			{
				m_BGFreeSource.volume = float.Parse(Parameter1) / 10f;
			}
			break;
		}
		// The round has ended. The branches choose how the next spin starts: a free spin, a
		// ReSpinNew or Medusa respin, a V_Respin respin, or a normal unlock.
		case EM_GAMEEVENT.CanSpin:
			// With free spins left in normal play, the controls stay locked and the cooldown runs.
			// That is 0.1 s, then V_WaitFreeSpinTime (0.3 s), then StartFreeSpin. The tutorial
			// unlocks instead.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
			{
				m_FreeSpinCoolTime = 0.1f;
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
				{
					m_isSpinRoll = false;
				}
				else
				{
					m_isSpinRoll = true;
					m_IfFreeSpinCool = true;
				}
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HasMedusaRespin)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
				{
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
					{
						m_isSpinRoll = false;
					}
					else
					{
						m_isSpinRoll = true;
						m_IfFreeSpinCool = true;
						// Medusa respins wait for the win display: the tier time plus 3 s, or 5 s
						// for other cases. The title event fires 2 s before the cooldown ends. For
						// example, a V_SmallWinTime of 2 gives a 5 s cooldown and the title at 3
						// s.
						if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.HasMedusaRespin)
						{
							if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
							{
								switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
								{
								case EM_WinRewardAudioStyle.tinyWin:
									m_FreeSpinCoolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 3f;
									break;
								case EM_WinRewardAudioStyle.tinytinyWin:
									m_FreeSpinCoolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + 3f;
									break;
								case EM_WinRewardAudioStyle.smallsmallWin:
									m_FreeSpinCoolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + 3f;
									break;
								case EM_WinRewardAudioStyle.midmidWin:
									m_FreeSpinCoolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + 3f;
									break;
								case EM_WinRewardAudioStyle.midWin:
									m_FreeSpinCoolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 3f;
									break;
								case EM_WinRewardAudioStyle.smallWin:
									m_FreeSpinCoolTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 3f;
									break;
								default:
									m_FreeSpinCoolTime = 5f;
									break;
								}
							}
							else
							{
								m_FreeSpinCoolTime = 5f;
							}
							if (m_ifNoviceTips2)
							{
								GameObject.Find("MedusaRespinGameObj").GetComponent<MedusaRespinGame_pre>().Openjihuo();
							}
							Invoke("WaitForMedusaRespin", m_FreeSpinCoolTime - 2f);
						}
						else
						{
							m_FreeSpinCoolTime = 0.1f;
						}
					}
				}
				else
				{
					// No respins left: unlock. The first time in normal play, the info notice is
					// shown and remembered through V_InfoNotice.
					m_isSpinRoll = false;
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
					{
						if (InfoNotice)
						{
							InfoNotice.SetActive(true);
						}
						m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
					}
				}
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
				{
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
					{
						m_isSpinRoll = false;
					}
					else
					{
						m_isSpinRoll = true;
						m_IfFreeSpinCool = true;
					}
				}
				else
				{
					m_isSpinRoll = false;
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
					{
						if (InfoNotice)
						{
							InfoNotice.SetActive(true);
						}
						m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
					}
				}
			}
			else
			{
				// Normal round: both wild-change flags are reset to "1" before unlocking.
				m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim = "1";
				m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon = "1";
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0 && m_SpinTimes >= 3)
				{
					BackHomenObj.SetActive(true);
				}
				m_isSpinRoll = false;
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1 && m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice == 0)
				{
					if (InfoNotice)
					{
						InfoNotice.SetActive(true);
					}
					m_ControlMgr.m_DBMgr.m_SettingDB.V_InfoNotice = 1;
				}
			}
			// In the tutorial, the last win is added onto the shown coins and OnSpinOK is queued.
			// Otherwise the coins count to the stored total.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0 && m_ifNoviceTips)
			{
				m_onSpinOK = true;
				StartGoldChange(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
			}
			else
			{
				StartGoldChange();
			}
			// A nonzero V_GetScoreNumTemp skips the win animation for this round and is cleared.
			if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
			{
				if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
				{
					// A shown big win makes the win label jump to its final value and the coin
					// count run five times faster.
					if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
					{
						m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
						if (m_NewWinNum != m_winNum)
						{
							m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
							ShowWinNum();
						}
						m_GoldChangeSpeed *= 5;
					}
					else if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonusStart)
					{
						WinNumChange();
					}
				}
			}
			else
			{
				m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp = 0;
			}
			// The pause before the end-of-round rule is the win tier's display time plus 1 s, or
			// 0.1 s for wins outside the listed tiers.
			switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
			{
			case EM_WinRewardAudioStyle.tinyWin:
				checkTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1f;
				break;
			case EM_WinRewardAudioStyle.tinytinyWin:
				checkTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + 1f;
				break;
			case EM_WinRewardAudioStyle.smallsmallWin:
				checkTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + 1f;
				break;
			case EM_WinRewardAudioStyle.midmidWin:
				checkTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + 1f;
				break;
			case EM_WinRewardAudioStyle.midWin:
				checkTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 1f;
				break;
			case EM_WinRewardAudioStyle.smallWin:
				checkTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 1f;
				break;
			default:
				checkTime = 0.1f;
				break;
			}
			// When a rate prompt or a pending random activity may appear and no auto spins are
			// queued, the rule runs after checkTime. Otherwise it runs now.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins != 0 && m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0)
			{
				Invoke("SpinEndShowWinRule2", checkTime);
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.M_RandomActivityType != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce && m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum <= 0)
			{
				Invoke("SpinEndShowWinRule2", checkTime);
			}
			else
			{
				SpinEndShowWinRule2();
			}
			break;
		case EM_GAMEEVENT.CanSpin2:
			SpinEndShowWinRule2();
			break;
		// The next free spin starts at once, and then the coins are synced to the stored total.
		case EM_GAMEEVENT.FreeSpin:
			StartFreeSpin();
			StartGoldChange();
			if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
			{
				m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
				if (m_NewWinNum != m_winNum)
				{
					m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
					ShowWinNum();
				}
				m_GoldChangeSpeed *= 5;
			}
			else
			{
				WinNumChange();
			}
			break;
		// A spin is starting. Collect-wild leftovers are cleared, and whether this spin runs
		// during free spins is recorded.
		case EM_GAMEEVENT.StartSpin:
			CollectClean();
			m_ControlMgr.m_DBMgr.m_slotsDB.RandomActivityOnce = true;
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = true;
			}
			else
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinInFreeSpin = false;
			}
			// In V_Respin mode the spin sound starts only when no respins remain. Otherwise it
			// starts whenever money is enough.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum <= 0 && !m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
				{
					PlaySpinEff();
				}
			}
			else if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough)
			{
				PlaySpinEff();
			}
			m_ControlMgr.m_DBMgr.m_RedoubleDB.V_IsPlayedMiniGame = false;
			m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow = false;
			// Any running win count jumps to its target. Update then clears the label and resyncs
			// the coins after m_WinStayCount.
			m_winNum = m_NewWinNum;
			if (m_IsWinChange)
			{
				ShowWinNum();
				m_IsWinChange = false;
			}
			m_ShowAllWinNum = true;
			break;
		// The reels have stopped. The stop button goes back to a locked spin button, and the
		// spin-sound delay gets its limit.
		case EM_GAMEEVENT.SpinEnd:
			if (m_ControlMgr.m_DBMgr.m_slotsDB.OnlySpinPlaySound == "true")
			{
				StopSpinEff();
			}
			PlayStartChWildEff();
			if (m_SpinAudio != null && m_SpinAudio.name == "RespinNewBg" && m_SpinSource != null)
			{
				m_SpinSource.Stop();
			}
			if (m_CanStop)
			{
				Debuger.Log("m_CanStop = false");
				m_CanStop = false;
				SpinBox.enabled = false;
				SpinBox2.enabled = false;
				SpinBox3.enabled = true;
				SpinBG.spriteName = m_NotSpin;
				SpinObj.SetActive(true);
				StopObj.SetActive(false);
				AutoObj.SetActive(false);
			}
			// The sound delay is 8 s in most cases and 5 s when V_NoWin is "0" with reward style
			// 0. A diamond bar already collected, a jackpot, or a reveal leaves the delay off.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NoWin == "0")
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle != 0)
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName != string.Empty)
					{
						if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGetDiamond)
						{
							m_DelayPause = true;
							m_DelayPause3 = true;
							m_DelayPauseGo = 0f;
							m_DelayPauseAll = 8f;
						}
					}
					else if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_JackPotValue && !m_ControlMgr.m_DBMgr.m_slotsDB.V_IfReveal)
					{
						m_DelayPause = true;
						m_DelayPause3 = true;
						m_DelayPauseGo = 0f;
						m_DelayPauseAll = 8f;
					}
				}
				else
				{
					m_DelayPause = true;
					m_DelayPause3 = true;
					m_DelayPauseGo = 0f;
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
					{
						m_DelayPauseAll = 5f;
					}
					else
					{
						m_DelayPauseAll = 5f;
					}
				}
			}
			else
			{
				m_DelayPause = true;
				m_DelayPause3 = true;
				m_DelayPauseGo = 0f;
				m_DelayPauseAll = 8f;
			}
			break;
		case EM_GAMEEVENT.slotsResultOk:
			// Short on money: auto spin is stopped at once, without a last spin, and the sound
			// stops. Otherwise a stoppable spin turns its button into the stop button.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NotEnoughMoney)
			{
				MoneyNotEnoughInAutoSpin();
				StopSpinEff();
			}
			else if (m_CanStop)
			{
				SpinBox.enabled = true;
				SpinBox2.enabled = true;
				SpinBox3.enabled = false;
				SpinBG.spriteName = m_SpinStop;
				SpinObj.SetActive(false);
				StopObj.SetActive(true);
			}
			break;
		case EM_GAMEEVENT.EndFreeSpin:
			if (Parameter1 == "1")
			{
				StopFreeSpinBGEff();
				StopSpinEff();
			}
			break;
		case EM_GAMEEVENT.EndFreeSpinStart:
			StopFreeSpinBGEff();
			StopSpinEff();
			break;
		case EM_GAMEEVENT.OnlyAddCoinAdmin:
			// Parameter1 is the amount and Parameter2 "true" also starts the win count. The speed
			// set after StartGoldChange replaces its own. Half the amount per second gives a 2 s
			// count, so 10,000 coins run at 5,000 per second.
			if (Parameter2 == "true")
			{
				m_IsNeedAddCoinAnim = true;
				WinNumChange2(long.Parse(Parameter1));
			}
			StartGoldChange(long.Parse(Parameter1));
			m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1));
			break;
		case EM_GAMEEVENT.OnlyAddCoinAdmin2:
			// Same as above, but the animation is always requested, and the win label counts only
			// when Parameter2 is "false".
			m_IsNeedAddCoinAnim = true;
			StartGoldChange(long.Parse(Parameter1));
			m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1));
			if (Parameter2 == "false")
			{
				WinNumChange2(long.Parse(Parameter1));
			}
			break;
		case EM_GAMEEVENT.OnlyAddCoinAdminFloat:
		{
			// The animation is played directly and the request flag cleared, so StartGoldChange
			// does not play it a second time.
			m_IsNeedAddCoinAnim = false;
			if (Parameter2 == "0")
			{
				AddCoinAnim.F_StartPlay();
			}
			else
			{
				AddCoinAnim.F_StartPlay();
			}
			EffPreAlpha.Reset();
			EffPreAlpha.enabled = true;
			EffPreScale.Reset();
			EffPreScale.enabled = true;
			long num2 = long.Parse(Parameter1);
			MoveGoldNum.text = "+" + num2.ToString("n0");
			GoleNumFather.SetActive(true);
			StartGoldChange(long.Parse(Parameter1));
			m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(long.Parse(Parameter1));
			WinNumChange2(long.Parse(Parameter1));
			break;
		}
		case EM_GAMEEVENT.DelayCoinsAdd:
			// Both counts are set to cover their full amount in about 10 s. For example, a 50,000
			// coin change runs at 5,000 per second.
			m_GoldChangeSpeed = m_ChangeGoldNum / 10;
			m_WinChangeSpeed = m_NewWinNum / 10;
			break;
		case EM_GAMEEVENT.AddCoin:
			// Like AddCoins: the win label jumps to the parsed amount.
			m_winNum = long.Parse(Parameter1);
			m_NewWinNum = m_winNum;
			ShowWinNum();
			break;
		case EM_GAMEEVENT.FreeSpinShowSpin:
			// Only the exact string " true", with its leading space, enables the spin button. Any
			// other value locks it.
			if (Parameter1 == " true")
			{
				SpinBox.enabled = true;
				SpinBox2.enabled = true;
				SpinBox3.enabled = false;
				SpinBG.spriteName = m_FreeSpinCanSpin;
			}
			else
			{
				SpinBox.enabled = false;
				SpinBox2.enabled = false;
				SpinBox3.enabled = true;
				SpinBG.spriteName = m_NotSpin;
			}
			SpinObj.SetActive(true);
			StopObj.SetActive(false);
			AutoObj.SetActive(false);
			break;
		case EM_GAMEEVENT.LevelUpAddCoinAinm:
			// "0" and "1" add the level-up bonus. "0" also starts the timer that sends
			// AddCoinAnimEnd. "2" waits 0.1 s and then adds the bonus together with the last win
			// through BigWinAndLvUp.
			if (Parameter1 == "0")
			{
				m_ifAddCoinAnimStart = true;
				m_IsNeedAddCoinAnim = true;
				m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
				StartGoldChange(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
				m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
				WinNumChange2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
			}
			else if (Parameter1 == "1")
			{
				m_ifAddCoinAnimStart = false;
				m_IsNeedAddCoinAnim = true;
				m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
				StartGoldChange(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
				m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
				WinNumChange2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus);
			}
			else if (Parameter1 == "2")
			{
				Invoke("BigWinAndLvUp", 0.1f);
			}
			break;
		case EM_GAMEEVENT.RaceEndAddCoinAinm:
		{
			// The race bonus is VipMore plus Reward, both parsed from strings, and is counted onto
			// the coins and the win label.
			m_IsNeedAddCoinAnim = true;
			m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus = false;
			long num = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
			StartGoldChange(num);
			m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(num);
			m_ifAddCoinAnimStart = true;
			WinNumChange2(num);
			break;
		}
		case EM_GAMEEVENT.StopAutoSpinOutSide:
			if (m_IfAutoSpinGoing)
			{
				StopAutoSpin();
			}
			break;
		case EM_GAMEEVENT.ReSpinNewBGM:
			ChangeReSpinSound();
			break;
		case EM_GAMEEVENT.ReSpinNewBouns:
			ChangeSpinSound();
			WinNumChange();
			break;
		case EM_GAMEEVENT.MedusaReSpinEnd:
			ChangeSpinSound();
			break;
		case EM_GAMEEVENT.CheckPay:
			break;
		case EM_GAMEEVENT.GoldChangeSpec:
			// The coin resync waits m_IfDelayoldNumTime seconds in Update, while the win label
			// updates now.
			m_IfDelayoldNum = true;
			m_IfDelayoldNumGo = 0f;
			if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetScoreNumTemp == 0)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
				{
					m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
					if (m_NewWinNum != m_winNum)
					{
						m_winNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
						ShowWinNum();
					}
				}
				else
				{
					WinNumChange();
				}
			}
			break;
		case EM_GAMEEVENT.Respin:
			if (Parameter1 == "1")
			{
				StopSpinEff();
			}
			break;
		case EM_GAMEEVENT.DiamondBonus:
			// The icon-collect amount is counted up, and DiamondBonusEnd follows after
			// m_StartDiaBonusTime.
			m_IsNeedAddCoinAnim = true;
			m_IfStartDiaBonus = true;
			StartGoldChange(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
			m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
			WinNumChange2(m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl);
			break;
		case EM_GAMEEVENT.StopWinSound:
			if (m_SpinSource != null)
			{
				m_SpinSource.Stop();
			}
			break;
		}
	}

	/// <summary>
	/// Decides what follows a finished round: the next auto spin after a pause sized to the win,
	/// the end of an auto session, or unlocking the controls. This method is also reached from
	/// CanSpin2.
	/// </summary>
	public void SpinEndShowWinRule2()
	{
		if (!SlotsWinLineMgr.CheckSpecEvent2())
		{
			return;
		}
		if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
		{
			// A free spin or respin is pending, so those rounds drive the next spin. The buttons
			// follow m_isSpinRoll and the auto counter is hidden.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
			{
				ChangeBtnState();
				if (AutoSpinNum.enabled)
				{
					AutoSpinNum.enabled = false;
				}
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Respin != string.Empty)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0)
				{
					ChangeBtnState();
					if (AutoSpinNum.enabled)
					{
						AutoSpinNum.enabled = false;
					}
				}
				else
				{
					// An auto session returns to its auto-spin button look if the counter was
					// hidden by a respin.
					if (m_IfAutoSpinGoing && !AutoSpinNum.enabled)
					{
						AutoSpinNum.enabled = true;
						SpinBox.enabled = true;
						SpinBox2.enabled = true;
						SpinBox3.enabled = false;
						SpinBG.spriteName = m_CanAutoSpin;
						SpinObj.SetActive(false);
						StopObj.SetActive(false);
						AutoObj.SetActive(true);
					}
					// Gold wins wait the tier display time plus 1.5 s (plus 3 s for midmid). Other
					// wins wait m_AutoSpinCoolTimeLong. The round right after free spins, and
					// non-gold rewards, wait m_AutoSpinCoolTime.
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
					{
						if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
						{
							switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
							{
							case EM_WinRewardAudioStyle.tinyWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.tinytinyWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.smallsmallWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.midmidWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + 3f;
								break;
							case EM_WinRewardAudioStyle.midWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.smallWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 1.5f;
								break;
							default:
								m_AutoSpinTime = m_AutoSpinCoolTimeLong;
								break;
							}
						}
						else
						{
							m_AutoSpinTime = m_AutoSpinCoolTime;
						}
						m_IfAutoSpinGo = true;
					}
					else
					{
						m_AutoSpinTime = m_AutoSpinCoolTime;
						m_IfAutoSpinGo = true;
					}
				}
			}
			else
			{
				if (!AutoSpinNum.enabled)
				{
					AutoSpinNum.enabled = true;
					SpinBox.enabled = true;
					SpinBox2.enabled = true;
					SpinBox3.enabled = false;
					SpinBG.spriteName = m_CanAutoSpin;
					SpinObj.SetActive(false);
					StopObj.SetActive(false);
					AutoObj.SetActive(true);
				}
				// Plain auto session: same pause rules, except midmid uses 1.5 s here.
				if (m_IfAutoSpinGoing)
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward)
					{
						if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin2)
						{
							switch (SlotsWinLineMgr.CheckWinRewardNumUseAudio(m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin))
							{
							case EM_WinRewardAudioStyle.tinyWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.tinytinyWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.smallsmallWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.midmidWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.midWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime + 1.5f;
								break;
							case EM_WinRewardAudioStyle.smallWin:
								m_AutoSpinTime = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime + 1.5f;
								break;
							default:
								m_AutoSpinTime = m_AutoSpinCoolTimeLong;
								break;
							}
						}
						else
						{
							m_AutoSpinTime = m_AutoSpinCoolTime;
						}
						m_IfAutoSpinGo = true;
					}
					else
					{
						m_AutoSpinTime = m_AutoSpinCoolTime;
						m_IfAutoSpinGo = true;
					}
				}
				else if (m_IfAutoSpinLastTime)
				{
					m_AutoSpinTime = 0f;
					m_IfAutoSpinGo = true;
				}
			}
		}
		else
		{
			if (AutoSpinNum.enabled)
			{
				AutoSpinNum.enabled = false;
			}
			// Respin missions stay locked after a manual round.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.IfRespin)
			{
				m_isSpinRoll = true;
			}
			ChangeBtnState();
		}
	}

	/// <summary>
	/// Level-up bonus and last win are added as one amount, with the 2 s count speed.
	/// </summary>
	private void BigWinAndLvUp()
	{
		m_ifAddCoinAnimStart = false;
		m_IsNeedAddCoinAnim = true;
		m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue = false;
		StartGoldChange(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
		m_GoldChangeSpeed = ChangeGoldSpeedByValueFloat2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
		WinNumChange2(m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus + m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
	}

	private void InitTime()
	{
		// FirstBuy_remainder is read as seconds.
		ts = new TimeSpan(0, 0, int.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder.ToString()));
	}

	private void Update()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid != string.Empty && m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder != 0)
		{
			FirstBuyObj.SetActive(true);
			InitTime();
			// Hours come from TotalHours, so a countdown over a day keeps counting hours. For
			// example, 90061 s shows "25:01:01".
			lastTime = ((int)ts.TotalHours).ToString().PadLeft(2, '0') + ":" + ts.Minutes.ToString().PadLeft(2, '0') + ":" + ts.Seconds.ToString().PadLeft(2, '0');
			FirstBuyLable.text = lastTime;
		}
		else
		{
			FirstBuyObj.SetActive(false);
		}
		if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0f)
		{
			ActivityBuyButton.SetActive(true);
			NotActivityBuyButton.SetActive(false);
		}
		else
		{
			ActivityBuyButton.SetActive(false);
			NotActivityBuyButton.SetActive(true);
		}
		// The red warning shows while the shown coins are below five bets. With a bet of 200, that
		// is anything under 1,000.
		if (m_GoldNum < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5)
		{
			noMoneyRed.SetActive(true);
		}
		else
		{
			noMoneyRed.SetActive(false);
		}
		if (m_IfDelayoldNum)
		{
			m_IfDelayoldNumGo += Time.deltaTime;
			// Coin resync after GoldChangeSpec. A shown big win also speeds the count up fivefold.
			if (m_IfDelayoldNumGo >= m_IfDelayoldNumTime)
			{
				m_IfDelayoldNum = false;
				m_IfDelayoldNumGo = 0f;
				StartGoldChange();
				if (m_ControlMgr.m_DBMgr.m_slotsDB.m_BigWinShow)
				{
					m_GoldChangeSpeed *= 5;
				}
			}
		}
		if (m_StartNotClickSpin)
		{
			m_NotClickSpinGo += Time.deltaTime;
			if (m_NotClickSpinGo >= m_NotClickSpinAll)
			{
				m_NotClickSpinGo = 0f;
				m_StartNotClickBool = !m_StartNotClickBool;
			}
		}
		if (m_DelayPause)
		{
			m_DelayPauseGo += Time.deltaTime;
			// Two seconds before the limit the spin sound is lowered once. At the limit it is
			// restored and the loop paused.
			if (m_DelayPause3 && m_DelayPauseGo > m_DelayPauseAll - 2f)
			{
				m_DelayPause3 = false;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "3");
			}
			if (m_DelayPauseGo > m_DelayPauseAll)
			{
				m_DelayPauseGo = 0f;
				m_DelayPause = false;
				m_DelayPause3 = false;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinSound, "10");
				PauseSpinEff();
			}
		}
		if (m_DelayPause2)
		{
			m_DelayPauseGo2 += Time.deltaTime;
			if (m_DelayPauseGo2 > m_DelayPauseAll2)
			{
				m_DelayPauseGo2 = 0f;
				m_DelayPause2 = false;
				PlayBGMusicWhenEnterGame();
			}
		}
		if (m_IfAutoSpinGo)
		{
			m_AutoSpinGo += Time.deltaTime;
			// The pause before the next auto spin ends here. It either hands off to
			// StartNextAutoSpin or, after a stop request, to the end-of-session reset.
			if (m_AutoSpinGo > m_AutoSpinTime)
			{
				m_AutoSpinGo = 0f;
				m_IfAutoSpinGo = false;
				if (GameObject.Find("OnceJackpotBarObj"))
				{
					GameObject.Find("OnceJackpotBarObj").GetComponent<OnceJackPotBar_pre>().CleanCollectSprite();
				}
				if (m_IfAutoSpinGoing)
				{
					m_IfStartNextAutoSpin = true;
				}
				else if (m_IfAutoSpinLastTime)
				{
					m_IfAutoSpinLastTime = false;
					m_IfAutoSpinLastTimeEnd = true;
				}
			}
		}
		if (m_IfFreeSpinCool)
		{
			m_FreeSpinCoolGo += Time.deltaTime;
			// Cooldown over. The next free spin follows after V_WaitFreeSpinTime.
			if (m_FreeSpinCoolGo > m_FreeSpinCoolTime)
			{
				m_IfFreeSpinCool = false;
				m_FreeSpinCoolGo = 0f;
				m_ISCanNextFreeSpin = true;
			}
		}
		// These handoffs run after the timers above, so a timer that expires triggers its action
		// later in the same frame.
		if (m_IfAutoSpinLastTimeEnd)
		{
			m_IfAutoSpinLastTimeEnd = false;
			ChangeStopAutoSpinState();
		}
		if (m_IfStartNextAutoSpin)
		{
			m_IfStartNextAutoSpin = false;
			if (m_IfAutoSpinGoing)
			{
				StartNextAutoSpin();
			}
		}
		if (m_IfStartPressSpin)
		{
			// Returns from the whole Update. While the button is held on any other sprite, the
			// blocks below, including the coin and win count-ups, skip that frame.
			if (SpinBG.spriteName != m_CanSpin)
			{
				return;
			}
			GameViewObj.V_CanSyncSpinR = false;
			m_StartPressSpinTimeGo += Time.deltaTime;
			if (m_StartPressSpinTimeGo >= m_StartPressSpinTime2 && !AutoSpinEff.activeSelf)
			{
				AutoSpinEff.SetActive(true);
			}
			// The long press fires at 2.2 s. The button scale effect is switched off, and
			// OnClickSpinRelease runs as if released.
			if (m_StartPressSpinTimeGo >= m_StartPressSpinTime)
			{
				m_StartPressSpinTimeGo = 0f;
				m_IfAutoSpin = true;
				SpinButtonScale.enabled = false;
				OnClickSpinRelease();
			}
		}
		if (m_IfStartDiaBonus)
		{
			m_StartDiaBonusTimeGo += Time.deltaTime;
			if (m_StartDiaBonusTimeGo > m_StartDiaBonusTime)
			{
				m_StartDiaBonusTimeGo = 0f;
				m_IfStartDiaBonus = false;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondBonusEnd);
			}
		}
		if (m_noviceTipsStart)
		{
			m_noviceTipsTime -= Time.deltaTime;
			// The tutorial requests its result once the countdown passes zero and blocks the
			// synced spin.
			if (m_noviceTipsTime < 0f)
			{
				m_noviceTipsStart = false;
				m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
				GameViewObj.V_CanSyncSpinR = false;
			}
		}
		if (m_onSpinOK && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			m_onSpinOKTimeGo += Time.deltaTime;
			if (m_onSpinOKTimeGo > m_onSpinOKTime)
			{
				m_onSpinOK = false;
				m_onSpinOKTimeGo = 0f;
				NoviceTipScr.OnSpinOK();
			}
		}
		if (m_ifSpining && !m_ControlMgr.m_DBMgr.m_slotsDB.allJackPotPlaying && !m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag)
		{
			m_spiningTimeGo += Time.deltaTime;
			if (m_spiningTimeGo > m_spiningTime)
			{
				m_ifSpining = false;
				m_spiningTimeGo = 0f;
				m_ControlMgr.m_DBMgr.m_slotsDB.F_RandFromServer();
				GameViewObj.V_CanSyncSpinR = false;
			}
		}
		if (m_StartChange)
		{
			// Count-up step for the coin label. The per-second speed is scaled by frame time and
			// floored at a magnitude of 1, so the counter moves every frame even when the speed is tiny. For
			// example, a speed of 500 over a 0.016 s frame gives 8 coins per frame.
			double num = Time.deltaTime * (float)m_GoldChangeSpeed;
			if (Math.Abs(num) < 1.0)
			{
				num = (m_NewGoldAddNum ? 1.0 : (-1.0));
			}
			m_ChangeingGold += (long)num;
			m_GoldNum = m_ChangeingGold;
			if (m_NewGoldAddNum)
			{
				if (m_GoldNum >= m_newGoldNum)
				{
					m_GoldNum = m_newGoldNum;
					m_StartChange = false;
				}
			}
			else if (m_GoldNum <= m_newGoldNum)
			{
				m_GoldNum = m_newGoldNum;
				m_StartChange = false;
			}
			ShowGoldChange();
		}
		if (m_IsWinChange)
		{
			// Win count-up: the speed is scaled by frame time and floored at 1, and the count
			// stops at the target. For example, 400 per second over 0.016 s adds 6 coins a frame.
			double num2 = Time.deltaTime * (float)m_WinChangeSpeed;
			if (num2 < 1.0)
			{
				num2 = 1.0;
			}
			m_ChangeWinNum += (long)num2;
			if (m_ChangeWinNum >= m_NewWinNum)
			{
				m_ChangeWinNum = m_NewWinNum;
				m_IsWinChange = false;
			}
			// A zero or negative count leaves the label empty instead of "$0".
			if (m_ChangeWinNum > 0)
			{
				m_winNum = m_ChangeWinNum;
				WinNum.text = "$" + m_winNum.ToString("n0");
			}
			else
			{
				WinNum.text = string.Empty;
			}
		}
		if (m_ISCanNextFreeSpin)
		{
			m_WaitFreeSpinTimeGo += Time.deltaTime;
			if (m_WaitFreeSpinTimeGo >= V_WaitFreeSpinTime)
			{
				m_WaitFreeSpinTimeGo = 0f;
				m_ISCanNextFreeSpin = false;
				StartFreeSpin();
			}
		}
		if (m_ShowAllWinNum)
		{
			m_WinTimeCount += Time.deltaTime;
			// One second after a spin starts, the win label clears and the coins count to the
			// stored total.
			if (m_WinTimeCount >= m_WinStayCount)
			{
				m_WinTimeCount = 0f;
				m_ShowAllWinNum = false;
				m_winNum = 0L;
				ShowWinNum();
				StartGoldChange();
			}
		}
		if (m_ifAddCoinAnimStart)
		{
			m_addCoinAnimCount += Time.deltaTime;
			if (m_addCoinAnimCount >= m_addCoinAnim)
			{
				m_addCoinAnimCount = 0f;
				m_ifAddCoinAnimStart = false;
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoinAnimEnd);
			}
		}
	}

	/// <summary>
	/// Hides the floating "+N" label parent that the add-coin paths show.
	/// </summary>
	private void AlphaEnd()
	{
		GoleNumFather.SetActive(false);
	}

	private void ShowGoldChange()
	{
		if (m_GoldNum < 0)
		{
			GoldNum.text = "$0";
		}
		else
		{
			GoldNum.text = "$" + m_GoldNum.ToString("n0");
		}
	}

	/// <summary>
	/// With Bonus 0, the target is the stored points minus bonuses not yet counted: a pending
	/// level-up, race reward, or spin bonus from key 1, index 0. With a Bonus, a running count
	/// first jumps to its target and the Bonus is added on top. For example, showing 1,000 on the
	/// way to 1,500, a Bonus of 300 sets the shown value to 1,500 and the target to 1,800.
	/// </summary>
	public void StartGoldChange(long Bonus = 0L)
	{
		if (Bonus == 0)
		{
			m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
			if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetLvUpBonue)
			{
				m_newGoldNum -= m_ControlMgr.m_DBMgr.m_LvDB.V_LvUpGetBonus;
			}
			if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankBonus)
			{
				long num = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
				m_newGoldNum -= num;
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus.Count > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty)
			{
				long num2 = m_ControlMgr.m_DBMgr.m_slotsDB.v_SpinBonus[1L][0];
				m_newGoldNum -= num2;
			}
			m_ChangeGoldNum = m_newGoldNum - m_GoldNum;
		}
		else
		{
			if (m_StartChange)
			{
				m_GoldNum = m_newGoldNum;
			}
			m_newGoldNum = Bonus + m_GoldNum;
			m_ChangeGoldNum = Bonus;
		}
		// No change: nothing starts, and the speed and flags keep their values.
		if (m_ChangeGoldNum == 0)
		{
			return;
		}
		// Counting up uses ChangeGoldSpeedByValue. Callers that set m_GoldChangeSpeed afterwards
		// replace it.
		if (m_ChangeGoldNum > 0)
		{
			m_NewGoldAddNum = true;
			m_GoldChangeSpeed = ChangeGoldSpeedByValue(m_ChangeGoldNum);
			m_ChangeingGold = m_GoldNum;
			m_StartChange = true;
			if (m_IsNeedAddCoinAnim)
			{
				m_IsNeedAddCoinAnim = false;
				AddCoinAnim.F_StartPlay();
				EffPreAlpha.Reset();
				EffPreAlpha.enabled = true;
				EffPreScale.Reset();
				EffPreScale.enabled = true;
				if (m_ChangeGoldNum - (int)m_ChangeGoldNum > 0)
				{
					MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n2");
				}
				else
				{
					MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n0");
				}
				GoleNumFather.SetActive(true);
			}
			return;
		}
		// Counting down: with no count running, the label jumps straight to the lower value. A
		// running count instead continues toward the new target at the negative speed.
		m_NewGoldAddNum = false;
		m_GoldChangeSpeed = -1 * ChangeGoldSpeedByValue(m_ChangeGoldNum);
		if (!m_StartChange)
		{
			m_GoldNum = m_newGoldNum;
			ShowGoldChange();
		}
		else
		{
			m_ChangeingGold = m_GoldNum;
			m_StartChange = true;
		}
	}

	/// <summary>
	/// Picks the number of seconds the count should last from the last win against the bet, then
	/// divides the change by it. A win of 5 bets or more uses V_MidWinTime (3 if 0). A win between
	/// 1 and 5 bets uses V_SmallWinTime (2). Anything else uses V_TinyWinTime (1). For example, a
	/// change of 6,000 with bet 100, last win 600 and MidWinTime 3 gives 2,000 per second.
	/// </summary>
	private long ChangeGoldSpeedByValue(long ChangeNum)
	{
		long num = 0L;
		long num2 = 0L;
		if (ChangeNum < 0)
		{
			ChangeNum = -ChangeNum;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f <= (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime != 0)
			{
				num2 = m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
			}
			else
			{
				num2 = 3L;
			}
		}
		else if ((float)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost < (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin && m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f > (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime != 0)
			{
				num2 = m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
			}
			else
			{
				num2 = 2L;
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime != 0)
		{
			num2 = m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
		}
		else
		{
			num2 = 1L;
		}
		if (ChangeNum != 0L && num2 != 0L)
		{
			num = ChangeNum / num2;
		}
		return num;
	}

	/// <summary>
	/// Win-label speed with six tiers of the last win against the bet: at least 7.5, 5, 2.5, 1 and
	/// 0.5 bets, or less. A zero display time falls back to 3, 3, 2, 2, 1 and 1 s. For example, bet
	/// 100 with win 300 uses V_SmallWinTime.
	/// </summary>
	private long ChangeGoldSpeedByValueFloat(long ChangeNum)
	{
		long result = 0L;
		if (ChangeNum < 0)
		{
			ChangeNum = -ChangeNum;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 7.5f <= (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime != 0)
			{
				result = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_MidWinTime;
			}
			else
			{
				result = ChangeNum / 3;
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 5f <= (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime != 0)
			{
				result = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_MidMidWinTime;
			}
			else
			{
				result = ChangeNum / 3;
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 2.5f <= (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime != 0)
			{
				result = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallWinTime;
			}
			else
			{
				result = ChangeNum / 2;
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 1f <= (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime != 0)
			{
				result = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_SmallSmallWinTime;
			}
			else
			{
				result = ChangeNum / 2;
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 0.5f <= (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime != 0)
			{
				result = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyWinTime;
			}
			else
			{
				result = ChangeNum / 1;
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime != 0)
		{
			result = ChangeNum / m_ControlMgr.m_DBMgr.m_slotsDB.V_TinyTinyWinTime;
		}
		else
		{
			result = ChangeNum / 1;
		}
		return result;
	}

	/// <summary>
	/// Half the absolute amount per second, so a count using it lasts about 2 s.
	/// </summary>
	private long ChangeGoldSpeedByValueFloat2(long ChangeNum)
	{
		if (ChangeNum < 0)
		{
			ChangeNum = -ChangeNum;
		}
		return ChangeNum / 2;
	}

	/// <summary>
	/// Refreshes gold, bet and win labels from the stored values. With isLvUp the gold label and
	/// the collect-wild state are left alone.
	/// </summary>
	private void ShowAllInfo(bool isLvUp = false)
	{
		if (!isLvUp)
		{
			m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
			if (m_GoldNum < 0)
			{
				GoldNum.text = "$0";
			}
			else
			{
				GoldNum.text = "$" + m_GoldNum.ToString("n0");
			}
		}
		// Values with a fractional part get two decimals. For example, 2.5 shows "2.50" and 500
		// shows "500".
		float num = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		if (num > 0f)
		{
			TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
		}
		else
		{
			TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
		}
		num = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
		if (num > 0f)
		{
			Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
		}
		else
		{
			Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
		}
		ShowWinNum();
		if (isLvUp)
		{
			return;
		}
		// Each collect-wild slot belongs to the bet stored in CollectWildBet. A different current
		// bet removes its locked wild and zeroes its state. The matching bet restores the state
		// from CollectRemainingOld: "2" plays the bar effect, and other values recreate the locked
		// big wild.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo")
		{
			for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet.Length; i++)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost != long.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i]))
				{
					GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().DestoryLockBigWild(i);
					if (GameObject.Find("CollectWildTwoBar"))
					{
						GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, false);
					}
					if (GameObject.Find("OnlyWildTwoBar"))
					{
						GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, false);
					}
					if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
					{
						m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = "0";
					}
				}
				else
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining == null)
					{
						continue;
					}
					m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemainingOld[i];
					if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] != "2")
					{
						SlotsRewardMgr.CreateLockBigWild(i);
					}
					else
					{
						if (GameObject.Find("OnlyWildTwoBar"))
						{
							GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, true);
						}
						if (GameObject.Find("CollectWildTwoBar"))
						{
							GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Like ShowAllInfo, but the gold shown is 999 below the stored points. The target is set to
	/// the same value, so no count runs until the next StartGoldChange.
	/// </summary>
	private void ShowAllInfo2()
	{
		m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - 999;
		m_newGoldNum = m_GoldNum;
		if (m_GoldNum < 0)
		{
			GoldNum.text = "$0";
		}
		else
		{
			GoldNum.text = "$" + m_GoldNum.ToString("n0");
		}
		float num = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		if (num > 0f)
		{
			TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n2");
		}
		else
		{
			TotalBet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString("n0");
		}
		num = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult - (int)m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult;
		if (num > 0f)
		{
			Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n2");
		}
		else
		{
			Bet.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_SelMult.ToString("n0");
		}
		ShowWinNum();
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo")
		{
			for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet.Length; i++)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost != long.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i]))
				{
					GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().DestoryLockBigWild(i);
					if (GameObject.Find("CollectWildTwoBar"))
					{
						GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, false);
					}
					if (GameObject.Find("OnlyWildTwoBar"))
					{
						GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, false);
					}
					if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
					{
						m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = "0";
					}
				}
				else
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining == null)
					{
						continue;
					}
					// At the matching bet a "2" slot switches the bar effect off here, where
					// ShowAllInfo switches it on.
					m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] = m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemainingOld[i];
					if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] != "2")
					{
						SlotsRewardMgr.CreateLockBigWild(i);
						continue;
					}
					if (GameObject.Find("CollectWildTwoBar"))
					{
						GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>().StartEff(i, false);
					}
					if (GameObject.Find("OnlyWildTwoBar"))
					{
						GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>().StartEff(i, false);
					}
				}
			}
		}
	}

	private void OnClickBuy()
	{
		// Any press on these buttons removes the info notice for good by destroying it.
		if (InfoNotice && InfoNotice.activeSelf)
		{
			UnityEngine.Object.Destroy(InfoNotice.gameObject);
		}
		m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
	}

	private void OnClickMission()
	{
		// Opens only when daily tasks exist.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasksDic.Count != 0)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, string.Empty, null, string.Empty, true);
		}
	}

	private void OnClickSetting()
	{
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SettingGame, string.Empty, null, string.Empty, true);
		m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T06", "01");
	}

	private void OnClickMinus()
	{
		if (InfoNotice && InfoNotice.activeSelf)
		{
			UnityEngine.Object.Destroy(InfoNotice.gameObject);
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			NoviceTipScr.OnMinusOK();
		}
		// The bet changes only while no spin is running. The max and min state checks run either
		// way.
		if (!m_isSpinRoll)
		{
			PlayChangeBet(false);
			m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(false);
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_minus_bet", "CLICK", "UI");
		CheckMaxBetTitle();
		CheckMaxBetBG();
		CheckMinBetTitle();
	}

	private void OnClickAdd()
	{
		if (InfoNotice && InfoNotice.activeSelf)
		{
			UnityEngine.Object.Destroy(InfoNotice.gameObject);
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			NoviceTipScr.OnAddOK();
		}
		if (!m_isSpinRoll)
		{
			PlayChangeBet(true);
			m_ControlMgr.m_DBMgr.m_slotsDB.F_SetSlotsMult(true);
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_add_bet", "CLICK", "UI");
		CheckMaxBetTitle();
		CheckMaxBetBG();
		CheckMinBetTitle();
	}

	private void OnClickMaxBet()
	{
		// Jumps to the maximum bet through F_SetMaxBet when idle.
		if (!m_isSpinRoll)
		{
			PlayChangeBet(true);
			m_ControlMgr.m_DBMgr.m_slotsDB.F_SetMaxBet();
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_Max_bet", "CLICK", "UI");
		CheckMaxBetTitle();
		CheckMinBetTitle();
	}

	private void CheckMaxBetBG()
	{
	}

	private void OnClickFast()
	{
		// Each press flips fast mode and sends FastMode "1" or "0".
		m_ClickFast = !m_ClickFast;
		if (m_ClickFast)
		{
			FastClick.enabled = true;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, "1");
		}
		else
		{
			FastClick.enabled = false;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FastMode, "0");
		}
		m_ControlMgr.m_PhoneHelper.GetEventTrack("click_fast", "CLICK", "UI");
	}

	private void CheckMaxBetTitle()
	{
		// Compares the Bet label text with V_MaxBet formatted without decimals. For example, label
		// "1,000" matches a maximum of 1000. At the maximum the add button locks. Below it the add
		// button unlocks only outside auto spin.
		if (Bet.text == m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet.ToString("n0"))
		{
			BetTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60060);
			MaxClick.enabled = true;
			AddBG.spriteName = m_NotAdd;
			AddBox.enabled = false;
			MaxBetEff.SetActive(true);
		}
		else
		{
			BetTitle.text = m_ControlMgr.m_DBMgr.F_GetStrById(60059);
			if (!m_IfAutoSpinGoing)
			{
				MaxClick.enabled = false;
				AddBG.spriteName = m_CanAdd;
				AddBox.enabled = true;
			}
			MaxBetEff.SetActive(false);
		}
	}

	private void CheckMinBetTitle()
	{
		// Same text comparison against V_MinBet for the minus button.
		if (Bet.text == m_ControlMgr.m_DBMgr.m_LvDB.V_MinBet.ToString("n0"))
		{
			MinBG.spriteName = m_NotMin;
			MinBox.enabled = false;
		}
		else if (!m_IfAutoSpinGoing)
		{
			MinBG.spriteName = m_CanMin;
			MinBox.enabled = true;
		}
	}

	/// <summary>
	/// Press only starts the hold timer in Update. The action happens on release or after the
	/// long-press limit.
	/// </summary>
	public void OnClickSpin()
	{
		if (m_StartNotClickSpin)
		{
			m_StartNotClickSpin = false;
		}
		if (InfoNotice && InfoNotice.activeSelf)
		{
			UnityEngine.Object.Destroy(InfoNotice.gameObject);
		}
		m_IfStartPressSpin = true;
	}

	public void OnClickedSpinRelease()
	{
		// After a long press has fired, m_IfAutoSpin has been reset by that handling, and
		// OnClickSpinRelease then returns at once because the press flag is already cleared.
		if (!m_IfAutoSpin)
		{
			m_StartPressSpinTimeGo = 0f;
			OnClickSpinRelease();
		}
	}

	private void StopAutoSpinOutSide()
	{
		if (m_IfAutoSpinGoing)
		{
			StopAutoSpin();
		}
	}

	private void PlayStartChWildEff()
	{
		// At spin end, each of the five slots in state "2" records the current bet and lights the
		// bar effect. The bars are looked up by name each time.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo")
		{
			if (GameObject.Find("OnlyWildTwoBar"))
			{
				OnlyWildTwoBar = GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>();
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
			{
				for (int i = 0; i < 5; i++)
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "2" && OnlyWildTwoBar != null)
					{
						m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
						OnlyWildTwoBar.StartEff(i, true);
					}
				}
			}
			// Pending same-multiplier wilds are created at their positions, then reset to 1 and
			// null so they are shown once.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMult != 1)
			{
				for (int j = 0; j < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMultPos.Length; j++)
				{
					OnlyWildTwoBar.CreatMult(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMult, m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMultPos[j]);
				}
				m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMult = 1;
				m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSameMultPos = null;
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
		{
			if (GameObject.Find("CollectWildTwoBar"))
			{
				CollectWildTwoBarObj = GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>();
			}
			for (int k = 0; k < 5; k++)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[k] == "2")
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[k] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
					CollectWildTwoBarObj.StartEff(k, true);
				}
			}
		}
	}

	/// <summary>
	/// At spin start, clears stop-icon labels and settles each of the five collect-wild slots.
	/// State "0" removes the locked wild and resets its bet to "0". State "2" records the current
	/// bet and locks the wild.
	/// </summary>
	private void CollectClean()
	{
		m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.StopIconLableDic.Clear();
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo" && m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining != null)
		{
			if (GameObject.Find("CollectWildTwoBar"))
			{
				CollectWildTwoBarObj = GameObject.Find("CollectWildTwoBar").GetComponent<CollectWildTwoBar_pre>();
			}
			for (int i = 0; i < 5; i++)
			{
				CollectWildTwoBarObj.StartEff(i, false);
				if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "0")
				{
					// Each slot owns two sprites in SpriteCollects, at 2i and 2i+1. The first is
					// hidden only while the second is visible.
					if (CollectWildTwoBarObj.SpriteCollects[i * 2 + 1].activeSelf)
					{
						CollectWildTwoBarObj.SpriteCollects[i * 2].SetActive(false);
					}
					CollectWildTwoBarObj.SpriteCollects[i * 2 + 1].SetActive(false);
					SlotsRewardMgr.DestoryLockBigWild(i);
					m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = "0";
				}
				else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[i] == "2")
				{
					m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
					SlotsRewardMgr.CreateLockBigWild(i);
				}
			}
		}
		if (!(m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "OnlyWildTwo") || m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining == null)
		{
			return;
		}
		if (GameObject.Find("OnlyWildTwoBar"))
		{
			OnlyWildTwoBar = GameObject.Find("OnlyWildTwoBar").GetComponent<OnlyWildTwoBar_pre>();
		}
		for (int j = 0; j < 5; j++)
		{
			if (OnlyWildTwoBar != null)
			{
				OnlyWildTwoBar.StartEff(j, false);
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[j] == "0")
			{
				SlotsRewardMgr.DestoryLockBigWild(j);
				m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[j] = "0";
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectRemaining[j] == "2")
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[j] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
				SlotsRewardMgr.CreateLockBigWild(j);
			}
		}
	}

	/// <summary>
	/// Handles a release (or a long press from Update) in priority order: free-spin or respin mode
	/// first, then an auto session, then a long press, then a stop request, then a normal spin. A
	/// V_RespinNum of 0 already counts as respin mode here.
	/// </summary>
	public void OnClickSpinRelease()
	{
		// Ignores a release that has no press behind it, so a long press is not handled a second
		// time when the finger lifts.
		if (!m_IfStartPressSpin)
		{
			return;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1)
		{
			if (m_CanStop)
			{
				m_CanStop = false;
				SpinBox.enabled = false;
				SpinBox2.enabled = false;
				SpinBox3.enabled = true;
				SpinBG.spriteName = m_NotSpin;
				SpinObj.SetActive(true);
				StopObj.SetActive(false);
				AutoObj.SetActive(false);
				m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop);
			}
			else if (SpinBG.spriteName == m_CanAutoSpin)
			{
				if (m_IfAutoSpinGoing)
				{
					m_IfAutoSpinGoing = false;
					m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
					AutoLastTime();
				}
			}
			else
			{
				if (m_IfFreeSpinClickSpin)
				{
					m_IfFreeSpinClickSpin = false;
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.goldReward || m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle == EM_RewardStyle.multiGoldReward || m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
					{
						m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin);
					}
				}
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
				{
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.FreeSpinClickSpin);
				}
			}
		}
		else if (m_IfAutoSpinGoing)
		{
			StopAutoSpin();
			// A "stop" interstitial entry is used once and then removed.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Contains("stop"))
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.InterstitialAD.Remove("stop");
				m_ControlMgr.m_PhoneHelper.CallstopShow();
			}
		}
		else if (m_IfAutoSpin)
		{
			// A long press in normal play starts 9999 auto spins. In the tutorial it acts as a
			// single spin.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
			{
				ShortPressSpin();
				HideAutoSpin();
			}
			else
			{
				OnClick9999();
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
					m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AutoSpinAudioEff, false);
				}
				ChangeBtnWithoutSpin(false);
			}
		}
		else if (m_CanStop)
		{
			m_CanStop = false;
			SpinBox.enabled = false;
			SpinBox2.enabled = false;
			SpinBox3.enabled = true;
			SpinBG.spriteName = m_NotSpin;
			SpinObj.SetActive(true);
			StopObj.SetActive(false);
			AutoObj.SetActive(false);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinStop);
		}
		else
		{
			ShortPressSpin();
			HideAutoSpin();
		}
		// Hold state is always reset, whichever branch ran.
		m_IfStartPressSpin = false;
		AutoSpinEff.SetActive(false);
		m_IfAutoSpin = false;
		SpinButtonScale.enabled = true;
	}

	private void OnClickSpinRelease2()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > -1 || m_IfAutoSpinGoing || m_IfAutoSpin || m_CanStop)
		{
			return;
		}
		ShortPressSpin();
		HideAutoSpin();
	}

	/// <summary>
	/// Ends auto spin and restores controls at once, without the last-spin wait used by
	/// StopAutoSpin.
	/// </summary>
	private void MoneyNotEnoughInAutoSpin()
	{
		m_IfAutoSpinGoing = false;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
		m_IfAutoSpinLastTime = false;
		m_IfAutoSpinLastTimeEnd = false;
		ChangeStopAutoSpinState();
	}

	/// <summary>
	/// The running spin is allowed to finish. SpinEndShowWinRule2 then sets a zero wait, and Update
	/// restores the controls through ChangeStopAutoSpinState.
	/// </summary>
	public void StopAutoSpin()
	{
		m_IfAutoSpinGoing = false;
		m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
		m_IfAutoSpinLastTime = true;
		AutoLastTime();
	}

	private void ShortPressSpin()
	{
		if (Hand.activeSelf)
		{
			Hand.SetActive(false);
		}
		// A spin already running blocks a second start.
		if (m_isSpinRoll)
		{
			return;
		}
		Debuger.Log("EM_GAMEEVENT.CanSpinSpin");
		// Only a manual spin in normal play can be stopped early. Auto and tutorial spins cannot.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
		{
			if (m_IfAutoSpinGoing || m_IfAutoSpinLastTime)
			{
				m_CanStop = false;
			}
			else
			{
				m_CanStop = true;
			}
		}
		else
		{
			m_CanStop = false;
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			NoviceTipScr.OnSpin();
			m_ifNoviceTips = true;
			m_noviceTipsStart = true;
		}
		m_ifNoviceTips2 = true;
		m_isSpinRoll = true;
		if (!m_IfAutoSpinGoing && !m_IfAutoSpinLastTime)
		{
			ChangeBtnState();
		}
		// Any running coin count jumps to its target before the bet is taken.
		m_NewGoldAddNum = false;
		m_GoldNum = m_newGoldNum;
		m_StartChange = false;
		ShowGoldChange();
		// Only normal play deducts the bet. The tutorial spins for free.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
		{
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
		{
			m_ifSpining = true;
		}
		// The money check runs after the deduction call, against the stored points and the bet
		// times testSpinS.
		if ((float)m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * testSpinS)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
		}
		else
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
		}
		// The StartSpin event is sent before the reels start, so its handler clears collect state
		// and starts the sound first.
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin);
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
			m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew");
		}
		if (m_SpinTimes >= 3)
		{
			m_SpinTimes = 0;
			BackHomenObj.SetActive(false);
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
		{
			m_SpinTimes++;
		}
		StartSpin();
		if (PlayLine.text != "WIN")
		{
			PlayLine.text = "WIN";
		}
		// Clears any sound delay from the previous round so it cannot pause the new spin loop.
		m_DelayPause = false;
		m_DelayPause3 = false;
		m_DelayPauseGo = 0f;
		m_DelayPauseAll = 8f;
	}

	/// <summary>
	/// Starts the reel panel that matches V_SlotPanel, then the win-line and reward managers.
	/// Volumes return to full because SpinSound may have lowered them.
	/// </summary>
	public void StartSpin()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FiveToThree)
		{
			Slots_5_3Pre.StartSpin();
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
		{
			Slots_5_4Pre.StartSpin();
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
		{
			Slots_3_4_5Pre.StartSpin();
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
		{
			Slots_3_3_3Pre.StartSpin();
		}
		SlotsWinLineMgr.StartSpin();
		SlotsRewardMgr.StartSpin();
		if (m_SpinSource != null)
		{
			m_SpinSource.volume = 1f;
		}
		if (m_FreeSpinSource != null)
		{
			m_FreeSpinSource.volume = 1f;
		}
		if (m_BGSoundSource != null)
		{
			m_BGSoundSource.volume = 1f;
		}
		if (m_BGFreeSource != null)
		{
			m_BGFreeSource.volume = 1f;
		}
	}

	/// <summary>
	/// Free-spin version of ShortPressSpin. It takes no bet, has no m_isSpinRoll guard and leaves
	/// the button state unchanged.
	/// </summary>
	private void StartFreeSpin()
	{
		if (Hand.activeSelf)
		{
			Hand.SetActive(false);
		}
		if (m_IfFreeSpinClickSpin)
		{
			m_IfFreeSpinClickSpin = false;
		}
		Debuger.Log("EM_GAMEEVENT.CanSpinFree");
		m_CanStop = ((m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips != 1) ? false : true);
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
		{
			NoviceTipScr.OnSpin();
			m_ifNoviceTips = true;
			m_noviceTipsStart = true;
		}
		m_ifNoviceTips2 = true;
		m_NewGoldAddNum = false;
		m_StartChange = false;
		m_GoldNum = m_newGoldNum;
		ShowGoldChange();
		Debuger.Log("StartSpin");
		if ((float)m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint < m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * testSpinS)
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = true;
		}
		else
		{
			m_ControlMgr.m_DBMgr.m_slotsDB.V_MoneyNotEnough = false;
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin);
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 == 0)
		{
			m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_6 = 1;
			m_ControlMgr.m_PhoneHelper.GetEventTrack("6_ClickSpin", "TutorialStepNew", "TutorialNew");
		}
		if (m_SpinTimes >= 3)
		{
			m_SpinTimes = 0;
			BackHomenObj.SetActive(false);
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewNoviceTips == 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NewIfNoviceTips_00 == 0)
		{
			m_SpinTimes++;
		}
		if (m_StartNotClickSpin)
		{
			m_StartNotClickSpin = false;
		}
		StartSpin();
		m_DelayPause = false;
		m_DelayPause3 = false;
		m_DelayPauseGo = 0f;
		m_DelayPauseAll = 8f;
		if (PlayLine.text != "WIN")
		{
			PlayLine.text = "WIN";
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
		{
			m_ifSpining = true;
		}
	}

	private void HideAutoSpin()
	{
		AutoSpinPlane.SetActive(false);
	}

	/// <summary>
	/// All main controls follow !m_isSpinRoll, and the extra spin collider SpinBox3 takes the
	/// opposite state. The isNew lock runs last so it overrides the bet buttons.
	/// </summary>
	private void ChangeBtnState()
	{
		bool flag = !m_isSpinRoll;
		SpinBox.enabled = flag;
		SpinBox2.enabled = flag;
		SpinBox3.enabled = !flag;
		MaxBetBox.enabled = flag;
		AddBox.enabled = flag;
		MinBox.enabled = flag;
		BuyFristBox.enabled = flag;
		BuyBox.enabled = flag;
		SettingBox.enabled = flag;
		MissionBox.enabled = flag;
		SetDoubleGameBtn(flag);
		if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
		{
			BuyEffect.SetActive(flag);
		}
		if (flag)
		{
			SpinBG.spriteName = m_CanSpin;
			SpinObj.SetActive(true);
			StopObj.SetActive(false);
			AutoObj.SetActive(false);
			GameViewObj.V_CanSyncSpinR = true;
			MaxBetBG.spriteName = m_CanMaxBet;
			AddBG.spriteName = m_CanAdd;
			MinBG.spriteName = m_CanMin;
			CheckMaxBetTitle();
			CheckMinBetTitle();
		}
		else
		{
			SpinBG.spriteName = m_NotSpin;
			SpinObj.SetActive(true);
			StopObj.SetActive(false);
			AutoObj.SetActive(false);
			MaxBetBG.spriteName = m_NotMaxBet;
			AddBG.spriteName = m_NotAdd;
			MinBG.spriteName = m_NotMin;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
		{
			MaxBetBox.enabled = false;
			AddBox.enabled = false;
			MinBox.enabled = false;
			MaxBetBG.spriteName = m_NotMaxBet;
			AddBG.spriteName = m_NotAdd;
			MinBG.spriteName = m_NotMin;
		}
	}

	/// <summary>
	/// Only the spin and bet controls. The menu buttons are left as they are.
	/// </summary>
	public void ChangeBtnStateAfterPlayTable(bool CanUseState)
	{
		SpinBox.enabled = CanUseState;
		SpinBox2.enabled = CanUseState;
		SpinBox3.enabled = !CanUseState;
		MaxBetBox.enabled = CanUseState;
		AddBox.enabled = CanUseState;
		MinBox.enabled = CanUseState;
		if (CanUseState)
		{
			MaxBetBG.spriteName = m_CanMaxBet;
			AddBG.spriteName = m_CanAdd;
			MinBG.spriteName = m_CanMin;
			CheckMaxBetTitle();
			CheckMinBetTitle();
		}
		else
		{
			MaxBetBG.spriteName = m_NotMaxBet;
			AddBG.spriteName = m_NotAdd;
			MinBG.spriteName = m_NotMin;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
		{
			MaxBetBox.enabled = false;
			AddBox.enabled = false;
			MinBox.enabled = false;
			MaxBetBG.spriteName = m_NotMaxBet;
			AddBG.spriteName = m_NotAdd;
			MinBG.spriteName = m_NotMin;
		}
	}

	/// <summary>
	/// Only the menu, buy and double-game buttons. Spin and bet are left as they are.
	/// </summary>
	public void ChangeBtnWithoutSpin(bool CanUseState)
	{
		MissionBox.enabled = CanUseState;
		BuyFristBox.enabled = CanUseState;
		SettingBox.enabled = CanUseState;
		BuyBox.enabled = CanUseState;
		SetDoubleGameBtn(CanUseState);
		if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
		{
			BuyEffect.SetActive(CanUseState);
		}
	}

	/// <summary>
	/// Counts the win label from zero to V_LastWin. It is ignored when the win is zero or already
	/// shown. A double-coin result adds a sound and a new effect instance under PropDoubleFather,
	/// and a multiplier above 1 restarts Eff by toggling it.
	/// </summary>
	private void WinNumChange()
	{
		m_NewWinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
		if (m_NewWinNum <= 0 || m_NewWinNum == m_winNum)
		{
			return;
		}
		m_winNum = 0L;
		m_ChangeWinNum = m_winNum;
		m_WinChangeSpeed = ChangeGoldSpeedByValueFloat(m_NewWinNum);
		m_IsWinChange = true;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_UseDoubleCoinResult > 0)
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudioEff, false);
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(PropDoubleEff);
			gameObject.transform.parent = PropDoubleFather.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_Multiply > 1)
		{
			Eff.SetActive(false);
			Eff.SetActive(true);
		}
	}

	/// <summary>
	/// Same count from zero, for a given amount, at the 2 s speed.
	/// </summary>
	private void WinNumChange2(long NewWinNum)
	{
		m_NewWinNum = NewWinNum;
		if (m_NewWinNum > 0 && m_NewWinNum != m_winNum)
		{
			m_winNum = 0L;
			m_ChangeWinNum = m_winNum;
			m_WinChangeSpeed = ChangeGoldSpeedByValueFloat2(m_NewWinNum);
			m_IsWinChange = true;
		}
	}

	private void ShowWinNum()
	{
		if (m_winNum > 0)
		{
			WinNum.text = "$" + m_winNum.ToString("n0");
		}
		else
		{
			WinNum.text = string.Empty;
			// An empty label also resets the colour that EndDoubleGame sets to yellow.
			WinNum.color = Color.white;
		}
	}

	private void OnChangeEnd()
	{
		m_IsWinChange = false;
	}

	/// <summary>
	/// Swaps the spin loop to RespinNewBg and starts it through PlaySpinEff. The source is dropped
	/// so a new one is created for the new clip. m_SpinAudio must not be null here.
	/// </summary>
	private void ChangeReSpinSound()
	{
		if (m_SpinAudio.name != "RespinNewBg")
		{
			if (m_SpinSource != null)
			{
				m_SpinSource.Stop();
			}
			m_SpinAudio = null;
			m_SpinSource = null;
			string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "RespinNewBg");
			PlaySpinEff();
		}
	}

	/// <summary>
	/// Swaps back to the normal loop, SpcSpeedUp while respins remain. It does not start playback;
	/// the next PlaySpinEff does.
	/// </summary>
	private void ChangeSpinSound()
	{
		if (m_SpinAudio.name != "Spin")
		{
			if (m_SpinSource != null)
			{
				m_SpinSource.Stop();
			}
			m_SpinAudio = null;
			m_SpinSource = null;
			string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
			{
				m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SpcSpeedUp");
			}
			else
			{
				m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "Spin");
			}
		}
	}

	/// <summary>
	/// Loads the button clicks and the mission's spin, free-spin and background clips. Background
	/// clips load only when their names are configured.
	/// </summary>
	public void InitScenceSpinEff()
	{
		m_PlusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickPlus");
		m_MinusBtnAudio = m_ControlMgr.m_SoundMgr.F_GetResAudioClip("Sound/UI/ClickMinus");
		string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
		{
			m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "SpcSpeedUp");
		}
		else
		{
			m_SpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "Spin");
		}
		m_FreeSpinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, "FreeSpin");
		string v_BGSound = m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound;
		if (v_BGSound != string.Empty)
		{
			m_BGSoundAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, v_BGSound);
		}
		v_BGSound = m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound;
		if (v_BGSound != string.Empty)
		{
			m_BGFreeAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(name, v_BGSound);
		}
	}

	private void PlayBGMusicWhenEnterGame()
	{
		// Skipped during a turntable free spin or with sound effects off.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTurntableFreeSpin || m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect == 0)
		{
			return;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
		{
			// In normal-play free spins only the free background is started, replacing the normal
			// one. The method returns there even when no free background is configured.
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
				{
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty && m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio) && m_BGSoundSource != null)
					{
						m_BGSoundSource.Stop();
					}
					if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
					{
						m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
					}
				}
				return;
			}
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty && !m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
		{
			m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
		}
	}

	/// <summary>
	/// Chooses loops by mode. In normal-play free spins the free background plays, plus either the
	/// free-spin or the spin loop when V_BGAndSpinMusic is set, or alone when no free background
	/// exists. Otherwise the normal background plays with an optional spin loop, or the spin loop
	/// alone. A cached source is reused with Play.
	/// </summary>
	private void PlaySpinEff()
	{
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect == 0)
		{
			return;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty)
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty && m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio) && m_BGSoundSource != null)
				{
					m_BGSoundSource.Stop();
				}
				if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
				{
					m_BGFreeSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGFreeAudio, true);
				}
				if (!(m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty))
				{
					return;
				}
				if (m_FreeSpinAudio)
				{
					if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
					{
						StopSpinEff();
						if (m_FreeSpinSource == null)
						{
							m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
						}
						else
						{
							m_FreeSpinSource.Play();
						}
					}
				}
				else if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
				{
					StopFreeSpinBGEff();
					if (m_SpinSource == null)
					{
						m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
					}
					else
					{
						m_SpinSource.Play();
					}
				}
			}
			else if (m_FreeSpinAudio)
			{
				if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_FreeSpinAudio))
				{
					StopSpinEff();
					if (m_FreeSpinSource == null)
					{
						m_FreeSpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAudio, true);
					}
					else
					{
						m_FreeSpinSource.Play();
					}
				}
			}
			else if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
			{
				StopFreeSpinBGEff();
				if (m_SpinSource == null)
				{
					m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
				}
				else
				{
					m_SpinSource.Play();
				}
			}
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGSound != string.Empty)
		{
			if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGSoundAudio))
			{
				m_BGSoundSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BGSoundAudio, true);
			}
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BGAndSpinMusic != string.Empty && !m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
			{
				StopFreeSpinBGEff();
				if (m_SpinSource == null)
				{
					m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
				}
				else
				{
					m_SpinSource.Play();
				}
			}
		}
		else if (!m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio))
		{
			StopFreeSpinBGEff();
			if (m_SpinSource == null)
			{
				m_SpinSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_SpinAudio, true);
			}
			else
			{
				m_SpinSource.Play();
			}
		}
	}

	private void StopSpinEff()
	{
		if (m_FreeSpinSource != null)
		{
			m_FreeSpinSource.Stop();
		}
		if (m_SpinSource != null)
		{
			m_SpinSource.Stop();
		}
	}

	private void PauseSpinEff()
	{
		// Pauses rather than stops, and only while the spin clip is playing.
		if (m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_SpinAudio) && m_SpinSource != null)
		{
			m_SpinSource.Pause();
		}
	}

	/// <summary>
	/// At the limit the opposite click sounds. Pressing add at the maximum plays the minus sound,
	/// and pressing minus at the minimum plays the plus sound.
	/// </summary>
	private void PlayChangeBet(bool isAddBet)
	{
		float v_UseBet = m_ControlMgr.m_DBMgr.m_LvDB.V_UseBet;
		if (isAddBet)
		{
			if (v_UseBet == m_ControlMgr.m_DBMgr.m_LvDB.V_MaxBet)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
			}
			else
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
			}
		}
		else if (v_UseBet == m_ControlMgr.m_DBMgr.m_LvDB.V_MinBet)
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PlusBtnAudio, false);
		}
		else
		{
			m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MinusBtnAudio, false);
		}
	}

	private void StopFreeSpinBGEff()
	{
		// Stops the free background only once no free spins remain.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_BGFreeSound != string.Empty && m_ControlMgr.m_SoundMgr.F_IsPlayingSoundEff(m_BGFreeAudio))
		{
			m_BGFreeSource.Stop();
		}
	}

	/// <summary>
	/// Press and release highlight the auto-count option, and the click starts that many auto
	/// spins.
	/// </summary>
	private void OnPress100()
	{
		Auto100Pic.enabled = true;
	}

	private void OnRelease100()
	{
		Auto100Pic.enabled = false;
	}

	private void OnClick100()
	{
		StartAutoSpin(100);
	}

	/// <summary>
	/// Settles both labels to their final values, stores the last win as the stake, hides the
	/// button and opens the double game. EndDoubleGame runs on this object when the alert closes.
	/// </summary>
	private void OnClickDouble()
	{
		m_winNum = m_NewWinNum;
		if (m_IsWinChange)
		{
			m_IsWinChange = false;
		}
		ShowWinNum();
		m_NewGoldAddNum = false;
		m_StartChange = false;
		m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
		m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
		ShowGoldChange();
		m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue = m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
		BtnDouble.SetActive(false);
		m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DoubleGame, string.Empty, base.gameObject, "EndDoubleGame");
	}

	/// <summary>
	/// Cancelling changes nothing. A win rolls the shown coins back by the last win, adjusts the
	/// stored points by the difference, and counts up the doubled value. For example, with 10,000
	/// points including a 500 win, a result of 1,000 shows 9,500, adds 500, then counts up 1,000. A
	/// loss removes the 500 instead.
	/// </summary>
	private void EndDoubleGame()
	{
		if (m_ControlMgr.m_AlertMgr.V_getLastAlertRetVal == EM_AlertRetVal.forgo)
		{
			return;
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue > 0)
		{
			m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
			m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
			ShowGoldChange();
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue.ToString(), "false");
			WinNum.color = Color.yellow;
			return;
		}
		m_winNum = 0L;
		ShowWinNum();
		m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
		m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint - m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin;
		ShowGoldChange();
		m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(-m_ControlMgr.m_DBMgr.m_slotsDB.V_LastWin);
	}

	private void OnPress50()
	{
		Auto50Pic.enabled = true;
	}

	private void OnRelease50()
	{
		Auto50Pic.enabled = false;
	}

	private void OnClick50()
	{
		StartAutoSpin(50);
	}

	private void OnPress500()
	{
		Auto500Pic.enabled = true;
	}

	private void OnRelease500()
	{
		Auto500Pic.enabled = false;
	}

	private void OnClick500()
	{
		StartAutoSpin(500);
	}

	private void OnPress10()
	{
		Auto10Pic.enabled = true;
	}

	private void OnRelease10()
	{
		Auto10Pic.enabled = false;
	}

	private void OnClick10()
	{
		StartAutoSpin(10);
	}

	private void OnPress5()
	{
		Auto5Pic.enabled = true;
	}

	private void OnRelease5()
	{
		Auto5Pic.enabled = false;
	}

	private void OnClick1000()
	{
		StartAutoSpin(1000);
	}

	private void OnClick9999()
	{
		StartAutoSpin(9999);
	}

	/// <summary>
	/// The first spin starts here and takes one count. With 10, the count reads 9 after the first
	/// spin, and the tenth spin runs as the last one after StopAutoSpin.
	/// </summary>
	private void StartAutoSpin(int SpinNum)
	{
		m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = SpinNum;
		HideAutoSpin();
		ChangeStartAutoSpinState();
		m_IfAutoSpinGoing = true;
		ShowAutoLab();
		m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
		ShortPressSpin();
	}

	/// <summary>
	/// The counter text is kept empty.
	/// </summary>
	private void ShowAutoLab()
	{
		AutoSpinNum.text = string.Empty;
	}

	/// <summary>
	/// SpinBox stays enabled so a press can end the session. The other buttons lock and the spin
	/// button shows the auto sprite.
	/// </summary>
	private void ChangeStartAutoSpinState()
	{
		ShowAutoLab();
		AutoSpinNum.enabled = true;
		SpinBox.enabled = true;
		SpinBox3.enabled = false;
		SettingBox.enabled = false;
		MaxBetBox.enabled = false;
		MissionBox.enabled = false;
		AddBox.enabled = false;
		MinBox.enabled = false;
		BuyFristBox.enabled = false;
		BuyBox.enabled = false;
		SetDoubleGameBtn(false);
		if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
		{
			BuyEffect.SetActive(false);
		}
		SpinBG.spriteName = m_CanAutoSpin;
		SpinObj.SetActive(false);
		StopObj.SetActive(false);
		AutoObj.SetActive(true);
		MaxBetBG.spriteName = m_NotMaxBet;
		AddBG.spriteName = m_NotAdd;
		MinBG.spriteName = m_NotMin;
	}

	/// <summary>
	/// Greys the auto button and disables both spin colliders until the last spin ends.
	/// </summary>
	private void AutoLastTime()
	{
		SpinBox.enabled = false;
		SpinBox2.enabled = false;
		SpinBox3.enabled = true;
		SpinBG.spriteName = m_NotAutoSpin;
		SpinObj.SetActive(false);
		StopObj.SetActive(false);
		AutoObj.SetActive(true);
	}

	/// <summary>
	/// Resets the auto count and unlocks every control, then reapplies the max and min checks and
	/// the isNew lock.
	/// </summary>
	private void ChangeStopAutoSpinState()
	{
		m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum = 0;
		AutoSpinNum.enabled = false;
		SpinBox.enabled = true;
		SpinBox2.enabled = true;
		SpinBox3.enabled = false;
		SettingBox.enabled = true;
		MaxBetBox.enabled = true;
		MissionBox.enabled = true;
		AddBox.enabled = true;
		MinBox.enabled = true;
		BuyFristBox.enabled = true;
		BuyBox.enabled = true;
		SetDoubleGameBtn(true);
		if (m_ControlMgr.m_DBMgr.m_ShopDB.V_BuyEffect == "1")
		{
			BuyEffect.SetActive(true);
		}
		SpinObj.SetActive(true);
		StopObj.SetActive(false);
		AutoObj.SetActive(false);
		SpinBG.spriteName = m_CanSpin;
		GameViewObj.V_CanSyncSpinR = true;
		MaxBetBG.spriteName = m_CanMaxBet;
		AddBG.spriteName = m_CanAdd;
		MinBG.spriteName = m_CanMin;
		CheckMaxBetTitle();
		CheckMinBetTitle();
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 4 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.isNew == 6)
		{
			MaxBetBox.enabled = false;
			AddBox.enabled = false;
			MinBox.enabled = false;
			MaxBetBG.spriteName = m_NotMaxBet;
			AddBG.spriteName = m_NotAdd;
			MinBG.spriteName = m_NotMin;
		}
	}

	/// <summary>
	/// Takes one count before spinning. Reaching zero calls StopAutoSpin, and this spin runs as the
	/// last one.
	/// </summary>
	private void StartNextAutoSpin()
	{
		ShowAutoLab();
		m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum--;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AutoSpinNum == 0)
		{
			StopAutoSpin();
		}
		ShortPressSpin();
	}
}
