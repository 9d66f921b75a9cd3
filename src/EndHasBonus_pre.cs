/*
 * Shows the end-of-race result view. In rank-only mode it lists the rankings and closes. In bonus
 * mode it shows the prize breakdown, an optional paid turntable, a share toggle, and a close flow
 * that credits coins. Start picks the mode from V_isOnlyRank, and all of it reads the race end
 * info held in m_RaceDB. A paid spin arrives as a CheckPay event, which sets the curve parameters
 * that Update animates. When the wheel stops, hasbuyTurntableMega changes how EndOpenShop credits
 * the prize. EndOpenShop then starts a delay that Update counts down before OnClickClose2 tears
 * the view down.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Resources;

/// <summary>
/// Receives events through HandleEventMsg and alert callbacks through F_ShowAlert and
/// F_ClosedAlert.
/// </summary>
public class EndHasBonus_pre : ViewBase, AlertHandler, EventHandler
{
	public GameObject loading;

	//轉盤動畫
	private double AllNum = 0;
	public GameObject Main, TurntableBtn, Turntable, TurntableClose;
	public BoxCollider TurntableBox;
	public UILabel Price2B;
	public Transform TurntablePre2;
	/// <summary>
	/// Wheel angle follows scale·(atan((t−mid)/param) − offset), so it is fastest at t =
	/// m_dCurveMid2 seconds and lands on the target angle at t = m_dwRotateTime2. With the defaults
	/// (7, 1, 15), the denominator is atan(8) − atan(−7) ≈ 1.446 + 1.429 = 2.875.
	/// </summary>
	public float m_dCurveMid2 = 7.0f;
	public float m_dCurveParam2 = 1.0f;
	public float m_dRotateAngle2 = 3600f;
	public float m_dwRotateTime2 = 15f;
	public TweenPosition EndTween2;
	public UILabel BonusText2;
	public UILabel BonusText3;
	public UILabel VipBonusText2;
	public UILabel AllBonusText2;
	private float m_dCurAngle2 = 0;
	private float m_dTime2 = 0.000000f;
	private float m_dCurveScale2 = 0;
	private float m_dCurveOffset2 = 0;
	/// <summary>
	/// True while Update is animating the wheel; CheckPay sets it and Update clears it when time
	/// runs out.
	/// </summary>
	public bool m_IfStartRotation2 = false;
	/// <summary>
	/// Set only by InitSecond when a turntable price exists; without it, a CheckPay event credits
	/// nothing to the wheel.
	/// </summary>
	private bool m_IfStart2 = false;
	//音效
	public AudioClip WheelSound;
	/// <summary>
	/// Handles are kept so the looping wheel sound and the end sound can be stopped on stop or
	/// close.
	/// </summary>
	private AudioSource m_wheelSound;
	public AudioClip EndWheelSound;
	private AudioSource m_EndWheelSound;

	//比賽獎勵
	public GameObject Bonus, Rank, RankBoxPre, ListRoot;
	public UIDraggablePanel ListDrag;
	public EndRankInfo_pre RankBoxPreBonus;
	public GameObject ListRootBonus;
	public UIDraggablePanel ListDragBonus;
	public UILabel rankNum, WinNum, VipNum, AllBonus;
	public UISprite MissionIcon, MissionIcon2, MissionIconRank;
	public GameObject First, Second;
	public AudioClip ConestWinAudioClipTop3, ConestWinAudioClipOther;
	public AudioClip CloseSound;
	/// <summary>
	/// Two preloaded icon atlases; mission icons are looked up in them as
	/// "&lt;RaceMissionName&gt;_1" before falling back to a png in the resource pack.
	/// </summary>
	private UIAtlas[] PrefabIconAtlas = new UIAtlas[2];
	private int m_tempRankNum = 0;

	//分享臉書
	public GameObject FaceBookObj;
	public UISprite ShareObj;
	public UILabel ShareLab;

	//加入VIP
	public GameObject BecomeVip;
	
	/// <summary>
	/// Row i sits at y = m_StartY + i·m_BoxHeght, e.g. row 3 at 278 − 258 = 20.
	/// </summary>
	private int m_BoxHeght = -86, m_StartY = 278;
	/// <summary>
	/// Visible row count; dragging is enabled only when more rows than this exist (5 rank-only, 4
	/// bonus).
	/// </summary>
	private int m_CanDragMaxNum = 5;
	private int m_NeedShowNum;
	private bool m_IfDelay3 = false;
	/// <summary>
	/// Seconds EndOpenShop waits, via Update, before closing or handing off to the top-race step.
	/// </summary>
	private float m_DelayGo3 = 0, m_DelayTime3 = 3.0f;
	/// <summary>
	/// When true, OnClickClose2 opens the shop alert after closing.
	/// </summary>
	private bool m_IfShop;
	/// <summary>
	/// Set by F_ShowAlert ("0" gives true) and picks which coin-add event EndOpenShop sends.
	/// </summary>
	private bool m_IfScence;
	private bool m_IfDelayTop = false;
	private float m_DelayGoTop = 0, m_DelayTimeTop = 1.0f;
	/// <summary>
	/// Set when the paid spin finishes; EndOpenShop reads it to credit only the spin result and
	/// then clears it.
	/// </summary>
	private bool hasbuyTurntableMega;
	private bool m_IfBonus = true;
	void Start()
	{
		// Database access is made ready before any m_ControlMgr lookups below.
		safeUseDB();
		//註冊事件
		RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		RegisterEventHandle(EM_GAMEEVENT.PayOver, this);

		for (int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			// Atlases must be loaded before any icon lookup in this method, setInfo or
			// CheckEnoughBox.
			PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/8新UI/NewIcon" + (i + 1));
		}

		// Without end info there is nothing to show, so the view closes at once and the rest,
		// including DisableLoading, is skipped.
		if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo == null)
		{
			OnClickClose2();
			return;
		}

		if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
		{
			//只是參賽
			m_IfBonus = false;
			Rank.SetActive(true);
			m_CanDragMaxNum = 5;
			ListRoot.SetActive(true);
						// First pass only checks whether any atlas has the sprite; the second pass
						// takes the first atlas that does. If none has it, the png is loaded only
						// when the file exists, otherwise the icon is left unchanged.
						bool IfPreLoad = false;
						for (int i = 0; i < PrefabIconAtlas.Length; i++)
						{
							if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1"))
							{
								IfPreLoad = true;
							}
						}
						if (IfPreLoad)
						{
							for (int i = 0; i < PrefabIconAtlas.Length; i++)
							{
								if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1"))
								{
									MissionIcon.atlas = PrefabIconAtlas[i];
									MissionIcon2.atlas = PrefabIconAtlas[i];
									break;
								}
							}
				MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
				MissionIcon2.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
						}
						else
						{
							string mapIconPath = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1.png";
							if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(mapIconPath))
							{
								Texture2D mapIconImg = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(mapIconPath);
								m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, mapIconPath, mapIconImg, "AllPngWH", "icon");
								m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon2, mapIconPath, mapIconImg, "AllPngWH", "icon");
							}
						}

						// Sprite scale sets its on-screen pixel size.
						MissionIcon.transform.localScale = new Vector3(200, 200, 1);
						MissionIcon2.transform.localScale = new Vector3(130, 130, 1);
		}
		else
		{
			//有獎金
			m_IfBonus = true;
			Bonus.SetActive(true);
			m_CanDragMaxNum = 4;
			RankBoxPreBonus.gameObject.SetActive(true);
			ListRootBonus.SetActive(true);
		}

		// Share and payment events are registered only in bonus mode, since only that mode can
		// share or buy a spin.
		if (m_IfBonus)
		{
			//分享結果
			RegisterEventHandle(EM_GAMEEVENT.EndShare, this);
			RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
			// FbShare "0" means no share reward: the button moves 200 units right and uses the
			// other text. Otherwise the amount is parsed and grouped, e.g. "25000" becomes
			// "25,000" in an invariant-style culture.
			if (m_ControlMgr.m_PhoneHelper.m_FeedAdd != string.Empty)
			{
				if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
				{
					ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10136), long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare).ToString("n0"));
				}
				else
				{
					FaceBookObj.transform.localPosition = new Vector3(FaceBookObj.transform.localPosition.x + 200, FaceBookObj.transform.localPosition.y, FaceBookObj.transform.localPosition.z);
					ShareLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10137));
				}
			}
			setInfo();
			playWinAudio();
			InitSecond();
		}
		// Must be set before CheckEnoughBox, which loops over it.
		m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRankRewardNum;
		CheckEnoughBox();
		DisableLoading();
	}

	/// <summary>
	/// Runs three independent timers: the wheel spin, the close delay after EndOpenShop, and the
	/// extra top-race delay.
	/// </summary>
	void Update()
	{
		if (m_IfStartRotation2)
		{
			m_dTime2 += Time.deltaTime;
			if (m_dTime2 <= m_dwRotateTime2)
			{
				// Offset is atan(−mid/param), so the angle is 0 at t = 0. The result is negated so
				// the wheel turns in the negative z direction.
				m_dCurAngle2 = m_dCurveScale2 * (Mathf.Atan((m_dTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
				m_dCurAngle2 = -m_dCurAngle2;
				TurntablePre2.localEulerAngles = new Vector3(0, 0, m_dCurAngle2);
			}
			else
			{
				//停止轉動
				m_IfStartRotation2 = false;
				// Only the fields reset here; the wheel transform keeps the last angle drawn.
				m_dTime2 = 0;
				m_dCurAngle2 = 0;
				EndTween2.enabled = true;
				// Tells EndOpenShop that Reward now holds the spin result.
				hasbuyTurntableMega = true;
				if (m_wheelSound != null && m_wheelSound.isPlaying)
				{
					m_wheelSound.Stop();
				}
				if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
				{
					m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
				}
			}
		}

		if (m_IfDelay3)
		{
			m_DelayGo3 += Time.deltaTime;
			if (m_DelayGo3 > m_DelayTime3)
			{
				//比賽拿取勝利獎勵
				m_IfDelay3 = false;
				// For a first champion, the main panel is hidden and AddRank "1" is sent, then
				// m_IfDelayTop closes the view after one more second.
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace)
				{
					//第一個冠軍者
					m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace = false;
					Main.SetActive(false);
					m_IfDelayTop = true;
					m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
					m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "1", null);
				}
				else
				{
					OnClickClose2();
				}
			}
		}

		if (m_IfDelayTop)
		{
			m_DelayGoTop += Time.deltaTime;
			if (m_DelayGoTop > m_DelayTimeTop)
			{
				m_IfDelayTop = false;
				OnClickClose2();
			}
		}
	}

	/// <summary>
	/// Unregistering first stops further events reaching a closing view. Icon images added with tag
	/// "icon" are released here.
	/// </summary>
	private void OnClickClose2()
	{
		UnregisterObjEvent(this);
		m_ControlMgr.m_DBMgr.m_RaceDB.DeleteOneRace();
		m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
		m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
		if (m_IfShop)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0");
		}
	}

	private void OnClickRank()
	{
		Rank.SetActive(true);
		Bonus.SetActive(false);
	}

	/// <summary>
	/// In bonus mode this returns to the bonus panel; in rank-only mode it closes the whole view
	/// with a sound.
	/// </summary>
	private void OnClickRankClose()
	{
		if (m_IfBonus)
		{
			Rank.SetActive(false);
			Bonus.SetActive(true);
		}
		else
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
			}
			OnClickClose2();
		}
	}

	/// <summary>
	/// Sets the rank icon with the same atlas-then-png lookup, then builds one row per ranked
	/// entry. The entry matching the current user also fills the pinned RankBoxPreBonus row with
	/// the same index. With zero entries no rows are built.
	/// </summary>
	private void CheckEnoughBox()
	{
		bool IfPreLoad = false;
		for (int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1"))
			{
				IfPreLoad = true;
			}
		}
		if (IfPreLoad)
		{
			for (int i = 0; i < PrefabIconAtlas.Length; i++)
			{
				if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1"))
				{
					MissionIconRank.atlas = PrefabIconAtlas[i];
					break;
				}
			}
			MissionIconRank.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
		}
		else
		{
			string mapIconPath = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1.png";
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(mapIconPath))
			{
				Texture2D mapIconImg = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(mapIconPath);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRank, mapIconPath, mapIconImg, "AllPngWH", "icon");
			}
		}
		MissionIconRank.transform.localScale = new Vector3(164, 328, 1);

		for (int i = 0; i < m_NeedShowNum; i++)
		{
			CreateBox(i);
			if (m_ControlMgr.m_DBMgr.m_RaceDB.F_GetRankRewardInfo(i).UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
			{
				RankBoxPreBonus.F_InitRankBox(i);
			}

		}
		CheckCanDragItem();
	}

	private void CreateBox(int index)
	{
		// Assigning transform.parent keeps world scale, so localScale is reset to 1 after the
		// reparent.
		GameObject NewBox = (GameObject)Instantiate(RankBoxPre);
		NewBox.name = "RankBox_" + index;
		if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
		{
			NewBox.transform.parent = ListRoot.transform;
		}
		else
		{
			NewBox.transform.parent = ListRootBonus.transform;
		}
		NewBox.transform.localPosition = new Vector3(0, m_StartY + index * m_BoxHeght, -1);
		NewBox.transform.localScale = new Vector3(1, 1, 1);
		EndRankInfo_pre script = NewBox.GetComponent<EndRankInfo_pre>();
		if (script != null)
		{
			script.F_InitRankBox(index);
		}
	}

	/// <summary>
	/// Example: in bonus mode with 6 rows, 6 &gt; 4 enables dragging; with exactly 4 rows it stays
	/// off.
	/// </summary>
	private void CheckCanDragItem()
	{
		if (m_NeedShowNum > m_CanDragMaxNum)
		{
			if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
			{
				ListDrag.enabled = true;
			}
			else
			{
				ListDragBonus.enabled = true;
			}
		}
		else
		{
			if (m_ControlMgr.m_DBMgr.m_RaceDB.V_isOnlyRank)
			{
				ListDrag.enabled = false;
			}
			else
			{
				ListDragBonus.enabled = false;
			}
		}

	}

	//事件回應
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		// ESC in rank-only mode closes at once.
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			if (m_IfBonus)
			{
				//esc
				if (!Turntable.activeSelf && !m_IfDelay3 && !m_IfDelayTop)
				{
					if (Rank.activeSelf)
					{
						Rank.SetActive(false);
						Bonus.SetActive(true);
					}
					else
					{
						OnClickShowBonus();
					}
				}
			}
			else
			{
				OnClickClose2();
			}
		}
		else if (EventId == EM_GAMEEVENT.EndShare)
		{
			// "3" closes and then opens the shop, "4" closes without it; other values are ignored.
			if (Parameter1 == "3" )
			{
				EndOpenShop(true);
			}else if(  Parameter1 == "4")
			{
				EndOpenShop(false);
			}
		}
		else if (EventId == EM_GAMEEVENT.CheckPay)
		{
            // Any value other than "False" clears the first-purchase fields.
            if(Parameter1 != "False")
			{
				m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
				m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
			}
			// Only a positive gold result spins. Close and tap input are disabled so the wheel
			// cannot be dismissed mid-spin.
			if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
			{
				TurntableClose.SetActive(false);
				TurntableBox.enabled = false;
				// V_RaceIndex selects both the multiplier shown and the sector where the wheel
				// stops.
				int i = m_ControlMgr.m_DBMgr.m_ShopDB.V_RaceIndex;
				float middle = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntableMega[i];
				if (m_IfStart2)
				{
					// Sectors are 22.5° apart. Example: with the default 3600 and i = 2, the
					// target is 3600 + 360 − 45 = 3915°. The value accumulates across spins.
					m_dRotateAngle2 = m_dRotateAngle2 + 360 - ((i) * 22.5f);
					m_IfStartRotation2 = true;
					// Offset and scale are set before Update's next frame reads them. With the
					// defaults, scale ≈ 3915 / 2.875 ≈ 1362.
					m_dCurveOffset2 = Mathf.Atan(-m_dCurveMid2 / m_dCurveParam2);
					m_dCurveScale2 = m_dRotateAngle2 / (Mathf.Atan((m_dwRotateTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
					BonusText2.text = AllNum.ToString("n0");
					// Reward is overwritten with the spin result, which EndOpenShop later credits.
					m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString();

					// A multiplier with a fraction shows one decimal (1.5 shows "1.5"); a whole
					// one shows none (2 shows "2").
					if (middle - (int)middle > 0)
					{
						VipBonusText2.text = middle.ToString("n1");
					}
					else
					{
						VipBonusText2.text = middle.ToString("n0");
					}

					AllBonusText2.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
					if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
					{
						m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
					}
				}
			}
		}
		else if (EventId == EM_GAMEEVENT.PayOver)
		{
			// Payment finished, so the purchase overlay started by OnClickTurntable is hidden.
			DisableLoading();
		}
	}

	private void setInfo()
	{
		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
		m_tempRankNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Rank;
		// Ranks 3 and below show the top layout; playWinAudio uses the same split.
		if (m_tempRankNum <= 3)
		{
			First.SetActive(true);
		}
		else
		{
			Second.SetActive(true);
		}
		rankNum.text = m_tempRankNum.ToString("n0");

		bool IfPreLoad = false;
		for (int i = 0; i < PrefabIconAtlas.Length; i++)
		{
			if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1"))
			{
				IfPreLoad = true;
			}
		}
		if (IfPreLoad)
		{
			for (int i = 0; i < PrefabIconAtlas.Length; i++)
			{
				if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1"))
				{
					MissionIcon.atlas = PrefabIconAtlas[i];
					MissionIcon2.atlas = PrefabIconAtlas[i];
					break;
				}
			}
			MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
			MissionIcon2.spriteName = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1";
		}
		else
		{
			string mapIconPath = "icon/" + m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.RaceMissionName + "_1.png";
			if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(mapIconPath))
			{
				Texture2D mapIconImg = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(mapIconPath);
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, mapIconPath, mapIconImg, "AllPngWH", "icon");
				m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon2, mapIconPath, mapIconImg, "AllPngWH", "icon");
			}
		}

		MissionIcon.transform.localScale = new Vector3(200, 200, 1);
		MissionIcon2.transform.localScale = new Vector3(130, 130, 1);

		double middle = double.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore);

        // A zero VIP extra combined with F_CtrlsInfo(3) shows the become-VIP prompt.
        if (middle == 0 && m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
		{
			BecomeVip.SetActive(true);
		}

		VipNum.text = middle.ToString("n0");

		double right = double.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
		WinNum.text = right.ToString("n0");

		// Example: VipMore "2000" and Reward "10000" give 12000, shown as "12,000". This total is
		// also the amount EndOpenShop deducts after a paid spin.
		AllNum = middle + right;

		AllBonus.text = AllNum.ToString("n0");


		BonusText3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10349), AllBonus.text);

		//一笔赢钱多少就是记录
		m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestTournamentWin, (long)AllNum);
	}

	/// <summary>
	/// The share sprite's enabled state is the share choice that OnClickOpenShop and
	/// OnClickShowBonus read.
	/// </summary>
	private void OnClickOther()
	{
		if (ShareObj.enabled)
		{
			ShareObj.enabled = false;
		}
		else
		{
			ShareObj.enabled = true;
		}
	}

	/// <summary>
	/// When a shared feed is sent, this method does not close the view. The EndShare handler later
	/// calls EndOpenShop with "3" (shop) or "4".
	/// </summary>
	private void OnClickOpenShop()
	{
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			if (ShareObj.enabled)
			{
				if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
				{
					m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, true, true);
				}
				else
				{
					m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, true, false);
				}

					m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_contest");
			}
			else
			{
				EndOpenShop(true);
			}
		}
		else
		{
			EndOpenShop(true);
		}
	}


	/// <summary>
	/// Hides the panels and starts the 3-second close delay, then credits coins.
	/// </summary>
	private void EndOpenShop(bool IfShop)
	{
		m_IfShop = IfShop;
		m_IfDelay3 = true;
		Bonus.SetActive(false);
		Turntable.SetActive(false);

		//计算金额

		long tempnum = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.VipMore) + long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
		// After a paid spin, Reward holds the spin gold, so only it is credited and the earlier
		// AllNum is subtracted. Example: AllNum 12000 and gold 24000 give −12000 points, then
		// +24000 through the event.
		if (hasbuyTurntableMega)
		{
			tempnum = long.Parse(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.Reward);
			// 扣乘2金额
			m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(long.Parse(AllNum.ToString()) * -1);
			hasbuyTurntableMega = false;
		}

		m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0);
		// The entry scene chooses the coin-add event. Both branches log the same analytics line,
		// with mission id 0 when no mission is set.
		if (m_IfScence)
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, tempnum.ToString(), "true");
			int missionId = 0;
			if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
			{
				missionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
			}
			m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0
				+ "|G:" + missionId + "|E:" + 10 + "|I:" + 0 + "|C:" + tempnum + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" +0);
		}
		else
		{
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin2, tempnum.ToString(), "false");
			int missionId = 0;
			if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
			{
				missionId = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
			}
			m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId + "|M:" + 0
				+ "|G:" + missionId + "|E:" + 10 + "|I:" + 0 + "|C:" + tempnum + "|A:" + m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint + "|O:" + 0);
		}
	}

	/// <summary>
	/// Same as OnClickOpenShop without the shop. When not logged in with sharing checked, it starts
	/// login instead of closing.
	/// </summary>
	private void OnClickShowBonus()
	{
		if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
		{
			if (ShareObj.enabled)
			{
				if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.FbShare != "0")
				{
					m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, false, true);
				}
				else
				{
					m_ControlMgr.m_FbHelper.F_SendFeed(EM_ShareStyle.WinRace, false, false);
				}
				m_ControlMgr.m_PhoneHelper.GetSocialTrack("fb", "share", "socil_share_contest");
			}
			else
			{
				EndOpenShop(false);
			}
		}
		else
		{
			if (ShareObj.enabled)
			{
				m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
			}
			else
			{
				EndOpenShop(false);
			}
		}
	}
	
	void OnDisable()
	{
		// A pending random activity shows its info box and requests the activity with from = 3 as
		// this view goes away.
		if(m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType != string.Empty)
		{
			m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RandomActiveInfoBox, string.Empty);
			Hashtable RandomActivity = new Hashtable();
			RandomActivity.Add("type",m_ControlMgr.m_DBMgr.m_RaceDB.M_RandomActivityType);
			RandomActivity.Add("from",3);
			m_ControlMgr.m_DBMgr.m_SettingDB.F_GetRandomAct(RandomActivity);
			m_ControlMgr.m_DBMgr.m_SettingDB.StopRandomCallBack = false;
		}
	}	

	//新Share畫面
	private void OnClickShowBonus2()
	{
		// Both wheel sounds are stopped so they do not outlive the view.
		if (m_wheelSound != null && m_wheelSound.isPlaying)
		{
			m_wheelSound.Stop();
		}
		if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
		{
			m_EndWheelSound.Stop();
		}
		EndOpenShop(false);
	}

	//啥場景進入
	public void F_ShowAlert(string Parameter)
	{
		if (Parameter == "0")
		{
			m_IfScence = true;
		}
		else
		{
			m_IfScence = false;
		}
	}


	//離開去Share
	public void F_ClosedAlert()
	{
		// DB access is ensured again because this callback can arrive outside Start's flow.
		safeUseDB();
			OnClickShowBonus();
	}


	private void playWinAudio()
	{
		if (m_tempRankNum <= 3)
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ConestWinAudioClipTop3, false);
			}
		}
		else
		{
			if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ConestWinAudioClipOther, false);
			}
		}
	}

	/// <summary>
	/// Called by name from OnClickBuy's Invoke, so renaming it breaks that call.
	/// </summary>
	private void CancelSendDesc2()
	{
		m_ControlMgr.m_PhoneHelper.CancelCloseShop();
	}

	private void OnClickBuy()
	{
		m_ControlMgr.m_PhoneHelper.SendDesc(32);
		// Cancels the shop notice five seconds after opening the turntable.
		Invoke("CancelSendDesc2", 5);

		Turntable.SetActive(true);
		Bonus.SetActive(false);
	}

	private void OnClickBuyEnd()
	{
		Turntable.SetActive(false);
		Bonus.SetActive(true);
	}

	private void OnClickTurntable()
	{
		m_ControlMgr.m_PhoneHelper.F_BuyItem(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE",32);
		// The editor skips the overlay. Elsewhere, the overlay hides on PayOver or after 30
		// seconds. The timer is cancelled first so repeated taps do not stack timers.
		if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			loading.SetActive(true);
			CancelInvoke("DisableLoading");
			Invoke("DisableLoading",30);
		}
	}

	void DisableLoading()
	{
		// Also cancels any pending timeout, so a later timer cannot fire after PayOver has already
		// hidden the overlay.
		CancelInvoke("DisableLoading");
		loading.SetActive(false);
	}
	
	private void InitSecond()
	{
		// The turntable is offered only when a price exists, which also enables spinning in
		// CheckPay.
		if (m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice != string.Empty)
		{
			TurntableBtn.SetActive(true);
			m_IfStart2 = true;

			Price2B.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10140), m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePrice);

			m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_ControlMgr.m_DBMgr.m_RaceDB.V_GetRaceEndInfo.TurntablePid);
		}
	}
}
