/*
 * Shows a per-reel collection bar for a two-stage wild collect. On start it lights the marks
 * already recorded in the current mission. On each CollectTwoWild event it spawns a flying point,
 * and an optional animation, at every collected icon position. The finish is driven by timers:
 * EndWalletPoint raises a flag, Update waits over 0.5 s and plays the finish sound, waits over
 * another 0.5 s, then CreatCollect lights the reached marks and sends DiamondPointEnd. Art and
 * sounds come from the mission's resource pack by name, and the inspector clips are the fallback
 * sounds.
 */
using UnityEngine;

public class CollectWildTwoBar_pre : ViewBase ,EventHandler
{
	public UnityEngine.GameObject[] ReadyChangeEff;
	
	public GameObject EffAnimObj;
	//资源库
	public UIAtlas CollectAtlas;
	
	/// <summary>
	/// Two marks per reel, indexed reel*2 + stage-1, so the five-reel loops need ten entries;
	/// reaching stage 2 also keeps stage 1's mark lit.
	/// </summary>
	public GameObject[] SpriteCollects;//jackpot sprite point
	
//	先从这里创建jackpot点
	public GameObject CollectSpriteIcon; //小点gameobject
	
	private SlotsAndRewardMgr slotsAndRewardMgr;
	//数据控制
	private bool m_IfPointFinish;//点滴是否做完了
	/// <summary>
	/// Update counts this up while m_IfPointFinish is set and plays the finish sound once it passes
	/// m_DiamondFinishTime (0.5 s).
	/// </summary>
	private float m_DiamondFinishTimeGo=0;
	private float m_DiamondFinishTime=0.5f;
	
	/// <summary>
	/// Armed right after the finish sound; after another 0.5 s Update clears it and calls
	/// CreatCollect once.
	/// </summary>
	private bool m_IfDelayCollect;
	private float m_DelayCollectTimeGo=0f;
	private float m_DelayCollectTime = 0.5f;
	
	/// <summary>
	/// Each guard stops its sound from playing twice in a round, and callers reset it to false just
	/// before each play.
	/// </summary>
	private bool m_IsPlayedDiamondStartEff;
	private bool m_IsPlayedDiamondFinishEff;
	//声音
	public AudioClip DiamondFinishAudioDef;
	public AudioClip DiamondStartAudioDef;
	
	private AudioClip m_DiamondFinishAudio;
	private AudioSource m_DiamondFinishSource;
	
	private AudioClip m_DiamondStartAudio;
	private AudioSource m_DiamondStartSource;
	
	//新
	private MissionDB.MissionInfo m_myMission; //任务
	
	private GameObject m_Father;
	
    SlotsRewardMgr SlotsRewardMgr; 
    public  UISprite BarBg;
	/// <summary>
	/// Must run before any CollectTwoWild event, because it caches the mission, loads the sounds
	/// and registers the handler; father must carry a SlotsAndRewardMgr, and an object named
	/// RewardPanel must exist.
	/// </summary>
	public void InitScr(GameObject father)
	{
	    SlotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
		
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
		safeUseDB();
        initSoundEff();
		
		RegisterEventHandle(EM_GAMEEVENT.CollectTwoWild,this);
		
		InitBG();
		
		m_Father = father;
		slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr>();
		
        // CollectWildPos[i] is "0", "1" or "2". For example, reel 3 at "2" lights index 3*2+1 = 7
        // and index 6, and asks SlotsRewardMgr to lock a big wild on reel 3.
        for (int i = 0;i < 5;i ++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildPos[i] != "0")
            {
                SpriteCollects[i*2+(int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildPos[i]) -1 )].SetActive(true);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildPos[i] == "2")
                {
                    SpriteCollects[i * 2].SetActive(true);
                    SlotsRewardMgr.CreateLockBigWild(i);
                }
            }
        }
	}
	
	
	
	
	
	//处理事件
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if(EventId == EM_GAMEEVENT.CollectTwoWild)
		{
			InitWildSpritePoint();
		}
		
	}
	
	/// <summary>
	/// Each CollectPos entry is parsed as an icon index and turned into a screen position, and a
	/// point is placed there; the CollectAnim effect is added only when the mission pack has that
	/// texture.
	/// </summary>
	private void InitWildSpritePoint() //从这里开始新的 jackspot 表演
	{
		
		m_IsPlayedDiamondStartEff=false;
		PlayDiamondStartEff();
		
		foreach (string PosItem in m_ControlMgr.m_DBMgr.m_slotsDB.CollectPos)
		{
			Debuger.LogError("在这里创建收集物："+PosItem);
			
			Vector3 ItemPos =  m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(PosItem));
			CreateOneJackPotPoint(ItemPos);
			if (m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name,"CollectAnim") != null)
			{
				CreatAnim(ItemPos);
			}
		}
		
	}
	
	private void CreatAnim(Vector3 pos)
	{
		// The parent is this object's parent, so pos is read in that parent's local space.
		GameObject myObj = (GameObject)Instantiate(EffAnimObj);
		myObj.transform.parent = this.transform.parent;
		myObj.transform.localPosition = pos;
		
		string ItemAnimName ="CollectAnim";
		
		myObj.GetComponent<UISprite>().atlas = InitWildAnimRes(ItemAnimName, CollectAtlas,false);
		
		myObj.GetComponent<UISprite>().MakePixelPerfect();
		myObj.GetComponentInChildren<UISpriteAnimation>().framesPerSecond = 10;
		
	}
	
	private void CreateOneJackPotPoint(Vector3 Pos)
	{
		GameObject jackpotPointGameobj = (GameObject)Instantiate(CollectSpriteIcon);
		
		jackpotPointGameobj.name = "CollectSpriteIcon";
		jackpotPointGameobj.transform.parent = this.transform;
		// Scales the icon position by 0.9 and subtracts this object's world position; Pos (100,
		// 50) with this object at (0.2, 0.1) gives local (89.8, 44.9, -1).
		jackpotPointGameobj.transform.localPosition = new Vector3(Pos.x*0.9f-this.transform.position.x , Pos.y*0.9f-this.transform.position.y , -1f);
		jackpotPointGameobj.transform.localScale = new Vector3(1f,1f,1f);
		
		var CollectScr = jackpotPointGameobj.GetComponent<CollectSpriteIcon_pre>();

		if (CollectScr != null)
		{
			//开始坐标，结束坐标

			CollectScr.F_Init(jackpotPointGameobj.transform.localPosition.x,jackpotPointGameobj.transform.localPosition.y,jackpotPointGameobj.transform.localPosition.x,330f);//DB里面去取获奖物体的坐标		
		}
	}
	
	/// <summary>
	/// When a reel first reaches stage 2 (its stage-2 mark not yet lit), the current bet V_PlayCost
	/// is stored in CollectWildBet for that reel, and later passes leave it alone. DiamondPointEnd
	/// is sent after all marks are updated.
	/// </summary>
	private void CreatCollect()
	{
		for (int i = 0;i < 5;i ++)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i] != "0")
            {
                if (!SpriteCollects[i * 2 + (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i]) - 1)].activeSelf)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i] == "2")
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildBet[i] = m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost.ToString();
                    }
                }

                SpriteCollects[i * 2 + (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i]) - 1)].SetActive(true);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectNum[i] == "2")
                {
                    SpriteCollects[i * 2].SetActive(true);
                }

            }
        }
		
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd,null,null);//发布
	}
	
	
	void Update()
	{
		// This check runs before the finish check, so the second wait starts counting on the frame
		// after the finish sound.
		if (m_IfDelayCollect)
		{
			m_DelayCollectTimeGo +=Time.deltaTime;
			if ( m_DelayCollectTimeGo > m_DelayCollectTime)
			{
				m_IfDelayCollect = false;
				m_DelayCollectTimeGo = 0f;
				CreatCollect();
			}
		}
		if (m_IfPointFinish)
		{
			m_DiamondFinishTimeGo +=Time.deltaTime;
			if (m_DiamondFinishTimeGo >m_DiamondFinishTime )
			{
				
				m_DiamondFinishTimeGo = 0;
				m_IfPointFinish = false;
				
				m_IsPlayedDiamondFinishEff = false;
				PlayDiamondFinishEff();
				
				m_IfDelayCollect = true;
			}
		}


	}
	
	private void InitBG()
	{

		var BGName = "CollectWildTwoBG";
		
		var resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D BGText = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(resName, BGName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BarBg, BGName, BGText, "AllPngWH");
	    BarBg.MakePixelPerfect();
	}
	
	
	//外部控制结束 jackpot 事件
	public void EndWalletPoint()
	{
		// Only raises the flag; the finish sound and CreatCollect follow from Update about 0.5 s
		// and 1 s later.
		this.m_IfPointFinish = true;
	}
	

	/// <summary>
	/// For each of the two sounds, a clip in the mission pack overrides the inspector default.
	/// </summary>
	private void initSoundEff()
	{

		var resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName,"CollectStart") != null)
		{
			this.m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName,"CollectStart");
		}
		else
		{
			this.m_DiamondStartAudio = this.DiamondStartAudioDef;
		}
		
		if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName,"CollectFinish") != null)
		{
			this.m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(resName,"CollectFinish");
		}
		else
		{
			this.m_DiamondFinishAudio= this.DiamondFinishAudioDef;
		}


	}
	
	private void PlayDiamondFinishEff()
    {
		
		// Plays only while effects are on (V_Effect not 0), and keeps the returned source for
		// StopDiamondFinishEff.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_IsPlayedDiamondFinishEff != true)
		{
			m_IsPlayedDiamondFinishEff = true;
            m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_DiamondFinishAudio, false);
		}
    }
	
	private void PlayDiamondStartEff()
    {
		
       	if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_IsPlayedDiamondStartEff != true)
		{
			m_IsPlayedDiamondStartEff = true;
            m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(this.m_DiamondStartAudio, false);
		}
		
		
		
    }
	
	private void StopDiamondFinishEff()
    {
		if (m_DiamondFinishSource != null && m_DiamondFinishSource.isPlaying)
		{
			m_DiamondFinishSource.Stop();
		}
    }
    private void StopDiamondStartEff()
    {
		if (m_DiamondStartSource != null && m_DiamondStartSource.isPlaying)
		{
			m_DiamondStartSource.Stop();
		}
		
		
		
    }
	
	
	/// <summary>
	/// Reuses an atlas already registered under resName. Otherwise it builds one from the pack
	/// texture with modelAtlas as the template, passing "line" when ifDel is true. Returns null
	/// when neither the registry nor the pack has the resource.
	/// </summary>
	private UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas ,bool ifDel , bool ifBox = false)
	{
		UIAtlas TempModelAtlas;
		TempModelAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		
		if (TempModelAtlas == null)
		{
			

			string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D tempTex2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName,resName);
			if (tempTex2D !=null)
			{
				if (ifDel)
				{
					TempModelAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTex2D,resName,modelAtlas,"line");
				}
				else
				{
					TempModelAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTex2D,resName,modelAtlas);
				}
			}
		}
		
		return TempModelAtlas;
	}
	
	

	public void StartEff(int i,bool act)
	{
		this.ReadyChangeEff[i].SetActive(act);
	}
}
