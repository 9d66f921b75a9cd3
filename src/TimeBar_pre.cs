/*
 * Drives a countdown label and an eased progress slider for a timed bar, using slot events.
 * InitScr registers for slotsResultOk, CanSpin and TimeBar, loads the bar textures and shows or
 * hides the bar by the free spin count. While m_StartPassTime is set, Update takes one second off
 * V_TimeBarTime per elapsed second and redraws the label. CheckLoading sets a target fraction
 * V_TimeBarGo / V_TimeBarAll, which Update eases toward over two seconds. TimeBar events with "0",
 * "1" and "2" refresh the progress, open the main panel, or stop and clear it. CheckTitle shows
 * one of three title variants by V_TimeBarType.
 */
using UnityEngine;
using System;

public class TimeBar_pre : ViewBase, EventHandler
{
    /// <summary>
    /// Only element 0 of each array is shown or hidden; InitBG may copy element 1 into slot 0.
    /// </summary>
    public GameObject[] TimeTrue;
    public GameObject[] TimeFalse;
    public GameObject MainObj;
    public UISprite TimeBarBg;
    public UISprite TimeBarLoad;
    public UILabel TimeBarTimeLab;
    public UISlider DiamondSlide;
	public GameObject TimeBarType1;
	public GameObject TimeBarType2;
	public GameObject TimeBarType3;
	public UILabel TimeBarTypeLab1;
	public UILabel TimeBarTypeLab2;
	public UILabel TimeBarTypeLab3;
	public UISprite TimeBarTypeSpr3;
	public TweenPosition TweenPositionAnim;
	/// <summary>
	/// CheckTitle uses element 2.
	/// </summary>
	public UIAtlas[] slotsAtlas;

    #region 包内方法
    private GameObject m_Father;
    private bool m_StartPassTime = false;
    /// <summary>
    /// Time accumulated toward the next one-second tick.
    /// </summary>
    private float m_PassTime = 0f;

    /// <summary>
    /// Slider fraction currently shown during the easing.
    /// </summary>
    private float m_JackPotValue4 = 0f;
    /// <summary>
    /// Target fraction, clamped to at most 1.
    /// </summary>
    private float m_JackPotValue4All = 0f;
    /// <summary>
    /// Easing duration in seconds.
    /// </summary>
    private float m_StartJackPotTime4 = 2f;
    /// <summary>
    /// Fraction per second, set by CheckLoading so the easing ends at the target after
    /// m_StartJackPotTime4.
    /// </summary>
    private float m_JackPotValueSpeed4 = 0f;
    private bool m_IfStartJackPot4 = false;
    private float m_StartJackPotGo4 = 0f;
    SlotsAndRewardMgr slotsAndRewardMgr = null;
	


	void Start()
	{
		// SetTimeBarOnOff repeats this lookup itself, so it does not rely on Start having run.
		slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
	}

    public void InitScr(GameObject father)
    {
        safeUseDB();
        // 参与事件
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.TimeBar, this);

        // init
        InitBG();
        m_Father = father;
    }
    #endregion
        #region 刷新方法
        void Update()
        {
            if (m_StartPassTime)
            {
                m_PassTime += Time.deltaTime;
                if (m_PassTime >= 1f)
                {
                    // Subtracting instead of zeroing carries the remainder. Example: 0.98 + 0.05 =
                    // 1.03 gives one tick and keeps 0.03.
                    m_PassTime -= 1f;
                    // The countdown keeps going while the flag is set; ReflushTime blanks the
                    // label once the value is 0 or less.
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime -= 1;
                    ReflushTime();
                }
            }

            if (m_IfStartJackPot4)
            {
                m_StartJackPotGo4 += Time.deltaTime;
                // Linear easing. Example: from 0.2 to 0.6 at 0.2 per second, the value is 0.4
                // after one second and snapped to exactly 0.6 at two seconds.
                m_JackPotValue4 += Time.deltaTime * m_JackPotValueSpeed4;
                if (m_StartJackPotGo4 >= m_StartJackPotTime4)
                {
                    m_JackPotValue4 = m_JackPotValue4All;
                    m_IfStartJackPot4 = false;
                    m_StartJackPotGo4 = 0f;
                }
                DiamondSlide.sliderValue = m_JackPotValue4;
            }
        }
        #endregion

        #region 事件处理
        public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
        {
            if (EventId == EM_GAMEEVENT.slotsResultOk)
            {
                if (gameObject.activeSelf)
                {
                    // First result while the panel is hidden: open it, start the countdown from a
                    // fresh second and tell the father through TimeBarStart.
                    if (!MainObj.activeSelf)
                    {
                        MainObj.SetActive(true);
						CheckTitle();
                        CheckLoading();
                        m_StartPassTime = true;
                        m_PassTime = 0f;
                        ReflushTime();
                        // 通知father
                        m_Father.SendMessage("TimeBarStart", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        m_StartPassTime = true;
                        // A full slider is emptied on screen only; m_JackPotValue4 keeps its value
                        // for the next CheckLoading.
                        if (DiamondSlide.sliderValue == 1f)
                        {
                            DiamondSlide.sliderValue = 0f;
                        }

                        CheckTitle();
                        ReflushTime();
                        m_PassTime = 0f;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                {
                    // 显示时间条
                    gameObject.SetActive(true);
                    m_StartPassTime = true;
                    m_PassTime = 0f;
                    ReflushTime();
                }
            }
            else if (EventId == EM_GAMEEVENT.CanSpin)
            {
                if (gameObject.activeSelf)
                {
                    CheckLoading();
                }

            }
            else if (EventId == EM_GAMEEVENT.TimeBar)
            {
                // "0" only recomputes the progress target.
                if (Parameter1 == "0")
                {
                    if (gameObject.activeSelf)
                    {
                        CheckLoading();
                    }
                }
                else if (Parameter1 == "1")
                {
                    // "1" repeats the first-open path, and only when the panel is still closed.
                    if (gameObject.activeSelf && !MainObj.activeSelf)
                    {
                        MainObj.SetActive(true);
						CheckTitle();
                        CheckLoading();
                        m_StartPassTime = true;
                        m_PassTime = 0f;
                        ReflushTime();
                        // 通知father
                        m_Father.SendMessage("TimeBarStart", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (Parameter1 == "2")
                {
                    // "2" stops the countdown, zeroes V_TimeBarGo and every slider value, and
                    // hides all titles, so the next CheckLoading starts from 0.
                    if (gameObject.activeSelf)
                    {
                        m_StartPassTime = false;
                        TimeTrue[0].SetActive(false);
                        TimeFalse[0].SetActive(true);
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarGo = 0;
                        m_IfStartJackPot4 = false;
                        m_StartJackPotGo4 = 0f;
                        m_JackPotValue4 = 0f;
                        m_JackPotValue4All = 0f;
                        DiamondSlide.sliderValue = 0f;
                        TimeBarTimeLab.text = string.Empty;
						TimeBarType1.SetActive(false);
						TimeBarType2.SetActive(false);
						TimeBarType3.SetActive(false);
                    }
                }
            }


        }
        #endregion

            #region 外部方法
            public void SetTimeBarOnOff(bool result)
            {
                slotsAndRewardMgr = GameObject.Find("SlotsAndReward").GetComponent<SlotsAndRewardMgr>();
                if (!result)
                {
                    // Deactivating the object also stops Update, so the countdown pauses while
                    // hidden.
                    gameObject.SetActive(false);
                    slotsAndRewardMgr.minify = "max";
                    MainObj.SetActive(false);
                    TweenPositionAnim.Play(false);
                    m_StartPassTime = false;
                }
                else
                {
                    // Shows the bar, plays the tween forward and refreshes title and progress; the
                    // countdown is not restarted here.
                    if (!gameObject.activeSelf)
                        gameObject.SetActive(true);
                    slotsAndRewardMgr.minify = "min";
                    MainObj.SetActive(true);
                    TweenPositionAnim.Play(true);
					CheckTitle();
                    CheckLoading();
                }
            }
            #endregion

            #region 核心方法
            void CheckLoading()
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll == 0)
                {
                    // Guards the division below; with a total of 0 the slider is left untouched.
                    return;
                }
                // Example: V_TimeBarGo 3 of V_TimeBarAll 10 gives 0.3. From 0.1 the speed is (0.3
                // - 0.1) / 2 = 0.1 per second.
                m_JackPotValue4All = (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarGo / (float)m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll;

                // Example: 12 of 10 gives 1.2, clamped to 1.
                if (m_JackPotValue4All > 1f)
                {
                    m_JackPotValue4All = 1f;
                }
                // The slider never eases downward: a target below the current value is applied at
                // once.
                if (m_JackPotValue4 >= m_JackPotValue4All)
                {
                    m_JackPotValue4 = m_JackPotValue4All;
                }
                else
                {
                    m_IfStartJackPot4 = true;
                    m_StartJackPotGo4 = 0f;
                    m_JackPotValueSpeed4 = (m_JackPotValue4All - m_JackPotValue4) / m_StartJackPotTime4;
                }
                DiamondSlide.sliderValue = m_JackPotValue4;
            }

            void ReflushTime()
            {
                int time = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime;
                if (time > 0)
                {
                    // Example: 3725 seconds shows as 01:02:05.
                    TimeSpan Ts = new TimeSpan(0, 0, m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarTime);
                    TimeBarTimeLab.text = string.Format("{0:00}:{1:00}:{2:00}", Ts.Hours, Ts.Minutes, Ts.Seconds);
                    TimeFalse[0].SetActive(false);
                    TimeTrue[0].SetActive(true);
                }
                else
                {
                    TimeTrue[0].SetActive(false);
                    TimeFalse[0].SetActive(true);
                    TimeBarTimeLab.text = string.Empty;
                }
            }
			void CheckTitle()
			{
				// Type 0 hides every title, 21 and 22 pick the first and second variants, and any
				// other value picks the third. Each variant formats a localized string with
				// V_TimeBarAll.
				if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 0)
				{
					TimeBarType1.SetActive(false);
					TimeBarType2.SetActive(false);
					TimeBarType3.SetActive(false);
				}
				else
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 21)
				{
					TimeBarType1.SetActive(true);
					TimeBarType2.SetActive(false);
					TimeBarType3.SetActive(false);
					TimeBarTypeLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10332),m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
				}
				else
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType == 22)
				{
					TimeBarType1.SetActive(false);
					TimeBarType2.SetActive(true);
					TimeBarType3.SetActive(false);
					TimeBarTypeLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10331),m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
				}
				else
				{
					TimeBarType1.SetActive(false);
					TimeBarType2.SetActive(false);
					TimeBarType3.SetActive(true);
					TimeBarTypeLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10333),m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarAll);
					// When V_SlotIcon contains "1", the sprite switches to the third atlas;
					// otherwise it keeps its current atlas.
					if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
					{
						TimeBarTypeSpr3.atlas = slotsAtlas[2];
					}
					// The sprite name is the type number itself, e.g. type 25 uses sprite "25".
					TimeBarTypeSpr3.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_TimeBarType.ToString();
				}

			}
            #endregion

            #region 初始化界面
            void InitBG()
            {
                string filename = "TimeBar";
                string type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                Texture2D background = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(type, filename);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TimeBarBg, filename, background, "AllPngWH", string.Empty);
                // Fixed scales are applied after each atlas swap.
                TimeBarBg.transform.localScale = new Vector3(935f, 88f, 1f);

                filename = "TimeBarLoad";
                background = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(type, filename);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(TimeBarLoad, filename, background, "AllPngWH", string.Empty);
                TimeBarLoad.transform.localScale = new Vector3(770f, 14f, 1f);

                // For this mission, element 1 replaces element 0, so every later show or hide uses
                // the second pair.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "JungleRaiders")
                {
                    TimeTrue[0] = TimeTrue[1];
                    TimeFalse[0] = TimeFalse[1];
                }

                TimeTrue[0].SetActive(true);

                // While free spins remain, the bar starts hidden; otherwise it starts shown.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
                {
                    SetTimeBarOnOff(false);
                }
                else
                {
                    SetTimeBarOnOff(true);
                }
            }
            #endregion
}
