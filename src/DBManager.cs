/*
 * Acts as a persistent hub: on Awake it builds the config and game data stores, then serves string
 * lookups, text row counting, a keyed table of global string values and a timed post-info request.
 * It also runs scene changes behind a loading screen. F_ChangeScence records the target and flags,
 * then either goes straight to OnChangeAnimPlayEnd or has the alert manager play the change
 * animation. OnChangeAnimPlayEnd starts StartLoading, Update feeds SetLoadingPercentage each
 * frame, and once the percentage passes 100 the scene may activate. V_IfChangeing blocks new
 * changes until SetLoadingPercentage or SetLoadingPercentage2 clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DBManager : ViewBase {
	private int m_ScreenWidth;
	private int m_ScreenHeight;
	public bool m_IfNotice;
	
	public LevelDB m_LvDB;
	public MissionDB m_MissionDB;
	public SlotsMachineDB m_slotsDB;
    public RedoubleDB m_RedoubleDB;
	public SettingDB m_SettingDB;
	public RaceDB m_RaceDB;
	public ShopDB m_ShopDB;
	public FriendGiftDB m_FriendGiftDB;
	public VIPDB m_VipDB;
	public BagDB m_BagDB;
	
	public StringInfoConfig m_StringConfig;
	public RewardInfoConfig m_RewardConfig;
	public RuleInfoConfig m_RuleConfig;
	
	/// <summary>
	/// 载入界面任务小图片
	/// </summary>
	public GameObject MissionIconPre;
	private Img_MissionIconNew_pre MissionIconScp;
    private UIAtlas[] PrefabIconAtlas = new UIAtlas[2];
	/// <summary>
	/// 载入界面任务小图片
	/// </summary>
	public bool IfIcon = false;
	
	public GameObject LoadingObjLab;
	public UISlider prog_Load;
	public GameObject prog_LoadBG;
	public GameObject LoadingObjFather;
	public GameObject LoadingObj;
	public UILabel LoadingValue;
	public UISprite MissionIcon;
	public int Packindex = 0;
	
	public bool V_IfChangeing = false;
	public bool V_IfHide = true;
	public bool V_IfOnlyIcon = false;
	
	private bool m_IfNeedGetInfo = false;
	private float m_NeedGetInfoGo = 0.0f;
	/// <summary>
	/// Seconds between post-info requests while m_IfNeedGetInfo is set.
	/// </summary>
	private float m_NeedGetInfoTime = 120.0f;
	private bool m_IsNeedGetInfo = false;
	
	private bool m_IfGame = false;
	
	/// <summary>
	/// True while pack resources are being prepared; SetLoadingPercentage then crawls at 0.5 per
	/// frame and holds once above 90.
	/// </summary>
	private bool m_IfWaitRes = false;
	/// <summary>
	/// 场景跳转名
	/// </summary>
	private string m_wantScence = string.Empty;
	
	/// <summary>
	/// Displayed progress on a 0 to 100 scale, compared in Update with op.progress, which runs from
	/// 0 to 1.
	/// </summary>
	private float progress = 0;
	private AsyncOperation op;
	/// <summary>
	/// Progress points added per frame; SetLoadingPercentage sets it to 0.5 or 2.5 before each
	/// step.
	/// </summary>
	private float V_LoadingSpeed = 1f;
	
	public bool OutLogOpen;
	
	/// <summary>
	/// Process-wide string values keyed by EM_GlobalKey, read and written through F_GetGlobalVal
	/// and F_SetGlobalVal.
	/// </summary>
	private Dictionary<EM_GlobalKey, string> m_GlobalKey = new Dictionary<EM_GlobalKey, string>();
	
	public string V_ResPath{
		get{
            return Application.persistentDataPath;
		}
	}
	public string V_StreamPath {
        get {
            return Application.streamingAssetsPath; 
        } 
    }
	
	public string V_GetWantScenceName{
		get{
			return m_wantScence;
		}
	}
	/// <summary>
	/// Returns the width captured once in Awake, so later resolution changes are not reflected;
	/// V_ScreenH behaves the same way.
	/// </summary>
	public int V_ScreenW {
		get{
			return m_ScreenWidth;
		}
	}
	public int V_ScreenH {
		get{
			return m_ScreenHeight;
		}
	}
	
	/// <summary>
	/// PackName and PackPath must both be non-empty, with IfGame set, for OnChangeAnimPlayEnd to
	/// take the pack branch, and that branch empties them again. PackNameRes names the mission
	/// icon, and its part before the first underscore names the chapter passed to the slots store.
	/// </summary>
	public string PackName = string.Empty;
	public string PackNameRes = string.Empty;
	public string PackPath = string.Empty;

    /// <summary>
    /// Set once progress passes 100 on a visible loader. Update then waits m_HideDelayTime seconds
    /// before tearing the loader down, and stops advancing the percentage in the meantime.
    /// </summary>
    private bool m_IfHideDelay;
    private float m_HideDelayGo;
    private float m_HideDelayTime = 0.7f;
	// Use this for initialization
	void Awake () {
		Debug.LogError("进入程序");
		// The object survives scene loads, which the loading coroutine, op and the hide delay rely
		// on, since they finish after the new scene arrives.
		DontDestroyOnLoad(gameObject);
		CreatConfigDB();
		CreatGameDB();
		safeUseDB();
		m_ScreenWidth = Screen.width;
		m_ScreenHeight = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {

        // Advances the percentage only while a load is running and no hide delay is pending.
        if (LoadingObj.activeSelf && op != null && !m_IfHideDelay)
        {
			// The display moves only while it trails the real load, or once the load sits at 0.9,
			// where Unity holds progress while allowSceneActivation is false, or once it is done.
			// Example: with op.progress at 0.5, progress climbs in 2.5 steps to 50 and then waits.
			if (progress / 100 < op.progress || op.progress == 0.9f || op.isDone) {
				prog_Load.gameObject.SetActive(true);
				LoadingValue.gameObject.SetActive(true);
				SetLoadingPercentage();
			}
		}
        
        // After 0.7 seconds on a visible loader, sends the event track only while V_TestInfo is
        // "0" and V_TestSttepRes is true, clearing the latter. It then hides the background and
        // resets the loader through SetLoadingPercentage2.
        if (m_IfHideDelay) {
            m_HideDelayGo += Time.deltaTime;
            if (m_HideDelayGo >= m_HideDelayTime) {
                // Level 1 and levels above 1 differ only in the third label sent; a level of 0 or
                // below sends nothing.
                if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes)
                    {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_E_N", "TutorialStep", "Tutorial", 1);
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes = false;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes) {
                        m_ControlMgr.m_PhoneHelper.GetEventTrack("6_EnterGame_E_N", "TutorialStep", "Tutorial_Old", 1);
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttepRes = false;
                    }
                }
                
                m_IfHideDelay = false;
                m_HideDelayGo = 0.0f;
                prog_LoadBG.SetActive(false);
                SetLoadingPercentage2();
            } 
        
        
        }
        
	    // Counts time while m_IfNeedGetInfo is set. Every 120 seconds it raises m_IsNeedGetInfo,
	    // so the block below calls GetPostInfo in the same frame.
	    if (m_IfNeedGetInfo) {
			m_NeedGetInfoGo += Time.deltaTime;
			
			if (m_NeedGetInfoGo > m_NeedGetInfoTime) {
				m_NeedGetInfoGo = 0;
				m_IsNeedGetInfo = true;
			}
		}
	    if (m_IsNeedGetInfo) {
			m_IsNeedGetInfo = false;
			GetPostInfo();
		}
	}

    void Start()
    {
        m_ControlMgr.m_PhoneHelper.GetEventTrack("launch","launch","launch",1);
        if (OutLogOpen) {
            WaitForOutLog();
        }
        // Loads the two icon atlases, NewIcon1 and NewIcon2, which OnChangeAnimPlayEnd searches
        // for the mission icon sprite.
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/8新UI/NewIcon" + (i + 1));
        }
    }
    
    private void WaitForOutLog()
    {
        this.gameObject.AddComponent<OutLog>();
    }
    
    /// <summary>
    /// 初始化游戏数据库
    /// </summary>
    void CreatGameDB() {
		m_LvDB = new LevelDB();
		m_LvDB.F_InitData();
		m_MissionDB = new MissionDB();
		m_MissionDB.F_InitData();
		m_slotsDB = new SlotsMachineDB();
		m_slotsDB.F_InitData();
        m_RedoubleDB = new RedoubleDB();
        m_RedoubleDB.F_InitData();
		m_SettingDB = new SettingDB();
		m_SettingDB.F_InitData();
		m_RaceDB = new RaceDB();
		m_RaceDB.F_InitData();
		m_ShopDB = new ShopDB();
		m_ShopDB.F_InitData();
		m_FriendGiftDB = new FriendGiftDB();
		m_FriendGiftDB.F_InitData();
		m_VipDB = new VIPDB();
		m_VipDB.F_InitData();
		m_BagDB = new BagDB();
		m_BagDB.F_InitData();
	}
	/// <summary>
	/// 初始化配置数据库
	/// </summary>
	void CreatConfigDB() {
		m_StringConfig = new StringInfoConfig();
		m_StringConfig.F_LoadConfig();
		m_RewardConfig = new RewardInfoConfig();
		m_RuleConfig = new RuleInfoConfig();
		m_RuleConfig.F_LoadConfig();
	}
    #region 服务
	/// <summary>
	/// 获得string表对应的字符串
	/// </summary>
	/// <param name="strId"></param>
	/// <returns></returns>
	public string F_GetStrById(int strId) {
		return m_StringConfig.F_GetStrById(strId);
	}
    /// <summary>
    /// Estimates how many lines str wraps to when a line holds fontNumInLine wide characters.
    /// Characters in 0..255 cost one unit and others cost two, against fontNumInLine * 2 units per
    /// line. Literal backslash-n pairs count as newlines. '[-]' and any eight-character run from
    /// '[' to a ']' seven places later cost nothing. Example: fontNumInLine 2 gives 4 units, and
    /// "ab中c" fills 1, 2, then 4, so c overflows to a second line and the result is 2. An empty
    /// string returns 1.
    /// </summary>
    public int F_GetStrRowNum(int fontNumInLine, string str)
    {
        int num = 1;
        int curFontNum = 0;
        int allNum = fontNumInLine * 2;
        str = str.Replace(@"\n", "\n");
        int L = str.Length;
        for (int i = 0; i < L; i++)
        {
            //遇到换行符
            char c = str[i];
            if (c == '\n')
            {
                curFontNum = 0;
                num++;
                continue;
            }
            if (c == '[' && i + 2 < L && str[i + 1] == '-' && str[i + 2] == ']')
            {
                i += 2;
                continue;
            }
            if (c == '[' && i + 7 < L && str[i + 7] == ']')
            {
                i += 7;
                continue;
            }
            //出现换行符时，原始计算公式：（提示文字长度*文字大小）/单行宽度=提示框行数
            if (c >= 0 && c <= 255)
            {
                // A character that does not fit starts the new line already holding its own width,
                // so curFontNum becomes its cost, not zero.
                if (curFontNum + 1 > allNum)
                {
                    curFontNum = 1;
                    num++;
                }
                else
                {
                    curFontNum++;
                }
                continue;
            }
            else
            {
                if (curFontNum + 2 > allNum)
                {
                    curFontNum = 2;
                    num++;
                }
                else
                {
                    curFontNum += 2;
                }
            }
        }
        return num;
    }
    #endregion
	#region 场景跳转
	/// <summary>
	/// change the scence.
	/// <param name="scenceName">  wait for change name.</param>
	/// <param name="IfNotice"> change another or change icon.</param>
	/// <param name="IfHide"> change the style .</param>
	/// <param name="IfOnlyIcon"> change the style .</param>
	/// <returns>none.</returns>
	/// </summary>
	public void F_ChangeScence(string scenceName, bool IfNotice = false, bool IfHide = true, bool IfOnlyIcon = false, bool IfGame = false) {
		// Calls made while a change is in progress are dropped, not queued; V_IfChangeing is
		// cleared only when the loader is torn down.
		if (V_IfChangeing) {
			return;
		}
		// IfIcon keeps the icon flag of the last request whose target was not test.
		if (scenceName != "test") {
			IfIcon = IfOnlyIcon;
		}

		m_IfGame = IfGame;
		// A visible load of Game without IfGame is redirected to a hidden load of test. The
		// redirect passes IfHide true, so it does not recurse again.
		if (!IfHide && scenceName == "Game" && !IfGame) {
			F_ChangeScence("test", false, true, false, false);
			return;
		}
		
		V_IfChangeing = true;
		m_IfNotice = IfNotice;
		V_IfHide = IfHide;
		V_IfOnlyIcon = IfOnlyIcon;
		m_wantScence = scenceName;

		// With a notice, the loading steps start at once; otherwise the alert manager receives
		// this object to play the change animation.
		if (m_IfNotice) {
			OnChangeAnimPlayEnd();
		} else {
			m_ControlMgr.m_AlertMgr.F_PlayChangeAnim(true, this.gameObject);
		}
    }
    /// <summary>
    /// 兼容性考虑，公告界面需要调用
    /// </summary>
    public void F_ChangeScenceEnd()
    {
        m_IfNotice = false;
    }
	/// <summary>
	/// 场景切换淡入淡出结束回调
	/// </summary>
	private void OnChangeAnimPlayEnd() {
		LoadingObjLab.SetActive(false);
		// In the pack branch, LoadResFinsh_CallBack runs synchronously here. It sets up the slots
		// store, starts StartLoading and clears m_IfWaitRes before the icon below is created.
		if (PackName != string.Empty && PackPath != string.Empty && m_IfGame) {
			LoadingObj.SetActive(true);
			if (!V_IfHide) {
				LoadingObjFather.SetActive(true);
			} else {
				LoadingObjFather.SetActive(false);
			}
			m_IfWaitRes = true;
			LoadingValue.enabled = false;
			prog_Load.gameObject.SetActive(false);
			// Clearing these makes a later change take the plain loading branch unless they are
			// set again.
			PackName = string.Empty;
			PackPath = string.Empty;
            LoadResFinsh_CallBack(string.Empty);
			
			if (!V_IfHide) {
				GameObject pre = (GameObject) Instantiate(MissionIconPre);
				pre.name = "Img_MissionIcon";
				pre.transform.parent = LoadingObjFather.transform;
				pre.transform.localPosition = new Vector3(0, 180, -15);
				pre.transform.localScale = new Vector3(0.9f, 0.9f, 1);
				MissionIconScp = pre.GetComponent<Img_MissionIconNew_pre>();
                bool isFromAtlas = false;
                // The atlases are searched for the bare PackNameRes, but the sprite shown is
                // PackNameRes with _1 appended. If no atlas has it, the icon is read from
                // icon/<PackNameRes>_1.png under the icon tag.
                for (int i = 0; i < PrefabIconAtlas.Length; i++) {
                    if (PrefabIconAtlas[i].GetListOfSprites().Contains(PackNameRes))
                    {
                        isFromAtlas = true;
                    }
                }
                if (isFromAtlas)
                {
                    MissionIconScp.SetPicPrefab(PackNameRes + "_" + 1);
                }
                else
                {
                string iconPath = "icon/" + PackNameRes + "_" + 1 + ".png";
                    MissionIconScp.SetPicFromRes(iconPath, "icon", string.Empty);
				}
			}
		} else {
			// In the plain branch, progress is reset before the coroutine starts, so Update's
			// comparison begins from zero.
			progress = 0;
			StartCoroutine(StartLoading());
			LoadingValue.text = "0%";
			prog_Load.sliderValue = 0;
			LoadingObj.SetActive(true);
			if (!V_IfHide) { 
				LoadingObjFather.SetActive(true);
				// Icon-only mode hides the percentage and slider and shows the label with the
				// mission icon instead.
				if(V_IfOnlyIcon)
				{
					LoadingValue.enabled = false;
					prog_Load.gameObject.SetActive(false);
					
					LoadingObjLab.SetActive(true);
					GameObject pre = (GameObject) Instantiate(MissionIconPre);
					pre.name = "Img_MissionIcon";
					pre.transform.parent = LoadingObjFather.transform;
					pre.transform.localPosition = new Vector3(0, 180, -15);
					pre.transform.localScale = new Vector3(0.9f, 0.9f, 1);
					MissionIconScp = pre.GetComponent<Img_MissionIconNew_pre>();
				
				
                    bool isFromAtlas = false;
                    for (int i = 0; i < PrefabIconAtlas.Length; i++)
                    {
                        if (PrefabIconAtlas[i].GetListOfSprites().Contains(PackNameRes))
                        {
                            isFromAtlas = true;
                        }
                    }
                    if (isFromAtlas)
                    {
                        MissionIconScp.SetPicPrefab(PackNameRes + "_" + 1);
                    }
                    else
                    {
                        string iconPath = "icon/" + PackNameRes + "_" + 1 + ".png";
                        MissionIconScp.SetPicFromRes(iconPath, "icon", string.Empty);
                    }
				}
			} else {
				LoadingObjFather.SetActive(false);
			}
			m_IfWaitRes = false;
		}
	}

    IEnumerator StartLoading()
    {
        // Activation is held back, so Unity stops progress at 0.9 and the new scene appears only
        // when SetLoadingPercentage sets allowSceneActivation.
        op = Application.LoadLevelAsync(m_wantScence);
        op.allowSceneActivation = false;
        yield return op;
        // Stops every coroutine on this component, not only this one.
        StopAllCoroutines();        
    }

    /// <summary>
    /// Final teardown for a visible loader. It resets the bar, destroys the icon and drops the
    /// icon-tagged atlas resources, then clears V_IfChangeing so F_ChangeScence accepts the next
    /// request.
    /// </summary>
    private void SetLoadingPercentage2() {
        LoadingValue.text = "0%";
		prog_Load.sliderValue = 0;
		LoadingObj.SetActive(false); 
		if (MissionIconScp != null) {
			Destroy(MissionIconScp.gameObject);
			MissionIconScp = null;
			m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("icon", false);
		}
		V_IfChangeing = false; 
    }
	/// <summary>
	/// loading条百分比。
	/// <returns>none.</returns>
	/// </summary>
	private void SetLoadingPercentage() {
	
		// At 2.5 points per frame, progress first exceeds 100 on the 41st step, at 102.5. While
		// waiting for resources it moves 0.5 per frame and stops once above 90.
		if (m_IfWaitRes) {
			V_LoadingSpeed = 0.5f;
			if (progress > 90)
				return;
		} else {
			V_LoadingSpeed = 2.5f;
		}
		progress += V_LoadingSpeed;
		if (progress > 100) {
            // With a notice open, progress is pinned at 100 until F_ChangeScenceEnd clears
            // m_IfNotice. The next frame then passes 100 again and proceeds.
            if (m_IfNotice){
                progress = 100;
                return;
            }
			// A visible loader starts the hide delay and activates the scene, leaving teardown to
			// Update. A hidden loader tears down and clears V_IfChangeing at once.
			if (!V_IfHide) {
                prog_LoadBG.SetActive(true);
                m_HideDelayGo = 0;
                m_IfHideDelay = true;
                op.allowSceneActivation = true;
            Debuger.Log("6_EnterGame_D1");
			} else {
				LoadingValue.text = "0%";
				prog_Load.sliderValue = 0;
				LoadingObj.SetActive(false); 
				if (MissionIconScp != null) {
					Destroy(MissionIconScp.gameObject);
					MissionIconScp = null;
				}
				V_IfChangeing = false;
				op.allowSceneActivation =true;
			}
			
		} else {
            if (!V_IfHide) {
                LoadingValue.text = progress.ToString("n0") + "%";
                prog_Load.sliderValue = progress / 100;
            } else {
                LoadingValue.text = progress.ToString("n0") + "%";
				prog_Load.sliderValue = progress / 100;
			}
		}
	}
	/// <summary>
	///  场景跳转回掉 (捞取场景数据库应该变化传回字符串)
	/// </summary>
	private void LoadResFinsh_CallBack(string xml) {
		// Takes the part of PackNameRes before the first underscore as the chapter name; with no
		// underscore, the whole name is used. The xml argument is not read.
		m_ControlMgr.m_DBMgr.m_slotsDB.F_InitSlots(m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByName(PackNameRes.Split('_')[0]));
		progress = 0;
		LoadingValue.enabled = true;
		prog_Load.gameObject.SetActive(true);
		LoadingValue.text = "0%";
		prog_Load.sliderValue = 0;
		StartCoroutine(StartLoading());
		m_IfWaitRes = false;
	}
	/// <summary>
	/// 切换场景
	/// </summary>
	/// <param name="level"></param>
	void OnLevelWasLoaded(int level) {
		if (m_ControlMgr != null) {
			// Runs after every scene load: all atlases are removed, then the change animation is
			// played with false.
			m_ControlMgr.m_AtlasMgr.F_RemoveAllAtlas();
		}
		m_ControlMgr.m_AlertMgr.F_PlayChangeAnim(false, this.gameObject);
	}
	#endregion

	#region GameProcData

	/// <summary>
	/// Inserts or overwrites: a missing key is first added with -1, then replaced by value in the
	/// same call.
	/// </summary>
	public void F_SetGlobalVal (EM_GlobalKey key , string value) {
		if (!m_GlobalKey.ContainsKey(key)) {
			m_GlobalKey.Add(key, "-1");
		}
		m_GlobalKey[key] = value;
	}
	
	/// <summary>
	/// Returns DefRetVal, which defaults to -1, when the key has never been set.
	/// </summary>
	public string F_GetGlobalVal(EM_GlobalKey key, string DefRetVal = "-1") {
		if (!m_GlobalKey.ContainsKey(key)) {
			return DefRetVal;
		}
		return m_GlobalKey[key];
	}

	/// <summary>
	/// 获得发布信息
	/// </summary>
	private void GetPostInfo () {
		m_SettingDB.F_GetPostInfo();
	}

	#endregion
}
