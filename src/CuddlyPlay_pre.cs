/*
 * Runs two bonus displays for a slot mission. Three jackpot labels (Minor, Major, Grand) count
 * toward targets of Once + OnceBase × bet, at a speed that closes each gap in about 3 seconds. On
 * HasCuddlyPlay it spawns the turntable for the current level. After Invoke delays it shows either
 * a multiplier prefab or a jackpot alert, then AllPlayEnd moves to the next level and sends
 * DiamondPointEnd. On HasBigAnim345 it places a 3-, 4- or 5-of-a-kind animation over a reel and
 * sends DiamondPointEnd after 3 seconds. Invoke finds methods by their string names, so renaming
 * those methods breaks the chain.
 */
using UnityEngine;

public class CuddlyPlay_pre : ViewBase , EventHandler
{
    private SlotsAndRewardMgr slotsAndRewardMgr;
    //新
    private MissionDB.MissionInfo m_myMission; //任务

    /// <summary>
    /// One marker per turntable level; SetNowBonus shows only the one at CuddlyPlayOldLv.
    /// </summary>
    public GameObject[] NowBonus;
    public GameObject MultObj;

    /// <summary>
    /// Order must be ×2, ×3, ×5, ×8, ×20 to match the switch in PlayMultEnd.
    /// </summary>
    public GameObject[] MutilPre;

    public UISprite JackPotBg;

    public UILabel MiniValue;
    public UILabel MajorValue;
    public UILabel GrandValue;

    public Transform AnimFather;
    /// <summary>
    /// Each array holds one icon id's variants, indexed by count minus 3.
    /// </summary>
    public GameObject[] Anim8;
    public GameObject[] Anim9;
    public GameObject[] Anim10;
    public GameObject[] Anim11;
    public GameObject[] Anim13;

    /// <summary>
    /// Indexed by level (CuddlyPlayOldLv), like TurntableFather and TurntableAnimatorIdel.
    /// </summary>
    public GameObject[] TurntableAnimatorArr;
    private GameObject TurntableGameObject;
    private Animator TurntableAnimator;
    public Transform[] TurntableFather;

    public GameObject[] TurntableAnimatorIdel;

    /// <summary>
    /// Values now shown on the labels; Update moves them toward MinorBonus, MajorBonus and
    /// GrandBonus.
    /// </summary>
    private float MinorBonusGo;
    private float MajorBonusGo;
    private float GrandBonusGo;

    private string AnimIcon = "0";
    private int AnimNum;
    private int AnimRow;
    private int TurntableNum;

    private long MinorBonus;
    private long MajorBonus;
    private long GrandBonus;

    /// <summary>
    /// Seconds a counter takes to close its gap: each speed is gap divided by this, per second.
    /// </summary>
    private float speed = 3f;

    private float MinorSpeed;
    private float MajorSpeed;
    private float GrandSpeed;

    //声音临时
    private AudioClip m_AudioMultZhuandong;
    private AudioClip m_AudioCreatMult;
    
    private AudioClip m_AudioCreatBigAnim;

    //声音音源
    private AudioSource m_Source;
    /// <summary>
    /// Must run before the registered events fire. Example: OnceMinor 1000, OnceMinorBase 50 and
    /// bet 100 give MinorBonus 6000, and from a shown 0 the speed is 6000 / 3 = 2000 per second.
    /// </summary>
    public void InitScr(GameObject father)
    {
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();

		RegisterEventHandle(EM_GAMEEVENT.slotsResultOk,this);
        RegisterEventHandle(EM_GAMEEVENT.slotsInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);//去拿free游戏次数
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);//开始轉的時候
		RegisterEventHandle(EM_GAMEEVENT.HasCuddlyPlay,this); //有小游戏
        RegisterEventHandle(EM_GAMEEVENT.HasBigAnim345, this);//有大动画 
		
        initSoundEff();

		
		this.MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		this.MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase *m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		this.GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
		
        this.MinorSpeed = (this.MinorBonus - this.MinorBonusGo) / speed;

        this.MajorSpeed = (this.MajorBonus - this.MajorBonusGo) / speed;

        this.GrandSpeed = (this.GrandBonus - this.GrandBonusGo) / speed;


        // A target at or below the shown value isn't counted down: the speed is set to 0 and the
        // label jumps straight to it.
        if (this.MinorSpeed <= 0)
        {
            this.MinorSpeed = 0;
            this.MinorBonusGo =this.MinorBonus;
        }

        if (this.MajorSpeed <= 0)
        {
            this.MajorSpeed = 0;
            this.MajorBonusGo = this.MajorBonus;
        }

        if (this.GrandSpeed <= 0)
        {
            this.GrandSpeed = 0;
            this.GrandBonusGo = this.GrandBonus;
        }
    }

    //处理事件
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
		// Repeats the InitScr target and speed calculation whenever the bet or result may have
		// changed; any count in progress restarts from the value now shown.
		if (EventId == EM_GAMEEVENT.slotsResultOk || EventId == EM_GAMEEVENT.slotsInfoChange)//去拿Bonus的值
		{
			this.MinorBonus = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			this.MajorBonus = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			this.GrandBonus = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
			
			this.MinorSpeed = (this.MinorBonus- this.MinorBonusGo) / speed;
	
	        this.MajorSpeed = (this.MajorBonus - this.MajorBonusGo) / speed;
	
	        this.GrandSpeed = (this.GrandBonus- this.GrandBonusGo) / speed;
	
	
	        if (this.MinorSpeed <= 0)
	        {
	            this.MinorSpeed = 0;
	            this.MinorBonusGo =this.MinorBonus;
	        }
	
	        if (this.MajorSpeed <= 0)
	        {
	            this.MajorSpeed = 0;
	            this.MajorBonusGo = this.MajorBonus;
	        }
	
	        if (this.GrandSpeed <= 0)
	        {
	            this.GrandSpeed = 0;
	            this.GrandBonusGo = this.GrandBonus;
	        }
		}
		
		if (EventId == EM_GAMEEVENT.HasBigAnim345)
		{
			// The data holds the icon id, the count, and a comma list whose first entry is the row
			// used.
			AnimIcon = m_myMission.BigAnim345AllDate[0];
			AnimNum = int.Parse(m_myMission.BigAnim345AllDate[1]);
			AnimRow = int.Parse(m_myMission.BigAnim345AllDate[2].Split(',')[0]);
			CreatBigAnim();
		}
		
		if (EventId == EM_GAMEEVENT.HasCuddlyPlay)
        {
			PlayMultGame();
			
			// More than one bonus win line switches the reward style to multiGoldReward.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.m_winLineBonus.Count >1)
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.multiGoldReward;
			}
			else
			{
				m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardStyle = EM_RewardStyle.goldReward;
			}
        }
		
		if (EventId == EM_GAMEEVENT.CanSpin) //去拿免费游戏的次数
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum >0)
            {
                this.MultObj.SetActive(true);
            }
            else
            {
                // With no free spins left, the level resets to 0 and the multiplier display is
                // hidden.
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv = "0";
                this.MultObj.SetActive(false);
            }
        }
		
		if (EventId == EM_GAMEEVENT.StartSpin )
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum >0)
			{
		        SetNowBonus();
			}
		}
        
    }
	
	private void SetNowBonus()
	{
        // CuddlyPlayOldLv must parse to a valid index into NowBonus.
        for (int i = 0; i < NowBonus.Length; i++)
        {
            if (i != int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv))
            {
                NowBonus[i].SetActive(false);
            }
        }

        NowBonus[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv)].SetActive(true);
	}
	
	private void PlayMultGame()
    {
        // The stored level picks the turntable prefab, its parent and its idle copy, and the idle
        // copy is hidden while this one plays.
        TurntableNum = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv);

        TurntableGameObject = GameObject.Instantiate(TurntableAnimatorArr[TurntableNum]) as GameObject;

        TurntableGameObject.transform.SetParent(TurntableFather[TurntableNum]);
        TurntableGameObject.transform.localPosition = Vector3.zero;
        TurntableGameObject.transform.localScale = Vector3.one;

        TurntableAnimator = TurntableGameObject.transform.FindChild("donghua").GetComponent<Animator>();


        // Any value other than "-1" in [5] means a jackpot (see PlayJackPotEnd). Otherwise this
        // level's segment of [3] (segments split by '|', values by ',') is compared with the
        // multiplier in [4]. For example, [3] "2,3|5,8", level 1 and [4] "5" match on "5", so
        // mult1 plays; no match plays mult2.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[5] != "-1")
        {
			TurntableAnimator.SetBool("mult2", true);
            Invoke("PlayJackPotEnd", 2f);
        }
        else
		{
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[3].Split('|')[TurntableNum].Split(',')[0] ==m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[4])
			{
				TurntableAnimator.SetBool("mult1", true);
			    Invoke("PlayMultEnd", 2f);
			}
			else
			{
				TurntableAnimator.SetBool("mult2", true);
			    Invoke("PlayMultEnd", 2f);
			}
		}
        


        // The sound started here is stopped by PlayMultEnd or PlayJackPotEnd.
        PlayDiamondStartEff();
        TurntableAnimatorIdel[TurntableNum].SetActive(false);
    }

    private void PlayMultEnd()
    {
        int DefaultNum = 0;
        // A multiplier outside 2, 3, 5, 8 and 20 leaves DefaultNum at 0, the ×2 prefab.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[4])
        {
            case "2":
                DefaultNum = 0;
                break;
            case "3":
                DefaultNum = 1;
                break;
            case "5":
                DefaultNum = 2;
                break;
            case "8":
                DefaultNum = 3;
                break;
            case "20":
                DefaultNum = 4;
                break;
        }

        var newObj = GameObject.Instantiate(MutilPre[DefaultNum]) as GameObject;

        newObj.transform.SetParent(this.transform);

        newObj.transform.localPosition = new Vector3(0, 0, -50f);
        newObj.transform.localScale = new Vector3(1f, 1f, 1f);
		
		
        //多滾玩法
		StopDiamondStartEff();

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioCreatMult, false);
        Invoke("AllPlayEnd", 2f);
    }

    private void PlayJackPotEnd()
    {
        // "0", "1" and "2" pick Minor, Major and Grand. The prize uses the same formula as the
        // counters and is stored in OnceRewardNum. The alert gets this object and the method name
        // AllPlayEnd.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[5])
        {
            case "0":
                m_myMission.OnceRewardNum = m_myMission.OnceMinor + m_myMission.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Minor", this.gameObject, "AllPlayEnd", true);
                break;
            case "1":
                m_myMission.OnceRewardNum = m_myMission.OnceMajor + m_myMission.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Major", this.gameObject, "AllPlayEnd", true);
                break;
            case "2":
                m_myMission.OnceRewardNum = m_myMission.OnceGrand + m_myMission.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.WildRoseJackPotBonus, "Grand", this.gameObject, "AllPlayEnd", true);
                break;
        }
		
        StopDiamondStartEff();
    }
	
    private void AllPlayEnd()
    {
        // Ends the turntable round; the level is copied from CuddlyPlayAllDate[2] before that
        // array is cleared, so those two lines must stay in this order.
        Destroy(TurntableGameObject);
        TurntableAnimator = null ;

        TurntableAnimatorIdel[TurntableNum].SetActive(true);

        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayOldLv = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CuddlyPlayAllDate[2];
        this.m_myMission.CuddlyPlayAllDate = null;

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);//发布所有的逻辑已经结束
    }

    private void CreatBigAnim()
    {
        GameObject bigAnim = null;
        // AnimRow picks the icon index added to that row, and only Pos.x is used below, so the
        // animation sits at y 0 over that column.
        var iconIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[AnimRow];
        var Pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(iconIndex);

        // Only icon ids 8, 9, 10, 11 and 13 have prefab arrays; counts 3, 4 and 5 pick index 0, 1
        // and 2.
        switch (AnimIcon)
        {
            case "8":
                bigAnim = GameObject.Instantiate(Anim8[AnimNum - 3]) as GameObject;//3-4-5
                break;
            case "9":
                bigAnim = GameObject.Instantiate(Anim9[AnimNum - 3]) as GameObject;//3-4-5
                break;
            case "10":
                bigAnim = GameObject.Instantiate(Anim10[AnimNum - 3]) as GameObject;//3-4-5
                break;
            case "11":
                bigAnim = GameObject.Instantiate(Anim11[AnimNum - 3]) as GameObject;//3-4-5
                break;
            case "13":
                bigAnim = GameObject.Instantiate(Anim13[AnimNum - 3]) as GameObject;//3-4-5
                break;
        }

        bigAnim.transform.SetParent(this.AnimFather);
        bigAnim.transform.localPosition = new Vector3(Pos.x, 0, 0);
        bigAnim.transform.localScale = Vector3.one;

        // The data is cleared now, and AnimPlayEnd sends DiamondPointEnd after the 3-second wait.
        this.m_myMission.BigAnim345AllDate = null;
        Invoke("AnimPlayEnd", 3f);

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioCreatBigAnim, false);
    }

    private void AnimPlayEnd()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd, null, null);//发布所有的逻辑已经结束 
    }


    void Update()
    {

        // Snaps to the target once the gap left is below speed/1000; at 2000 per second that means
        // under 2. Otherwise it adds speed × frame time, and with speed 0 the value stays put.
        if (this.MinorBonus - this.MinorBonusGo < this.MinorSpeed / 1000)
        {
            this.MinorBonusGo = this.MinorBonus;
        }
        else
        {
            this.MinorBonusGo += this.MinorSpeed * Time.deltaTime;
        }

        if (this.MajorBonus - this.MajorBonusGo < this.MajorSpeed / 1000)
        {
            this.MajorBonusGo = this.MajorBonus;
        }
        else
        {
            this.MajorBonusGo += this.MajorSpeed * Time.deltaTime;
        }

        if (this.GrandBonus - this.GrandBonusGo < this.GrandSpeed / 1000)
        {
            this.GrandBonusGo = this.GrandBonus;
        }
        else
        {
            this.GrandBonusGo += this.GrandSpeed * Time.deltaTime;
        }

        // "n0" formats with group separators and no decimals, so the float value shows as a whole
        // number.
        MiniValue.text = this.MinorBonusGo.ToString("n0");
        MajorValue.text = this.MajorBonusGo.ToString("n0");
        GrandValue.text = this.GrandBonusGo.ToString("n0");
    }

    //声音、什么的
    private void initSoundEff()//音效
    {
        // No fallback clip: when the pack lacks a clip, the field stays null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name,"AudioMultZhuandong") != null)
        {
            this.m_AudioMultZhuandong = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name,"AudioMultZhuandong");
        }
        else
        {
            this.m_AudioMultZhuandong = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name,"AudioCreatMult") != null)
        {
            this.m_AudioCreatMult = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name,"AudioCreatMult");
        }
        else
        {
            this.m_AudioCreatMult = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name,"AudioCreatBigAnim") != null)
        {
            this.m_AudioCreatBigAnim= m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(this.m_myMission.name,"AudioCreatBigAnim");
        }
        else
        {
            this.m_AudioCreatBigAnim = null;
        }
    }

    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Passes true where the other sound calls pass false; the returned source is kept so
            // StopDiamondStartEff can stop it.
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMultZhuandong, true);
        }
    }

    private void StopDiamondStartEff()
    {
        // m_Source is only set when effects were on when the sound started, so it may still be
        // null here.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }

    void OnDestroy()
    {
        // Drops this object's event registrations so a destroyed view gets no more HandleEventMsg
        // calls.
        this.UnregisterObjEvent(this);
    }
}
