/*
 * Runs a slot machine's respin and jackpot header. It listens for game events and switches between
 * a jackpot bar and a respin bar by playing two position tweens. It also counts down the remaining
 * respins and animates three jackpot amounts up toward their targets. Start and the event handlers
 * read m_myMission and slotsAndRewardMgr, which only InitScr assigns, so InitScr is expected to
 * run first. The respin flow is chained through delayed Invoke calls: StartToRespin schedules
 * DoRespinSpin, which updates the counter and notifies SlotsWinLineMgr.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReSpinNew_pre : ViewBase, EventHandler
{
	/// <summary>
	/// Mission data assigned in InitScr. It supplies the respin counts and the jackpot base values.
	/// </summary>
	private MissionDB.MissionInfo m_myMission;

	public GameObject ReSpinBigAnim;

	public Transform MiniTf;

	public Transform MajorTf;

	public Transform GrandTf;

	public UISprite JackPotBg;

	public UISprite RespinBg;

	public GameObject freespinEff;

	public TweenPosition JackPotTP;

	public TweenPosition RespinTP;

	public UILabel ReSpinNewNumLabel;

	public GameObject ReSpinNewIconObj;

	[HideInInspector]
	public Dictionary<int, GameObject> ReSpinNewIconLableDic = new Dictionary<int, GameObject>();

	public UILabel MiniValue;

	public UILabel MajorValue;

	public UILabel GrandValue;

	public GameObject[] JackPotEff;

	private SlotsAndRewardMgr slotsAndRewardMgr;

	/// <summary>
	/// Displayed jackpot amounts. They are floats so they can grow by fractions each frame while
	/// chasing the long targets below.
	/// </summary>
	private float MinorBonusGo;

	private float MajorBonusGo;

	private float GrandBonusGo;

	private long MinorBonus;

	private long MajorBonus;

	private long GrandBonus;

	/// <summary>
	/// Per-second growth rates, worked out as the gap between target and displayed value divided by
	/// speed.
	/// </summary>
	private float MinorSpeed;

	private float MajorSpeed;

	private float GrandSpeed;

	private AudioClip m_ResetAudio;

	private AudioClip m_BonusAudio;

	private AudioClip m_ReadyAudio;

	private AudioSource m_Source;

	/// <summary>
	/// Starts true. CheckOpenBar clears it when free spins begin and sets it again when they end,
	/// so each minify change is sent once per transition.
	/// </summary>
	private bool ifPlayAnim = true;

	/// <summary>
	/// Seconds over which a jackpot gap is closed; a gap of 3000 grows at 1000 per second.
	/// </summary>
	private float speed = 3f;

	private float DoRespinSpinTime = 4f;

	/// <summary>
	/// Starts from zero displayed values, so on the first pass each jackpot counts up from 0 to its
	/// target over speed seconds.
	/// </summary>
	private void Start()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.FreeSpinClickSpinStart, this);
		RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
		RegisterEventHandle(EM_GAMEEVENT.ReSpinNewReset, this);
		RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
		CheckOpenBar();
		// JackPotEffNum is used directly as an index and must lie within the JackPotEff array.
		JackPotEff[m_ControlMgr.m_DBMgr.m_slotsDB.JackPotEffNum].SetActive(value: true);
		// Position arrays are optional; when one is present it needs at least three entries, read
		// as x, y, z.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr != null)
		{
			MiniTf.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr[0], m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr[1], m_ControlMgr.m_DBMgr.m_slotsDB.V_MiniPosArr[2]);
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr != null)
		{
			MajorTf.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr[0], m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr[1], m_ControlMgr.m_DBMgr.m_slotsDB.V_MajorPosArr[2]);
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr != null)
		{
			GrandTf.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr[0], m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr[1], m_ControlMgr.m_DBMgr.m_slotsDB.V_GrandPosArr[2]);
		}
		// Target = fixed part + base × play cost; OnceMinor 500, OnceMinorBase 10 and cost 100
		// give 1500.
		MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		MinorSpeed = (float)(MinorBonus - MinorBonusGo) / speed;
		MajorSpeed = (float)(MajorBonus - MajorBonusGo) / speed;
		GrandSpeed = (float)(GrandBonus - GrandBonusGo) / speed;
		// A zero or negative gap snaps the display straight to the target, so a lowered target is
		// shown at once instead of counting down.
		if (MinorSpeed <= 0f)
		{
			MinorSpeed = 0f;
			MinorBonusGo = MinorBonus;
		}
		if (MajorSpeed <= 0f)
		{
			MajorSpeed = 0f;
			MajorBonusGo = MajorBonus;
		}
		if (GrandSpeed <= 0f)
		{
			GrandSpeed = 0f;
			GrandBonusGo = GrandBonus;
		}
	}

	/// <summary>
	/// Shows the respin bar if respins remain, otherwise the jackpot bar; when free spins are
	/// active both bars are then hidden.
	/// </summary>
	public void InitScr(GameObject father)
	{
		slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		InitBG();
		if (m_myMission.RespinSpinNumNow > 0)
		{
			JackPotTP.Play(forward: false);
			RespinTP.Play(forward: true);
		}
		else
		{
			StartToJackPot();
		}
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
		{
			StartToFreeSpin();
		}
	}

	/// <summary>
	/// Loads the JackPotBg and RespinBg textures from the resource pack named after the mission and
	/// swaps them into the two sprites.
	/// </summary>
	private void InitBG()
	{
		string atlasName = "JackPotBg";
		string resPack = m_myMission.name;
		Texture2D oTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPack, atlasName);
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(JackPotBg, atlasName, oTexture, "AllPngWH", string.Empty);
		oTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resPack, "RespinBg");
		m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(RespinBg, "RespinBg", oTexture, "AllPngWH", string.Empty);
	}

	/// <summary>
	/// The checks are independent ifs, so slotsResultOk runs two branches: it hides the free spin
	/// effect and also recomputes the targets.
	/// </summary>
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.CanSpin)
		{
			CheckOpenBar();
			if (m_myMission.RespinSpinNumNow <= 0)
			{
				StartToJackPot();
			}
		}
		if (EventId == EM_GAMEEVENT.FreeSpinClickSpinStart)
		{
			StartToFreeSpin();
		}
		if (EventId == EM_GAMEEVENT.SpinEnd)
		{
			// Waits 3 seconds after the spin ends before the counter label is refreshed.
			Invoke("LateSetReSpinNewNum", 3f);
		}
		if (EventId == EM_GAMEEVENT.slotsResultOk)
		{
			PlayFreeSpinEff(playNow: false);
		}
		if (EventId == EM_GAMEEVENT.ReSpinNewBouns)
		{
			PlayBonusAudioSound();
		}
		if (EventId == EM_GAMEEVENT.ReSpinNewReset)
		{
			StartToRespin();
		}
		// Same recompute as in Start, so a play-cost change raises jackpots with animation and
		// lowers them instantly.
		if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)
		{
			MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			MinorSpeed = (float)(MinorBonus - MinorBonusGo) / speed;
			MajorSpeed = (float)(MajorBonus - MajorBonusGo) / speed;
			GrandSpeed = (float)(GrandBonus - GrandBonusGo) / speed;
			if (MinorSpeed <= 0f)
			{
				MinorSpeed = 0f;
				MinorBonusGo = MinorBonus;
			}
			if (MajorSpeed <= 0f)
			{
				MajorSpeed = 0f;
				MajorBonusGo = MajorBonus;
			}
			if (GrandSpeed <= 0f)
			{
				GrandSpeed = 0f;
				GrandBonusGo = GrandBonus;
			}
		}
	}

	/// <summary>
	/// Sets minify to "max" on the first check with free spins active and to "min" once they end,
	/// restoring the jackpot bar unless respins remain.
	/// </summary>
	private void CheckOpenBar()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && ifPlayAnim)
		{
			slotsAndRewardMgr.minify = "max";
			ifPlayAnim = false;
		}
		else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && !ifPlayAnim)
		{
			if (m_myMission.RespinSpinNumNow <= 0)
			{
				StartToJackPot();
			}
			slotsAndRewardMgr.minify = "min";
			ifPlayAnim = true;
		}
	}

	/// <summary>
	/// Each displayed value grows by rate × deltaTime and snaps to the target once the remaining
	/// gap drops below a thousandth of the rate; that test also catches overshoot. With a target of
	/// 1500, a displayed 1499.9 and a rate of 500, the gap 0.1 &lt; 0.5, so it snaps.
	/// </summary>
	private void Update()
	{
		if ((float)MinorBonus - MinorBonusGo < MinorSpeed / 1000f)
		{
			MinorBonusGo = MinorBonus;
		}
		else
		{
			MinorBonusGo += MinorSpeed * Time.deltaTime;
		}
		if ((float)MajorBonus - MajorBonusGo < MajorSpeed / 1000f)
		{
			MajorBonusGo = MajorBonus;
		}
		else
		{
			MajorBonusGo += MajorSpeed * Time.deltaTime;
		}
		if ((float)GrandBonus - GrandBonusGo < GrandSpeed / 1000f)
		{
			GrandBonusGo = GrandBonus;
		}
		else
		{
			GrandBonusGo += GrandSpeed * Time.deltaTime;
		}
		// "n0" formats with group separators and no decimals.
		MiniValue.text = MinorBonusGo.ToString("n0");
		MajorValue.text = MajorBonusGo.ToString("n0");
		GrandValue.text = GrandBonusGo.ToString("n0");
	}

	private void LateSetReSpinNewNum()
	{
		SetReSpinNewNum(m_myMission.RespinSpinNumNow, m_myMission.RespinSpinNumAll);
	}

	/// <summary>
	/// A y of 325 is treated as the respin bar already being in place, since StartToRespin then
	/// skips the tween. When the count is 3, the reset effect plays now if the bar is in place,
	/// otherwise 2.5 s later.
	/// </summary>
	public void SetReSpinNewNum(int now, int All)
	{
		if (now == 3 && RespinTP.transform.localPosition.y == 325f)
		{
			LatePlayFreeSpinEff();
		}
		else if (now == 3 && RespinTP.transform.localPosition.y != 325f)
		{
			Invoke("LatePlayFreeSpinEff", 2.5f);
		}
		// Clamped only for the label; a count of -1 shows as "0/All".
		if (now < 0)
		{
			now = 0;
		}
		ReSpinNewNumLabel.text = now + "/" + All;
	}

	private void LatePlayFreeSpinEff()
	{
		PlayFreeSpinEff(playNow: true);
		PlayResetAudioSound();
	}

	public void PlayFreeSpinEff(bool playNow)
	{
		freespinEff.gameObject.SetActive(playNow);
	}

	/// <summary>
	/// Does nothing during free spins. If the bar is in place, it waits 3 s, or 4 s when the count
	/// is 3 to let the reset effect play. Otherwise it shows the big animation for 2 s, slides the
	/// bars and waits 5 s.
	/// </summary>
	public void StartToRespin()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
		{
			return;
		}
		if (RespinTP.transform.localPosition.y == 325f)
		{
			if (m_myMission.RespinSpinNumNow != 3)
			{
				DoRespinSpinTime = 3f;
			}
			else
			{
				DoRespinSpinTime = 4f;
			}
			Invoke("DoRespinSpin", DoRespinSpinTime);
			return;
		}
		ReSpinBigAnim.SetActive(value: true);
		Invoke("ReSpinBigAnimClose", 2f);
		JackPotTP.Play(forward: false);
		RespinTP.Play(forward: true);
		Invoke("DoRespinSpin", 5f);
	}

	private void ReSpinBigAnimClose()
	{
		ReSpinBigAnim.SetActive(value: false);
	}

	/// <summary>
	/// Shows the stored count minus one (3 of 3 gives "2/3"), sends ReSpinNewBGM with "false", and
	/// reports to the SlotsWinLineMgr on the object named LinePanel.
	/// </summary>
	private void DoRespinSpin()
	{
		SetReSpinNewNum(m_myMission.RespinSpinNumNow - 1, m_myMission.RespinSpinNumAll);
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ReSpinNewBGM, "false", null);
		GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().RespinNewAnimOK();
	}

	/// <summary>
	/// Free spins take priority over the jackpot bar.
	/// </summary>
	public void StartToJackPot()
	{
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
		{
			StartToFreeSpin();
		}
		else
		{
			JackPotTP.Play(forward: true);
			RespinTP.Play(forward: false);
		}
	}

	/// <summary>
	/// Playing both tweens backward hides both bars.
	/// </summary>
	public void StartToFreeSpin()
	{
		JackPotTP.Play(forward: false);
		RespinTP.Play(forward: false);
	}

	/// <summary>
	/// Unregisters so the event manager no longer calls back into a destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		UnregisterObjEvent(this);
	}

	/// <summary>
	/// Stops any clip this panel started and reloads RespinReset from the mission pack. If the pack
	/// lacks it, the previously loaded clip is kept. A new clip plays only when the effect setting
	/// is nonzero.
	/// </summary>
	public void PlayResetAudioSound()
	{
		string resPack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_Source != null && m_Source.isPlaying)
		{
			m_Source.Stop();
		}
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPack, "RespinReset") != null)
		{
			m_ResetAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPack, "RespinReset");
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ResetAudio, playLoop: false);
		}
	}

	/// <summary>
	/// Same flow as PlayResetAudioSound, but with the RespinBonus clip.
	/// </summary>
	public void PlayBonusAudioSound()
	{
		string resPack = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_Source != null && m_Source.isPlaying)
		{
			m_Source.Stop();
		}
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPack, "RespinBonus") != null)
		{
			m_BonusAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resPack, "RespinBonus");
		}
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_BonusAudio, playLoop: false);
		}
	}
}
