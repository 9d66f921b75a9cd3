/*
 * Shows a respin icon's locked reward. Awake registers for spin events, builds the background
 * atlas from the mission pack and shows frame "01". Animations run by adding a UISpriteAnimation
 * to the background; StopSpriteAnim removes one and resets the frame on StartSpin and SpinEnd. On
 * StartSpin the object destroys itself once no respins and no respin bonus remain, and OnDestroy
 * unregisters its events.
 */
using System;
using UnityEngine;

public class ReSpinIconLable_pre : ViewBase,EventHandler
{
	private UISpriteAnimation SpriteAnim;
	public UISprite ReSpinBg;
	public UIAtlas ReSpinAtlas;
	public UILabel ReSpinLable;
	public TweenScale LableTween;
	private String postfix = String.Empty;
	private Int64 money;
	
	private AudioClip m_AppearAudio;
	private AudioClip m_ActivateAudio;
	private AudioSource m_Source;

	private void Awake ()
	{
		safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
		RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
		RegisterEventHandle(EM_GAMEEVENT.ReSpinNewReset,this);
		String atlasName = "ReSpinAnim";
		ReSpinBg.atlas = InitWildAnimRes(atlasName, ReSpinAtlas, false, false);
		ReSpinBg.MakePixelPerfect();
		ReSpinBg.spriteName = "01";
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.SpinEnd) {
			StopSpriteAnim();
		}

		if (EventId == EM_GAMEEVENT.ReSpinNewReset)
		{
			LateReSpinNewReset();
		}

		if (EventId == EM_GAMEEVENT.StartSpin)
		{
			StopSpriteAnim();
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow <= 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus <= 0)
			{
				Destroy(gameObject);
			}
		}
	}

	private void LateReSpinNewReset()
	{
		PlayAnim(8,false);
		PlayActivateAudioSound();
	}


	public void PlayBonusAnim()
	{
		LableTween.Play(true);
		PlayAnim(18,true);
	}

	/// <summary>
	/// Adds a new animation component on each call, with speed as frames per second.
	/// </summary>
	public void PlayAnim(int speed, bool loop) {
		SpriteAnim = ReSpinBg.gameObject.AddComponent<UISpriteAnimation>();
		SpriteAnim.loop = loop;
		SpriteAnim.framesPerSecond = speed;
	}

	private void OneSpriteAnim()
	{
		PlayAnim(12,false);
		// Invoke finds the method by name, so renaming PlayAppearAudioSound silently drops the 0.3
		// s delayed sound.
		Invoke("PlayAppearAudioSound", 0.3f);
	}


	private void StopSpriteAnim() {
		if (ReSpinBg.gameObject.GetComponent<UISpriteAnimation>()) {
			Destroy(ReSpinBg.gameObject.GetComponent<UISpriteAnimation>());
		}
		ReSpinBg.spriteName = "01";
	}

	// 设置Respin上锁奖励显示
	public void SetIconLable(String Type, String bonus)
	{
		OneSpriteAnim();
		// Type "0" is an amount shortened by integer division: 999 gives "$999", 1500 gives "$1K",
		// 2500000 gives "$2M". Type "1" is a tier index 0/1/2 shown as Minor/Major/Grand, and
		// other indices leave the label unchanged. Int64.Parse throws on non-numeric text.
		if (Type == "0")
		{
			money = Int64.Parse(bonus);
			if (money / 1000 >= 1)
			{
				postfix = (money / 1000000) < 1 ? "K" : "M";
			}
			else
			{
				postfix = String.Empty;
			}

			if (postfix == "K")
			{
				money = money / 1000;
			}
			else if (postfix == "M")
			{
				money = money / 1000000;
			}
			
			ReSpinLable.text = "$" + money + postfix;
		}
		else if (Type == "1")
		{
			money = Int64.Parse(bonus);
			switch (money)
			{
				case 0:
					ReSpinLable.text = "Minor";
					break;
				case 1:
					ReSpinLable.text = "Major";
					break;
				case 2:
					ReSpinLable.text = "Grand";
					break;
			}
		}
	}
	
	//初始化动画
	private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
	{
		// Reuses an atlas already cached under resName, otherwise builds one from the mission
		// texture, with the "line" variant when ifDel is set. Returns null when no texture is
		// found.
		UIAtlas tmpAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		if(tmpAtlas == null)
		{
			string missName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D tmpTexture2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missName,resName);
			if(tmpTexture2D != null)
			{
				if(ifDel)
				{
					tmpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTexture2D,resName,modelAtlas,"line");
				}
				else
				{
					tmpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTexture2D,resName,modelAtlas);
				}
			}
		}
		return tmpAtlas;
	}

	private void OnDestroy ()
	{
		UnregisterObjEvent(this);
	}

	public void PlayAppearAudioSound(){
		string mTag = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// When the pack has no clip, the clip from an earlier call is kept. Both play methods
		// share m_Source, so the last sound started replaces the reference.
		if(ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "RespinAppear") != null)
			m_AppearAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "RespinAppear");
		if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AppearAudio, false);	
		}
	}

	public void PlayActivateAudioSound(){
		string mTag = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if(ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "RespinActivate") != null)
			m_ActivateAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mTag, "RespinActivate");
		if(ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
		{
			m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ActivateAudio, false);	
		}
	}
}
