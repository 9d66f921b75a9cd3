/*
 * Keeps a bar of collection slots for the current mission and animates flying icons into it.
 * InitScr picks one of three slot arrays by CollectTitle, parses the stored collected count,
 * clamps it to CollectTitle and switches on that many slots. A CollectSprite event plays the start
 * sound and spawns one flying icon per position string in the slots DB. EndWalletPoint starts a
 * two-stage timer in Update: after 0.1 s the finish sound plays, and after another 0.1 s the slots
 * up to m_collectNum turn on and DiamondPointEnd is sent. EndFreeSpin with "1" zeroes the counts,
 * tweens the bar out and destroys it.
 */
using UnityEngine;
using System;

public class SpriteBar_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Assigned in InitScr only when CollectTitle is 9 or 12; every later slot access goes through
    /// this array.
    /// </summary>
    GameObject[] SpriteCollects;
    public GameObject[] SpriteCollects9;
    public GameObject[] SpriteCollects12_1;
    public GameObject[] SpriteCollects12_2;
    public GameObject CollectSpriteIcon;
    private SlotsAndRewardMgr slotsAndRewardMgr;

    /// <summary>
    /// First timer stage, set by EndWalletPoint and cleared by Update once m_DiamondFinishTime has
    /// passed.
    /// </summary>
    private bool m_IfPointFinish = false;
    private float m_DiamondFinishTime = 0.1f;
    private float m_DiamondFinishTimeGo = 0f;
    /// <summary>
    /// Second timer stage, set when the first ends; when it expires, CreatCollect runs.
    /// </summary>
    private bool m_IfDelayCollect = false;
    private float m_DelayCollectTime = 0.1f;
    private float m_DelayCollectTimeGo = 0f;

    /// <summary>
    /// Each flag lets its sound play once until it is cleared again before the next play.
    /// </summary>
    private bool m_IsPlayedDiamondStartEff = false;
    private bool m_IsPlayedDiamondFinishEff = false;
    /// <summary>
    /// Fallback clips, used when the mission's pack lacks "CollectFinish" or "CollectStart".
    /// </summary>
    public AudioClip DiamondFinishAudioDef;
    public AudioClip DiamondStartAudioDef;
    private AudioClip m_DiamondFinishAudio;
    private AudioSource m_DiamondFinishSource;
    private AudioClip m_DiamondStartAudio;
    private AudioSource m_DiamondStartSource;
    public UISprite SpriteBarBg;
    #region 外部方法
    private MissionDB.MissionInfo m_myMission = null;
    private GameObject m_Father;

    public void InitScr(GameObject father)
    {
        safeUseDB();
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        initSoundEff();
        // 参与事件
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectSprite, this);

        InitBG();


        m_Father = father;
        slotsAndRewardMgr = m_Father.GetComponent<SlotsAndRewardMgr>();
        // The "WolfTotem" test must come before the plain 12 test, which would otherwise match
        // first and pick the other array.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12 && m_myMission.name == "WolfTotem")
        {
            SpriteCollects = SpriteCollects12_2;
            // int.Parse throws if the stored count string is not a number.
            m_myMission.CollectSprite = int.Parse(m_myMission.CollectSprite12);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12)
        {
            SpriteCollects = SpriteCollects12_1;
            m_myMission.CollectSprite = int.Parse(m_myMission.CollectSprite12);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9)
        {
            SpriteCollects = SpriteCollects9;
            m_myMission.CollectSprite = int.Parse(m_myMission.CollectSprite9);
        }

        // Clamp. Example: a stored count of 14 with CollectTitle 12 becomes 12, so the loop below
        // switches on at most CollectTitle slots.
        if (m_myMission.CollectSprite >= m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle)
        {
            m_myMission.CollectSprite = m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle;
        }

        // Only switches slots on; slots at higher indexes keep whatever state they already had.
        for (int i = 0; i < m_myMission.CollectSprite; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
    }



    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // 收到event事件
        if (EventId == EM_GAMEEVENT.EndFreeSpin && Parameter1 == "1")
        {
            slotsAndRewardMgr.m_isPanelShow = true;
            m_myMission.CollectSprite = 0;
            GetComponent<TweenPosition>().Play(false);
            Destroy(gameObject, 1.1f);
            m_myMission.CollectSprite12 = "0";
            m_myMission.CollectSprite9 = "0";
            slotsAndRewardMgr.minify = "max";
            UnregisterObjEvent(this);
        }
        if (EventId == EM_GAMEEVENT.CollectSprite)
        {
            InitWildSpritePoint();
        }
    }
    #endregion

    #region 图腾收集物定位动画
    private void InitWildSpritePoint()
    {
        // Cleared so each CollectSprite event can play the start sound once.
        m_IsPlayedDiamondStartEff = false;
        PlayDiamondStartEff();
        // Each entry is parsed as an icon index and turned into a position by the reward config.
        // One flying icon is made per entry, and int.Parse throws on a non-numeric entry.
        foreach(string pos in m_ControlMgr.m_DBMgr.m_slotsDB.m_collectPosIndexStr)
        {
            Debuger.LogError("在这里创建收集物："+pos);
            Vector3 Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(pos));
            CreateOneJackPotPoint(Pos);
        }
     
    }
   
    void CreateOneJackPotPoint(Vector3 Pos)
    {
        GameObject pointClone = (GameObject)Instantiate(CollectSpriteIcon);

		pointClone.name = "CollectSpriteIcon";
		pointClone.transform.parent = transform;
        // The position is scaled by 0.9 and the bar's world position is subtracted. Example: Pos
        // (100, 50) with the bar at (10, 20) gives local (80, 25), with z -1.
        pointClone.transform.localPosition = new Vector3(
			Pos.x * 0.9f - transform.position.x,
			Pos.y * 0.9f - transform.position.y,
			-1);
		pointClone.transform.localScale = new Vector3(1f, 1f, 1f);

        CollectSpriteIcon_pre point = pointClone.GetComponent<CollectSpriteIcon_pre>();
        float FromX = pointClone.transform.localPosition.x;
        float FromY = pointClone.transform.localPosition.y; 
        // The target depends on how far the bar is filled, checking the highest slot first. With 9
        // slots: slot 5 on gives x 200, slot 2 on gives -100, otherwise -400. With 12: slot 8
        // gives 300, 5 gives 100, 2 gives -100, otherwise -300. y is always 310.
        float ToX = -400f;
        float ToY = 310f;
		if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 9)
		{
			ToX = -400f;
			ToY = 310f;
			if (SpriteCollects[5].activeSelf)
			{
				ToX = 200f;
				ToY = 310f;
			}
			else
				if (SpriteCollects[2].activeSelf)
				{
					ToX = -100f;
					ToY = 310f;
				}
		}
		else
			if (m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle == 12)
			{
				ToX = -300f;
				ToY = 310f;
				if (SpriteCollects[8].activeSelf)
				{
					ToX = 300f;
					ToY = 310f;
				}
				else
					if (SpriteCollects[5].activeSelf)
				{
					ToX = 100f;
					ToY = 310f;
				}
				else
					if (SpriteCollects[2].activeSelf)
				{
					ToX = -100f;
					ToY = 310f;
				}
			}
        // Without a CollectSpriteIcon_pre component, the clone stays at its start position and is
        // not animated.
        if (point != null)
        {
            point.F_Init(FromX, FromY, ToX, ToY);
        }
    }
    #endregion
    
    #region 核心方法
    private void CreatCollect()
    {
        Debuger.LogError("已经收集了："+m_ControlMgr.m_DBMgr.m_slotsDB.m_collectNum+"个");
        // Switches on slots 0 to m_collectNum - 1; slots already on stay on.
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.m_collectNum; i++)
        {
            SpriteCollects[i].SetActive(true);
        }
        // Sent only after the slots have been updated.
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);
    }
    #endregion

    #region 真正的Update刷新
    void Update()
    {
        // The second stage is checked before the first, so it starts counting on the frame after
        // the first stage ends.
        if (m_IfDelayCollect)
        {
            m_DelayCollectTimeGo += Time.deltaTime;
            if (m_DelayCollectTimeGo > m_DelayCollectTime)
            {
                m_IfDelayCollect = false;
                m_DelayCollectTimeGo = 0f;
                CreatCollect();
            }
        }

        if (m_IfPointFinish)
        {
            m_DiamondFinishTimeGo += Time.deltaTime;
            if (m_DiamondFinishTimeGo > m_DiamondFinishTime)
            {
                m_DiamondFinishTimeGo = 0f;
                m_IfPointFinish = false;
                m_IsPlayedDiamondFinishEff = false;
                PlayDiamondFinishEff();
                m_IfDelayCollect = true;
            }
        }
    }
    #endregion
    void InitBG()
    {
        // The same name is used for the texture lookup and for the sprite it is applied to.
        string filename = "SpriteBar";
        string type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D background = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(type, filename);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(SpriteBarBg, filename, background, "AllPngWH", string.Empty);
        SpriteBarBg.MakePixelPerfect();
    }

    public void EndWalletPoint()
    {
        // Starts the timer chain in Update that ends in CreatCollect.
        m_IfPointFinish = true;
    }

    #region audio
    private void initSoundEff()
    {
        string type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "CollectStart") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "CollectStart");
        }
        else
        {
            m_DiamondStartAudio = DiamondStartAudioDef;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "CollectFinish") != null)
        {
            m_DiamondFinishAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "CollectFinish");
        }
        else
        {
            m_DiamondFinishAudio = DiamondFinishAudioDef;
        }
    }
    private void PlayDiamondFinishEff()
    {
        // The sound plays only when effects are enabled and it has not played since the flag was
        // last cleared.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondFinishEff)
        {
            m_IsPlayedDiamondFinishEff = true;
            m_DiamondFinishSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondFinishAudio, false);
        }
    }
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && !m_IsPlayedDiamondStartEff)
        {
            m_IsPlayedDiamondStartEff = true;
            m_DiamondStartSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio, false);
        }
    }
    private void StopDiamondFinishEff()
    {
        // Stops the source only when one exists and is still playing.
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
    #endregion audio

    void OnDestroy()
    {
        this.UnregisterObjEvent(this);
    }
}
