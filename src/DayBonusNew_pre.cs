/*
 * Drives a two-stage bonus wheel popup. When shown with "1" it requests a collect and waits behind
 * the loading animation; otherwise it fills the first wheel's prizes, VIP multiplier table and
 * highlight effects from the level data, and OnClickSpin requests the collect whose CollectOk "2"
 * reply picks the landing slot and starts an arctangent-eased spin in Update. Collecting that
 * prize hides the first page, and after a three-second delay in Update, InitSecond fills the paid
 * wheel and prepares its store item. A CheckPay with gold, after OnClick299, spins that second
 * wheel the same way. The close handlers stop sounds, send ChangeSound "1", unregister events and
 * cancel the alert.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// 五天转盘
/// </summary>
public class DayBonusNew_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>
    /// 粒子
    /// </summary>
    public GameObject[] Effs;
    /// <summary>
    /// 等待动画
    /// </summary>
    public GameObject amin;
    /// <summary>
    /// 第一天
    /// </summary>
    public GameObject First;
    /// <summary>
    /// 前往首冲转盘
    /// </summary>
    public GameObject Second;
    /// <summary>
    /// 魔法币不够，购买
    /// </summary>
    public GameObject Third;
    /// <summary>
    /// 魔法币不够购买提示label
    /// </summary>
    public UILabel ThirdLab1;
    /// <summary>
    /// 魔法币不够购买提示label
    /// </summary>
    public UILabel ThirdLab2;

    /// <summary>
    /// 开始转动背板对象
    /// </summary>
    public GameObject StartPre;
    /// <summary>
    /// 首冲前的转盘父类对象
    /// </summary>
    public GameObject SecondPre;
    /// <summary>
    /// 首冲后的转盘父类对象
    /// </summary>
    public GameObject FirstPre;
    /// <summary>
    /// 首冲前转盘对象
    /// </summary>
    public Transform TurntablePre;
    /// <summary>
    /// 首冲前转盘指针
    /// </summary>
    public GameObject ArrawPre;
    /// <summary>
    /// 首冲前开始旋转按钮
    /// </summary>
    public BoxCollider SpinBox;
    /// <summary>
    /// 结束旋转动画
    /// </summary>
    public TweenPosition EndTween;

    /// <summary>
    /// 基本奖励数
    /// </summary> 
    public UILabel BonusText;
    /// <summary>
    /// vip奖励倍数
    /// </summary> 
    public UILabel VipBonusText;
    /// <summary>
    /// 总获得魔法币奖励
    /// </summary> 
    public UILabel AllBonusText;
    /// <summary>
    /// 基本奖励转盘区数值List
    /// </summary> 
    public List<UILabel> TurntableList = new List<UILabel>();
    /// <summary>
    /// Vip转盘奖励区副标题
    /// </summary>
    public List<UILabel> VipNameList = new List<UILabel>();
    /// <summary>
    /// Vip转盘奖励区数值
    /// </summary>
    public List<UILabel> VipValueList = new List<UILabel>();

    /// <summary>
    /// Time in seconds at which the spin is fastest: the arctangent curve is steepest where elapsed
    /// time equals this value.
    /// </summary>
    public float m_dCurveMid = 7f;				// Mid X of Atan curve
    /// <summary>
    /// Divisor of (time - mid) inside the arctangent; smaller values make the speed-up and
    /// slow-down sharper around the midpoint.
    /// </summary>
    public float m_dCurveParam = 1f;			// Y = A*atan(B*X+C)+D: C here
    /// <summary>
    /// Total degrees per spin before the landing offset is added; 3600 is ten full turns, and the
    /// CollectOk handler adds 360 - index*24 to it.
    /// </summary>
    public float m_dRotateAngle = 3600f;			// Y = A*atan(B*X+C)+D: A here

    /// <summary>
    /// Spin length in seconds; at this time the curve returns exactly m_dRotateAngle and Update
    /// ends the spin.
    /// </summary>
    public float m_dwRotateTime = 15f;            // Time For Rotate

    // Current Angle
    private float m_dCurAngle = 0f;

    // Time For Rotate Current Angle
    private float m_dTime = 0f;

    // Y = A*atan(B*X+C)+D: A here
    private float m_dCurveScale;

    // Y = A*atan(B*X+C)+D: D here
    private float m_dCurveOffset;

    //开始转动
    [HideInInspector]
    public bool m_IfStartRotation = false;
    //是否开始
    bool m_IfStart = false;
    //第五天数据
    LevelDB.DayBonusPay m_PlayerDayBonus = new LevelDB.DayBonusPay();
    //Vip转盘数据
    Dictionary<string, string> m_VipWheel = new Dictionary<string, string>();
    //Vip转盘数据2
    Dictionary<string, List<int>> m_VipWheel2 = new Dictionary<string, List<int>>();

    /// <summary>
    /// 音效
    /// </summary>
    public AudioClip WheelSound;
    /// <summary>
    /// 声音对象
    /// </summary>
    AudioSource m_wheelSound;
    /// <summary>
    /// 音效
    /// </summary>
    public AudioClip EndWheelSound;
    /// <summary>
    /// 声音对象
    /// </summary>
    AudioSource m_EndWheelSound;

    /// <summary>
    /// 延时进入第二页
    /// </summary>
    bool m_IfDelaySecond = false;
    /// <summary>
    /// 延时时间
    /// </summary>
    float m_DelaySecondTime = 3f;
    /// <summary>
    /// 延时时间进入第二页
    /// </summary>
    float m_DelaySecondGo = 0f;

    /// <summary>
    /// Second-wheel transform whose z rotation Update drives while m_IfStartRotation2 is set.
    /// </summary>
    public Transform TurntablePre2;                 //操作转盘对象
    public UILabel Price2B;                         //首冲2价格文本              
    public GameObject ArrawPre2;                    //首冲后转盘指针
    public BoxCollider SpinBox2B;                   //首冲后转盘开始按钮
    /// <summary>
    /// Enabled by Update when the second spin ends.
    /// </summary>
    public TweenPosition EndTween2;                 //结束动画
    /// <summary>
    /// Filled in CheckPay: base prize is the gold divided by the VIP bonus, the multiplier is the
    /// VIP bonus and the total is the granted gold itself.
    /// </summary>
    public UILabel BonusText2;                      //魔法币奖励文本
    public UILabel VipBonusText2;                   //vip魔法币倍数文本
    public UILabel AllBonusText2;                   //总魔法币奖励文本

    /// <summary>
    /// Filled by InitSecond from dayBonus2 by index, so dayBonus2 needs at least this many entries.
    /// </summary>
    public List<UILabel> TurntableList2 = new List<UILabel>();  //基本魔法币转盘区域文本列表

    /// <summary>
    /// Same curve parameters as the first wheel, applied to the second wheel's spin.
    /// </summary>
    public float m_dCurveMid2 = 7f;				    // Mid X of Atan curve
    public float m_dCurveParam2 = 1f;			    // Y = A*atan(B*X+C)+D: C here
    public float m_dRotateAngle2 = 3600f;			// Y = A*atan(B*X+C)+D: A here

    public float m_dwRotateTime2 = 15f;             // Time For Rotate

    // Current Angle
    private float m_dCurAngle2 = 0f;

    // Time For Rotate Current Angle
    private float m_dTime2 = 0f;

    // Y = A*atan(B*X+C)+D: A here
    private float m_dCurveScale2;

    // Y = A*atan(B*X+C)+D: D here
    private float m_dCurveOffset2;

    //开始转动
    [HideInInspector]
    public bool m_IfStartRotation2 = false;
    //是否开始
    bool m_IfStart2 = false;


    /// <summary>
    /// 是否是第三种形式购买(魔法币不足)
    /// </summary>
    bool m_IfBuyFormThree;
    /// <summary>
    /// 魔法币最大数
    /// </summary>
    long m_MaxNum;
    /// <summary>
    /// 背景音乐
    /// </summary>
    public AudioClip BGSound;
    /// <summary>
    /// 声音对象
    /// </summary>
    AudioSource m_BGSound;
    /// <summary>
    /// 转动盘结果返回基本获得魔法币数量
    /// </summary>
    long m_BonusTurnTable;
    /// <summary>
    /// 转动盘结果返回vip倍数
    /// </summary>
    float m_VipTurnTable;
    private string m_AmaZonPid = string.Empty;

    /// <summary>
    /// Registers the four events HandleEventMsg answers, sends ChangeSound "0" and starts the
    /// looping background clip; DisableLoading then hides the loading animation and cancels any
    /// pending timeout.
    /// </summary>
    private void Start()
    {
        safeUseDB();
        //监听滑动消失弹框
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        //监听收集结果
        RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
        //购买结果
        RegisterEventHandle(EM_GAMEEVENT.CheckPay, this);
        //将购买进度重置
        RegisterEventHandle(EM_GAMEEVENT.PayOver, this);
        //安卓声音连接
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0", null);
        //播放背景声音
        PlayBGSound();
        DisableLoading();
    }

    /// <summary>
    /// Three independent timers run each frame: the delay before the paid page and the two wheel
    /// spins.
    /// </summary>
    void Update()
    {
        //延时
        if (m_IfDelaySecond)
        {
            // Counts up frame time; once past m_DelaySecondTime (3 s) the counter and flag are
            // reset so InitSecond runs once per delay.
            m_DelaySecondGo += Time.deltaTime;
            if (m_DelaySecondGo > m_DelaySecondTime)
            {
                m_DelaySecondGo = 0;
                m_IfDelaySecond = false;
                InitSecond();
            }
        }
        //首冲前
        if (m_IfStartRotation)
        {
            // The curve is evaluated only while elapsed time is within m_dwRotateTime, so the last
            // frame inside that window sets the wheel's final angle.
            m_dTime += Time.deltaTime;
            if (m_dTime <= m_dwRotateTime)
            {
                // angle(t) = scale * (atan((t - mid)/param) - offset). With mid 7, param 1 and
                // time 15, offset = atan(-7) ≈ -1.429 and atan(8) ≈ 1.446, so the curve spans
                // about 2.875 rad: angle(0) is 0, angle(15) is the full target, and speed peaks at
                // t = 7 then eases out.
                m_dCurAngle = m_dCurveScale * (Mathf.Atan((m_dTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                // Sign flipped so the wheel turns toward negative z angles.
                m_dCurAngle = -m_dCurAngle;
                TurntablePre.localEulerAngles = new Vector3(0, 0, m_dCurAngle);
            }
            else
            {
                // Timer and angle are reset for the next spin; the transform keeps its last angle
                // and the end tween is enabled.
                m_IfStartRotation = false;
                m_dTime = 0f;
                m_dCurAngle = 0f;
                EndTween.enabled = true;

                //停掉轮盘音乐
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }
                //播放轮盘结束音乐
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    // The end clip plays once, only when effects are on; its source is kept so the
                    // close handlers can stop it.
                    m_EndWheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }

            }
        }

        //首冲后
        if (m_IfStartRotation2)
        {
            // Mirrors the first-wheel block with the second wheel's timer, curve and transform,
            // sharing the same wheel and end sound sources.
            m_dTime2 += Time.deltaTime;
            if (m_dTime2 <= m_dwRotateTime2)
            {
                m_dCurAngle2 = m_dCurveScale2 * (Mathf.Atan((m_dTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                m_dCurAngle2 = -m_dCurAngle2;
                TurntablePre2.localEulerAngles = new Vector3(0, 0, m_dCurAngle2);
            }
            else
            {
                m_IfStartRotation2 = false;
                m_dTime2 = 0f;
                m_dCurAngle2 = 0f;
                EndTween2.enabled = true;

                //停掉轮盘音乐
                if (m_wheelSound != null && m_wheelSound.isPlaying)
                {
                    m_wheelSound.Stop();
                }
                //播放轮盘结束音乐
                if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_EndWheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound, false);
                }

            }
        }

    }

    /// <summary>
    /// ---------------------------------------------------播放背景音乐
    /// </summary>
    void PlayBGSound()
    {
        // Any background clip already playing is stopped before a new looping one starts, so
        // repeated calls don't stack sources; nothing plays when effects are off.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BGSound != null && m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
            m_BGSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound, true);
        }
    }
    /// <summary>
    /// ---------------------------------------------------停止背景音乐
    /// </summary>
    void StopBGSound()
    {
        if (m_BGSound != null && m_BGSound.isPlaying)
        {
            m_BGSound.Stop();
        }
    }

    /// <summary>
    /// ---------------------------------------------------延时切换到首冲后界面
    /// </summary>
    void OnDelayWheel()
    {
        // Hides FirstPre and shows SecondPre.
        FirstPre.SetActive(false);
        SecondPre.SetActive(true);
    }

    /// <summary>
    /// ---------------------------------------------------Alert提示界面
    /// </summary>
    /// <param name="Parameter"></param>
    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        // "1" requests a collect with 0 and shows the loading animation; the CollectOk "1" reply
        // then hides it and opens the paid page. Any other value opens the first wheel directly.
        if (Parameter == "1")
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);
            amin.SetActive(true);
        }
        else
        {
            First.SetActive(true);
            InitFirst();
        }
    }

    /// <summary>
    /// ---------------------------------------------------检查数据
    /// </summary>
    void InitFirst()
    {
        // mIndex follows dictionary enumeration order, so which Effs entry and which VIP label
        // each key gets depends on that order.
        int mIndex = 0;
        float mMultiple = 0;

        m_VipWheel = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_VipWheel;
        m_VipWheel2 = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_VipWheel2;

        foreach (string mName in m_VipWheel2.Keys)
        {
            List<int> mValueList = m_VipWheel2[mName];
            // A one-value entry is an open bound: index 0 lights when the VIP level is at most the
            // value, index 5 when it is above. Two values form an inclusive range, e.g. [3,5]
            // lights for levels 3, 4 and 5.
            if (mValueList.Count == 1)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv <= mValueList[0] && mIndex == 0)
                {
                    Effs[mIndex].SetActive(true);
                }
                if (ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv > mValueList[0] && mIndex == 5)
                {
                    Effs[mIndex].SetActive(true);
                }
            }
            else if (mValueList.Count == 2)
            {
                if (ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv >= mValueList[0] && ViewBase.m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv <= mValueList[1])
                {
                    Effs[mIndex].SetActive(true);
                }
            }
            mIndex++;
        }

        //初始化vip转盘B
        mIndex = 0;
        foreach (string mName in m_VipWheel.Keys)
        {
            VipNameList[mIndex].text = mName;
            // float.Parse uses the current culture, so the stored multiplier string must use its
            // decimal separator.
            mMultiple = float.Parse(m_VipWheel[mName]);
            // A fractional multiplier shows two decimals and a whole one none: 1.5 gives "X1.50",
            // 2 gives "X2".
            if ((mMultiple - (int)mMultiple) > 0)
            {
                VipValueList[mIndex].text = "X" + mMultiple.ToString("n2");
            }
            else
            {
                VipValueList[mIndex].text = "X" + mMultiple.ToString("n0");
            }
            mIndex++;
        }

        //初始化盘面数字
        m_PlayerDayBonus = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
        for (int i = 0; i < TurntableList.Count; i++)
        {
            // Each prize string is parsed as a long and shown with group separators, e.g. "25000"
            // becomes "25,000"; dayBonus needs at least as many entries as TurntableList.
            TurntableList[i].text = long.Parse(m_PlayerDayBonus.dayBonus[i]).ToString("n0");
        }
    }

    public void F_ClosedAlert()
    {

    }

    /// <summary>
    /// ---------------------------------------------------更细接受消息
    /// </summary>
    /// <param name="EventId"></param>
    /// <param name="Parameter1"></param>
    /// <param name="Parameter2"></param>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {

        }
        else if (EventId == EM_GAMEEVENT.CollectOk)//第五天和首冲前收集结果相同
        {
            //计算参数
            if (Parameter1 == "1")
            {
                // Reacts only while the loading animation is shown, i.e. after F_ShowAlert("1")
                // requested the collect.
                if (amin.activeSelf)
                {
                    amin.SetActive(false);
                    InitSecond();
                }
            }
            else if (Parameter1 == "2")
            {
                //第五天
                int mIndex = 0;


                // The spin result is read from V_PlayerDayPayBonus; m_BonusTurnTable and
                // m_VipTurnTable keep copies of it.
                m_PlayerDayBonus = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;
                m_BonusTurnTable = m_PlayerDayBonus.Bonus;
                m_VipTurnTable = m_PlayerDayBonus.VipBonus;
                // m_IfStart is set only by OnClickSpin, so a CollectOk "2" before the player spins
                // updates the data without starting the wheel.
                if (m_IfStart)
                {
                    // Finds the first slot whose text equals the prize; if none matches, mIndex
                    // stays 0 and the wheel lands on the first slot.
                    for (int i = 0; i < m_PlayerDayBonus.dayBonus.Count; i++)
                    {
                        if (m_PlayerDayBonus.dayBonus[i] == m_PlayerDayBonus.Bonus.ToString())
                        {
                            mIndex = i;
                            break;
                        }
                    }

                    //第一步：计算转动的角度
                    m_dRotateAngle += 360 - mIndex * 24;
                    //第二步：开始转动
                    m_IfStartRotation = true;
                    //第三步：默认转一圈后获得奖励，但实际平均等待3s后开始计算动画参数，结束动画
                    m_dCurveOffset = Mathf.Atan(-m_dCurveMid / m_dCurveParam);
                    // The landing adds 360 - index*24 degrees, each slot 24° further back: index 3
                    // with the default 3600 gives 3600 + 360 - 72 = 3888°. The sum is stored back
                    // in the field, so a further spin starts from the new total. Offset makes the
                    // curve start at 0, and scale stretches it so t = m_dwRotateTime lands exactly
                    // on the total.
                    m_dCurveScale = m_dRotateAngle / (Mathf.Atan((m_dwRotateTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);

                    //界面数字赋值
                    BonusText.text = m_PlayerDayBonus.Bonus.ToString("n0");
                    // Two decimals only when VipBonus has a fraction; a whole value is cast to int
                    // first.
                    if ((m_PlayerDayBonus.VipBonus - (int)m_PlayerDayBonus.VipBonus) > 0)
                    {
                        VipBonusText.text = m_PlayerDayBonus.VipBonus.ToString("n2");
                    }
                    else
                    {
                        VipBonusText.text = ((int)m_PlayerDayBonus.VipBonus).ToString("n0");
                    }
                    // Bonus times the multiplier truncated to hundredths, using integer division:
                    // Bonus 20000 and VipBonus 1.25 give 20000 * 125 / 100 = 25000.
                    AllBonusText.text = (m_PlayerDayBonus.Bonus * (long)(m_PlayerDayBonus.VipBonus * 100) / 100).ToString("n0");

                    //播放音乐
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        // The wheel clip plays once; Update stops it when the spin ends.
                        m_wheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
                    }
                }
            }
            else if (Parameter1 == "0")
            {
            }
        }
        else if (EventId == EM_GAMEEVENT.CheckPay)
        {
            // Any result other than the string "False" clears the stored first-purchase product id
            // and remainder.
            if (Parameter1 != "False")
            {
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FiristBuy_pid = string.Empty;
                ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.FirstBuy_remainder = 0;
            }

            //这里代表真正的成功购买后
            if (ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
            {
                // Gold above zero counts as a completed purchase; m_IfBuyFormThree means the
                // shortage panel is showing, so it is swapped back to the wheel page before the
                // spin.
                if (m_IfBuyFormThree)
                {
                    Second.SetActive(true);
                    Third.SetActive(false);
                }
                // The base prize is recovered from the granted gold: 300000 gold with a VIP bonus
                // of 3 gives 100000, which is then matched against dayBonus2.
                long mMaxMoney = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold / ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus;

                //查找中奖项
                SpinBox2B.enabled = false;
                // Spin button and pointer are disabled even when m_IfStart2 is false.
                ArrawPre2.SetActive(false);
                int mIndex = 0;
                // m_IfStart2 is set only by OnClick299; without it no spin starts.
                if (m_IfStart2)
                {

                    // Same matching as the first wheel: no match leaves the landing on slot 0.
                    for (int i = 0; i < m_PlayerDayBonus.dayBonus2.Count; i++)
                    {
                        if (m_PlayerDayBonus.dayBonus2[i] == mMaxMoney.ToString())
                        {
                            mIndex = i;
                            break;
                        }
                    }

                    //第一步：计算转动的角度
                    m_dRotateAngle2 += 360 - mIndex * 24;
                    //第二步：开始转动
                    m_IfStartRotation2 = true;
                    //第三步：默认转一圈后获得奖励，但实际平均等待3s后开始计算动画参数，结束动画
                    m_dCurveOffset2 = Mathf.Atan(-m_dCurveMid2 / m_dCurveParam2);
                    // Same landing offset and curve setup as the first wheel, using the second
                    // wheel's fields.
                    m_dCurveScale2 = m_dRotateAngle2 / (Mathf.Atan((m_dwRotateTime2 - m_dCurveMid2) / m_dCurveParam2) - m_dCurveOffset2);
                    //第三步：显示界面上的东西
                    BonusText2.text = mMaxMoney.ToString("n0");
                    VipBonusText2.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus.ToString("n0");
                    // The total shown is the granted gold itself, not recomputed from base and
                    // bonus.
                    AllBonusText2.text = ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");

                    //播放音乐
                    if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        m_wheelSound = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound, false);
                    }
                }
            }
            else
            {
                // Zero gold after a pay check closes the popup.
                OnClickClose();
            }
        }
        else if (EventId == EM_GAMEEVENT.PayOver)
        {
            // PayOver only hides the loading animation.
            DisableLoading();
        }
    }

    /// <summary>
    /// ---------------------------------------------------领取后点击关闭
    /// </summary>
    void OnClickCollect()
    {
        // Closing the first page starts the 3 s delay to the paid page. The grant parses the
        // multiplier back from VipBonusText, so that label must stay a parseable number: Bonus
        // 20000 with text "1.25" grants 25000, the same as AllBonusText.
        OnClickCloseFirst();
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, (m_PlayerDayBonus.Bonus * (long)(float.Parse(VipBonusText.text) * 100) / 100).ToString(), "true");
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_PlayerDayBonus.Bonus * (long)(float.Parse(VipBonusText.text) * 100) / 100);
        // Clears m_GetPay after the grant.
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.m_PlayerPayInfo.m_GetPay = 0;
    }

    /// <summary>
    /// ---------------------------------------------------领取后点击关闭2
    /// </summary>
    void OnClickCollect2()
    {
        // Closes the popup and grants the purchased gold as shown.
        OnClickClose();
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, ViewBase.m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString(), "true");
    }
    /// <summary>
    /// ---------------------------------------------------关闭首页
    /// </summary>
    void OnClickCloseFirst()
    {
        //停掉轮盘音乐
        if (m_wheelSound != null && m_wheelSound.isPlaying)
        {
            m_wheelSound.Stop();
        }

        //停掉轮盘结束音乐
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }
        // Hiding First and setting m_IfDelaySecond lets Update open the paid page after
        // m_DelaySecondTime.
        First.SetActive(false);
        m_IfDelaySecond = true;
    }

    /// <summary>
    /// ---------------------------------------------------关闭第二屏
    /// </summary>
    void OnClickCloseSecond()
    {
        // Marks the shortage panel as showing, so a later CheckPay with gold swaps back to Second.
        // The texts are id-based format strings filled with the largest paid prize from
        // InitSecond, or 0 before it runs, and with Price2.
        m_IfBuyFormThree = true;
        Second.SetActive(false);
        Third.SetActive(true);
        ThirdLab1.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10281), m_MaxNum.ToString("n0"));
        ThirdLab2.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10280), m_PlayerDayBonus.Price2);
    }
    /// <summary>
    /// ---------------------------------------------------关闭魔法币不足
    /// </summary>
    void OnClickClose()
    {
        //停掉轮盘结束音乐
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }

        //设置声音--播放关卡声音
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
        //停止背景声音
        StopBGSound();


        // Last steps of closing: this view stops receiving its registered events, then the alert
        // is cancelled; unlike OnClickCloseForgo, this path leaves the wheel clip alone.
        UnregisterObjEvent(this);
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    /// <summary>
    /// ---------------------------------------------------关闭
    /// </summary>
    void OnClickCloseForgo()
    {
        //停掉轮盘音乐
        if (m_wheelSound != null && m_wheelSound.isPlaying)
        {
            // Same shutdown as OnClickClose, but the wheel clip is also stopped in case the popup
            // closes mid-spin.
            m_wheelSound.Stop();
        }

        //停掉轮盘结束音乐
        if (m_EndWheelSound != null && m_EndWheelSound.isPlaying)
        {
            m_EndWheelSound.Stop();
        }

        //设置声音--播放关卡声音
        ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "1", null);
        //停止背景声音
        StopBGSound();

        UnregisterObjEvent(this);
        ViewBase.m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }

    /// <summary>
    /// ---------------------------------------------------开始旋转
    /// </summary>
    void OnClickSpin()
    {
        // m_IfStart lets the CollectOk "2" reply start the spin; the button and pointer are
        // disabled so the spin can't be requested twice.
        m_IfStart = true;
        //发送收集魔法币--1代表第五天领收集，0代表首冲领取
        ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(1);

        SpinBox.enabled = false;
        ArrawPre.SetActive(false);
    }

    void CancelSendDesc2()
    {
        // Runs 5 s after InitSecond's SendDesc(31), through Invoke.
        ViewBase.m_ControlMgr.m_PhoneHelper.CancelCloseShop();
    }

    #region 神转盘（首冲后）
    /// <summary>
    /// ---------------------------------------------------初始化第二页
    /// </summary>
    void InitSecond()
    {
        ViewBase.m_ControlMgr.m_PhoneHelper.SendDesc(31);
        Invoke("CancelSendDesc2", 5);
        Second.SetActive(true);
        m_PlayerDayBonus = ViewBase.m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus;

        //初始化盘面数字
        for (int i = 0; i < TurntableList2.Count; i++)
        {
            // dayBonus2 needs at least as many entries as TurntableList2.
            TurntableList2[i].text = long.Parse(m_PlayerDayBonus.dayBonus2[i]).ToString("n0");
            // Keeps the largest paid wheel prize for the shortage text.
            if (m_MaxNum <= long.Parse(m_PlayerDayBonus.dayBonus2[i]))
            {
                m_MaxNum = long.Parse(m_PlayerDayBonus.dayBonus2[i]);
            }
        }
        // Price text is an id-based format string filled with Price2; the store item for Pid2 is
        // prepared for OnClick299.
        Price2B.text = string.Format(ViewBase.m_ControlMgr.m_DBMgr.F_GetStrById(10140), m_PlayerDayBonus.Price2);
        ViewBase.m_ControlMgr.m_PhoneHelper.F_InitShopItem(m_PlayerDayBonus.Pid2);
    }

    /// <summary>
    /// ---------------------------------------------------首冲后购买
    /// </summary>
    void OnClick299()
    {
        m_IfStart2 = true;
        // Outside the Windows and macOS editors the loading animation shows with a 30 s fallback;
        // cancelling first makes repeated taps restart the timer instead of queuing several.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
        {
            amin.SetActive(true);
            CancelInvoke("DisableLoading");
            Invoke("DisableLoading", 30);
        }
        // PayOver or the 30 s timeout hides the loading animation; CheckPay with gold starts the
        // spin.
        ViewBase.m_ControlMgr.m_PhoneHelper.F_BuyItem(m_PlayerDayBonus.Pid2, 10001, "PRODUCT_SKU_AND_USER_ID_AND_DATE", 31);
    }

    /// <summary>
    /// ---------------------------------------------------非正常取消loading界面
    /// </summary>
    void DisableLoading()
    {
        // Cancels a pending timeout so it can't fire after the animation was already hidden
        // another way.
        CancelInvoke("DisableLoading");
        amin.SetActive(false);
    }


    #endregion
}
