/*
 * Shows the re-spin announcement for the current mission in one of two layouts and closes itself
 * on a timer. Start fills the first layout with the remaining count, an optional sound and the
 * mission icon, then arms a 2.5-second timer, unless the second layout is already running.
 * F_ShowAlert("1") switches to the second layout, with its own background and a 3-second timer.
 * Update counts down whichever timers are armed and calls OnClickStart, as escape and alert close
 * also do; it stops the sound, unregisters and reports OK.
 */
using System;
using UnityEngine;

public class ReSpinStart_pre : ViewBase, AlertHandler, EventHandler
{
	public GameObject FirstObj;

	public GameObject SecondObj;

	public UILabel FreeSpinNumTitle;

	public UILabel FreeSpinNum;

	public UIAtlas[] PrefabIconAtlas;

	public UISprite MissionIcon;

	public UILabel FreeSpinNumTitle2;

	public UILabel FreeSpinNum2;

	public UISprite MissionIcon2;

	public AudioClip SoundEff;

	private AudioSource m_EffSource;

	public UISprite BGUp;

	/// <summary>
	/// There are two separate countdowns. m_Ifdelay arms m_Time (2.5 s) for the first layout,
	/// m_Ifdelay2 arms m_Time2 (3 s) for the second, and m_TimeGo and m_TimeGo2 add up the frame
	/// time.
	/// </summary>
	private float m_Time = 2.5f;

	private bool m_Ifdelay;

	private float m_TimeGo;

	private float m_Time2 = 3f;

	private bool m_Ifdelay2;

	private float m_TimeGo2;

	private void Start()
	{
		this.safeUseDB();
		base.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
		// If F_ShowAlert("1") has already armed the second layout, Start only registers the escape
		// handler and leaves the first layout alone.
		if (!this.m_Ifdelay2)
		{
			// The label shows one less than V_RespinAll; for example, 6 shows as 5.
			this.FreeSpinNum.text = (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString();
			if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				this.m_EffSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.SoundEff, false);
			}
			bool flag = false;
			int i;
			// The first pass only checks whether any atlas holds a sprite named after the mission,
			// and the second takes the first such atlas. With no match the icon is loaded from
			// "icon/<name>.png" in the pack; if that file is missing, the icon keeps its previous
			// sprite.
			for (i = 0; i < this.PrefabIconAtlas.Length; i++)
			{
				if (this.PrefabIconAtlas[i].GetListOfSprites().Contains(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
				{
					flag = true;
				}
			}
			if (flag)
			{
				for (i = 0; i < this.PrefabIconAtlas.Length; i++)
				{
					if (this.PrefabIconAtlas[i].GetListOfSprites().Contains(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
					{
						this.MissionIcon.atlas = this.PrefabIconAtlas[i];
						break;
					}
				}
				this.MissionIcon.spriteName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			}
			else
			{
				string text = "icon/" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name + ".png";
				if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(text))
				{
					Texture2D mainTexture = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(text);
					ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.MissionIcon, text, mainTexture, "AllPngWH", "icon");
				}
			}
			this.MissionIcon.transform.localScale = new Vector3(250f, 250f, 1f);
			this.m_Ifdelay = true;
		}
	}

	private void Update()
	{
		if (this.m_Ifdelay)
		{
			this.m_TimeGo += Time.deltaTime;
			// The strict comparison closes the box on the first frame after the full delay has
			// passed.
			if (this.m_TimeGo > this.m_Time)
			{
				this.m_Ifdelay = false;
				this.m_TimeGo = 0f;
				this.OnClickStart();
			}
		}
		if (this.m_Ifdelay2)
		{
			this.m_TimeGo2 += Time.deltaTime;
			if (this.m_TimeGo2 > this.m_Time2)
			{
				this.m_Ifdelay2 = false;
				this.m_TimeGo2 = 0f;
				this.OnClickStart();
			}
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.EscCloseAlert)
		{
			this.OnClickStart();
		}
	}

	private void OnClickStart()
	{
		// A sound source exists only if V_Effect was non-zero when a layout was shown.
		if (this.m_EffSource != null)
		{
			this.m_EffSource.Stop();
		}
		base.UnregisterObjEvent(this);
		ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
		ViewBase.m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
	}

	public void F_ShowAlert(string Parameter)
	{
		// Only the parameter "1" does anything. A non-empty V_RespinLab selects ReSpinBG2. If
		// V_RespinNum equals V_RespinAll - 1, the title is filled with that count; otherwise the
		// count label is moved to its parent's origin.
		if (Parameter == "1")
		{
			string text = string.Empty;
			if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinLab != string.Empty)
			{
				text = "ReSpinBG2";
				if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum != ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1)
				{
					this.FreeSpinNum2.transform.localPosition = Vector3.zero;
				}
				else
				{
					this.FreeSpinNumTitle2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10300), (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString());
					this.FreeSpinNumTitle2.enabled = true;
				}
			}
			else
			{
				text = "ReSpinBG";
			}
			string missionName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			// If the pack has a mission-specific background it replaces BGUp. If not, the title
			// label is shown and the mission icon is found the same way Start finds it.
			Texture2D texture2D = ViewBase.m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, text);
			if (texture2D != null)
			{
				ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.BGUp, text, texture2D, "AllPngWH", "icon");
				this.BGUp.MakePixelPerfect();
			}
			else
			{
				this.FreeSpinNumTitle.enabled = true;
				bool flag = false;
				int i;
				for (i = 0; i < this.PrefabIconAtlas.Length; i++)
				{
					if (this.PrefabIconAtlas[i].GetListOfSprites().Contains(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
					{
						flag = true;
					}
				}
				if (flag)
				{
					for (i = 0; i < this.PrefabIconAtlas.Length; i++)
					{
						if (this.PrefabIconAtlas[i].GetListOfSprites().Contains(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
						{
							this.MissionIcon2.atlas = this.PrefabIconAtlas[i];
							break;
						}
					}
					this.MissionIcon2.spriteName = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
				}
				else
				{
					string text2 = "icon/" + ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name + ".png";
					if (ViewBase.m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(text2))
					{
						Texture2D mainTexture = ViewBase.m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(text2);
						ViewBase.m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(this.MissionIcon2, text2, mainTexture, "AllPngWH", "icon");
					}
				}
				// Scales MissionIcon2.
				this.MissionIcon2.transform.localScale = new Vector3(250f, 250f, 1f);
			}
			this.FirstObj.SetActive(false);
			this.SecondObj.SetActive(true);
			// Example: with V_RespinAll 6 and V_RespinNum 2, string 10283 is filled with 4 and 5.
			this.FreeSpinNum2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10283), (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum).ToString(), (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinAll - 1).ToString());
			if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
			{
				this.m_EffSource = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.SoundEff, false);
			}
			// The first timer is never armed on this path, so the second layout closes after 3
			// seconds.
			this.m_Ifdelay2 = true;
		}
	}

	public void F_ClosedAlert()
	{
		this.safeUseDB();
		this.OnClickStart();
	}
}
