/*
 * Shows the animated Wild icon for one reel slot and keeps it looping. Start picks an animation
 * name from the slots data, builds a sprite atlas from the matching texture in the current
 * mission's resource pack, sizes the sprite, and starts the AnimHandle. F_InitBoom or
 * F_InitFristEff must be called before Start, because Start reads the flags and slot index they
 * set. Frames advance in Update only once m_PlayAnim is set, either at Start or when a
 * StartPlayIconAnim event lists this slot in AllWinPos. PlayAnimLastFrame counts callbacks, and
 * after m_AnimMaxCount of them F_PlayAnimEnd stops and restarts the loop.
 */
using UnityEngine;

public class RewardAnim_pre : ViewBase, EventHandler {
	public UISprite WildSpr;
	public UIAtlas WildAtlas;
	public UIAtlas WildAtlas256;
	public UIAtlas WildAtlas256_5;
	bool m_ifBoom;
	public GameObject Boom;
	public GameObject[] OnlyFristEff;
	/// <summary>
	/// Holds "1", "2" or "3" to select OnlyFristEff element 0, 1 or 2; any other value takes the
	/// default path in Start.
	/// </summary>
	string OnlyFristEffNum;
	public GameObject changeWild;
	SlotsAndRewardMgr slotsAndRewardMgr;

	AnimHandle m_SpeedUpAnim = new AnimHandle();

	bool m_PlayAnim;
	/// <summary>
	/// Number of PlayAnimLastFrame callbacks before a restart; Start sets it to 16, or to 24 for
	/// the 256x170 atlas.
	/// </summary>
	private int m_AnimMaxCount = 16;
	private int m_AnimCount;
	/// <summary>
	/// Slot index as text must appear in AllWinPos for the event to start playback.
	/// </summary>
	private int iconIndex;

	AudioClip DiamondStartAudioDef;
	AudioClip m_DiamondStartAudio;
	AudioSource m_DiamondStartSource; 

	void  Start()
	{
		safeUseDB();
		UIAtlas mAtlas= null;
		//首先注册事件
		RegisterEventHandle(EM_GAMEEVENT.StartPlayIconAnim, this);	
		initSoundEff();
		PlayDiamondStartEff();

		if (mAtlas==null)
		{
			slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
			//首先预设第一个动画，如果从资源包读取不到，就读取默认的
			string MyAnimName="WildAnim";

			//如果全屏奖励是JackPot，这里使用特殊的动画
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName=="CollectIconJackPot")
			{				
				// Takes the slot index from the object's own name, so "Wild_3" gives 3; a name
				// without an underscore throws here. Later blocks overwrite MyAnimName, so the
				// last matching rule wins.
				int arg=int.Parse(name.Split('_')[1]);
				if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(arg)==8)
				{
					MyAnimName="icon_8_Anim";
				}
				else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(arg)==9)
				{
					MyAnimName="icon_9_Anim";
				}

			}
			//同上，特按模式AngelWin,也是一样的，只是读取的动画要后缀多个Eff
			if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle==9&&GameObject.Find("SpriteBarObj")||m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name=="WildMardiGras")
			{
				int arg=int.Parse(name.Split('_')[1]);
				if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(arg)==8)
				{
					MyAnimName="icon_8_AnimEff";
				}
				else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(arg)==9)
				{
					MyAnimName="icon_9_AnimEff";
				}
				else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(arg)==7)
				{
					MyAnimName="icon_7_AnimEff";
				}
				else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(arg)==10)
				{
					MyAnimName="icon_10_AnimEff";
				}	
			}
			//12代校长规则，找到的wild变为individual
			if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle==12&&GameObject.Find("SpriteBarObj"))
			{
				// Builds a name such as "icon_5_Anim" from ChIconNum.
				MyAnimName="icon_"+m_ControlMgr.m_DBMgr.m_slotsDB.ChIconNum+"_Anim";
			}
			//如果是只有第一个金光UI效果的类型
			if (OnlyFristEffNum=="1")
			{
				MyAnimName="icon_no_Anim";
			}
			else if (OnlyFristEffNum=="2")
			{
				WildSpr.gameObject.SetActive(false);
			}
			else if (OnlyFristEffNum=="3")
			{
				MyAnimName="icon_no_Anim";
			}
			//如果有特殊指定的Wild图标动画，则按照指定的动画播放，动画名字保存在数据中心
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NewWildAnim!=string.Empty)
			{			
				// A non-empty V_NewWildAnim overrides every name chosen above.
				MyAnimName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NewWildAnim;
			}

			//从资源包中读取动画，读取不到才使用默认的动画
			string MymissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D arg_Texture2D=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MymissionName,MyAnimName);
			// The two WonderlandParty missions choose the atlas by WonderlandSpc instead of
			// V_New256, and they leave m_AnimMaxCount at its field value.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name=="WonderlandParty"||m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name=="WonderlandParty2")
			{
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.WonderlandSpc==string.Empty)
				{
					mAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(arg_Texture2D,MyAnimName,WildAtlas,MyAnimName);
					WildSpr.transform.localScale=new Vector3(184,184,1);
				}
				else
				{
					mAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(arg_Texture2D,MyAnimName,WildAtlas256,MyAnimName);
					WildSpr.transform.localScale=new Vector3(256,256,1);
				}
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256==string.Empty)
			{
				// Empty V_New256 means the 184-pixel atlas, "0" the 256 square one, and any other
				// value the 256x170 atlas with 24 frames.
				mAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(arg_Texture2D,MyAnimName,WildAtlas,MyAnimName);
				WildSpr.transform.localScale=new Vector3(184,184,1);
				m_AnimMaxCount = 16;
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
			{
				mAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(arg_Texture2D,MyAnimName,WildAtlas256,MyAnimName);
				WildSpr.transform.localScale=new Vector3(256,256,1);
				m_AnimMaxCount = 16;
			} 
			else
			{
				mAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(arg_Texture2D,MyAnimName,WildAtlas256_5,MyAnimName);
				WildSpr.transform.localScale=new Vector3(256,170,1);
				m_AnimMaxCount = 24;
			}
			
		}
		else
		{			
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256==string.Empty)
			{
				WildSpr.transform.localScale=new Vector3(184,184,1);
				m_AnimMaxCount = 16;
			}
			else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
			{
				m_AnimMaxCount = 16;
				WildSpr.transform.localScale=new Vector3(256,256,1);
			}
			else
			{
				m_AnimMaxCount = 24;
				WildSpr.transform.localScale=new Vector3(256,170,1);
			}
		}

		WildSpr.atlas = mAtlas;
		// Starts on frame "01" so the first frame is shown before playback begins.
		WildSpr.spriteName = "01";
		m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
		m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
		m_SpeedUpAnim.AnimPlaySpeed=8;
		WildSpr.enabled=true;
		if (!m_SpeedUpAnim.IsPlayingAnim)
		{		
			m_AnimCount=0;
			// Each pass of the animation calls PlayAnimLastFrame on this object by name.
			m_SpeedUpAnim.F_StartPlayAnim(true,true,gameObject,"PlayAnimLastFrame");
		}
		//如果wild有爆炸效果，调用
		if (m_ifBoom)
		{
			Boom.SetActive(true);
		}


		// With no CollectEffNum set, m_PlayAnim stays false here and only the win event can start
		// the frames.
		if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildConfig.CollectEffNum!=string.Empty)
		{

			if (OnlyFristEffNum=="1")
			{
				// Maps "1" to element 0; OnlyFristEff needs as many elements as the highest mode
				// used.
				OnlyFristEff[int.Parse(OnlyFristEffNum)-1].SetActive(true);
				changeWild.SetActive(true);
				Destroy(changeWild,1.5f);
			}
			else if (OnlyFristEffNum=="2")
			{
				OnlyFristEff[int.Parse(OnlyFristEffNum)-1].SetActive(true);
				// The Wild sprite was hidden earlier in Start for mode "2"; it reappears after 2
				// seconds.
				Invoke("SetWildSprOn",2f);
			}
			else if (OnlyFristEffNum=="3")
			{
				OnlyFristEff[int.Parse(OnlyFristEffNum)-1].SetActive(true);
				changeWild.SetActive(true);
				Destroy(changeWild,1.5f);
			}
			else
			{
				// The default mode plays at once instead of waiting for the win event.
				m_PlayAnim=true;
				changeWild.SetActive(true);
				Destroy(changeWild,1.5f);
			}
		}
	}

	void SetWildSprOn()
	{
		// Removes the mode "2" glow 0.2 seconds after the Wild sprite is shown again.
		Destroy(OnlyFristEff[int.Parse(OnlyFristEffNum)-1],0.2f);
		WildSpr.gameObject.SetActive(true);
	}


	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		//接收到判断动画的消息
		if (EventId==EM_GAMEEVENT.StartPlayIconAnim&&m_ControlMgr.m_DBMgr.m_slotsDB.AllWinPos.Contains(iconIndex+""))
		{			
			// Playback stays on once set; nothing in this class clears it.
			m_PlayAnim=true;
		}
	}

	// Update is called once per frame
	void Update () {

		if (m_PlayAnim)
		{
			m_SpeedUpAnim.F_Update();	
		}

	}
	void PlayAnimLastFrame()
	{
		// For example, with m_AnimMaxCount 24 the 24th callback resets the counter and restarts
		// playback.
		m_AnimCount++;
		if (m_AnimCount>=m_AnimMaxCount)
		{			
			F_PlayAnimEnd();
		}
	}
	public void F_PlayAnimEnd()
	{
		// Resets the counter so the next cycle counts from zero.
		m_AnimCount=0;
		//最后动画停下来
		m_SpeedUpAnim.F_StopPlayAnim();
		//最后这个动画，开始循环
		m_SpeedUpAnim.F_StartPlayAnim(true,true,gameObject,"PlayAnimLastFrame");
	}

	public void F_InitBoom(int index)
	{
		m_ifBoom=true;
		iconIndex=index;
	}
	public void F_InitFristEff(string i,int index)
	{
		OnlyFristEffNum=i;
		iconIndex=index;
	}



	void initSoundEff()
	{
		string missionName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		// Looks the clip up once to test for it and once more to store it.
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"ChWildStart")!=null)
		{
			m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(missionName,"ChWildStart");
		}
		else
		{
			m_DiamondStartAudio = null;
		}
	}


	//播放UI音效的方法
	void PlayDiamondStartEff()
	{
		// Plays only when the effects setting is non-zero and the mission pack supplied the clip.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect!=0&&m_DiamondStartAudio!=null)
		{
			
			m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio,false);
		} 
	}

	void OnDestroy() 
	{
		// Removes this handler from event dispatch so a destroyed icon gets no more
		// StartPlayIconAnim messages.
		UnregisterObjEvent(this);
	}
}
