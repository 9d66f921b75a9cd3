/*
 * Runs a Unity screen where the player picks a free-spin option. Start loads the chosen effect
 * prefab, then branches on V_FreeSpinSelectType. Types 0, 1 and 2 run a timer in Update that swaps
 * the effect for a static panel whose labels come from the current mission's lists. Type 3 reveals
 * buttons after a delay instead. Click handlers store the picked index in m_SelectedFreeSpin and
 * call EndSellectFreeSpin, or EndSellectBonusAndSpin and then OnClickCloseBonusAndSpin. Each of
 * those writes the choice to the slots DB, sets the alert result to OK, releases the
 * "FreeSpinSelect" atlas and sends EndFreeSpin.
 */
using System.Collections.Generic;
using UnityEngine;

public class FreeSpinSelect_pre : ViewBase, AlertHandler, EventHandler
{
    /// <summary>
    /// Found by name in Start. When EffObjLable1 exists, the labels live inside the effect prefab:
    /// Update then hides oldFreeSpinWild instead of destroying the effect, and OnClickEnd does
    /// nothing.
    /// </summary>
    private UILabel EffObjLable1;
    private UILabel EffObjLable2;
    private UILabel EffObjLable3;
    public GameObject oldFreeSpinWild;
    /// <summary>
    /// Parent for effect prefabs with EffType 0 to 9; larger EffType values go under
    /// newEffFreeSpinWildTf.
    /// </summary>
    public Transform oldEffFreeSpinWildTf;
    public Transform newEffFreeSpinWildTf;
    public UISprite FreeSpinWildBg;
    public UISprite FreeSpinPandasBg;
    public UISprite FreeSpinWildOnceBg;
    public GameObject FreeSpinWildObj;
    public GameObject FreeSpinWildObjClose;
    public GameObject FreeSpinPandasObj;
    public GameObject EffPandaFreeSpin;
    public GameObject FreeSpinWildOnceObj;
    public UILabel FreeSpinWildLab1;
    public UILabel FreeSpinWildLab2;
    public UILabel FreeSpinWildLab3;
    public UILabel FreeSpinWildOnceLab3;
    public UILabel PandaLab_backgrpund1;
    public UILabel PandaLab_backgrpund2;
    public UILabel PandaLab_backgrpund3;
    public BoxCollider FreeSpinWildBox1;
    public BoxCollider FreeSpinWildBox2;
    public BoxCollider FreeSpinWildBox3;
    public BoxCollider FreeSpinWildOnceBox3;
    public BoxCollider FreeSpinCoinsBox1;
    public BoxCollider FreeSpinCoinsBox2;
    public BoxCollider FreeSpinCoinsBox3;
    /// <summary>
    /// Indexed by EffType, so it must have at least EffType+1 slots. A slot left null in the
    /// inspector is filled from Resources in Start.
    /// </summary>
    public GameObject[] EffFreeSpinWild;
    /// <summary>
    /// Both arrays are indexed by EffType and are used only for select type 3: InitFreeFreeSpinWild
    /// waits OpenFreeSpinBtnTime[EffType] seconds, then shows FreeFreeSpinBtn[EffType].
    /// </summary>
    public GameObject[] FreeFreeSpinBtn;
    public float[] OpenFreeSpinBtnTime;//FreeFreeSpinBtn的出现时间
    //玩家选中的免费旋转次数
    private int m_SelectedFreeSpin;
    /// <summary>
    /// Replaced by the mission's m_SellectFreeSpinNumOne before use; label code reads indexes 0 to
    /// 2, so that list needs at least three entries.
    /// </summary>
    private List<int> m_FreeSpinTimes=new List<int>();//免费旋转次数
    /// <summary>
    /// Passed together with m_SelectedFreeSpin to SetSellectBonusAndSpin when the coins-and-spins
    /// choice closes.
    /// </summary>
    private int m_SelectedBonusAndSpin;
    /// <summary>
    /// Coin amounts per option for select type 1, read by index alongside m_FreeSpinTimes.
    /// </summary>
    private List<long> m_BonusAndFreeSpin=new List<long>();
    /// <summary>
    /// Seconds before Update swaps the effect for the panel. The Init methods override it: 8 for
    /// EffType 1 and 7 for EffType 9 under type 0, and 6 for EffType 2 under type 1.
    /// </summary>
    private float m_DelayEffTime=4.0f;//播放完预制翻转所用的时间
    /// <summary>
    /// Pause after coins are awarded in EndSellectBonusAndSpin before OnClickCloseBonusAndSpin
    /// runs.
    /// </summary>
    private float m_DelayEffTime2=1.5f;
    private GameConsole_pre gameConsoleScript;//获得游戏控制中心的脚本

    private bool m_IfDelayEff = false;//是否要延迟操作
    private float m_DelayEffTimeGo = 0.0f;//延迟操作所进行的时间
    private bool m_IfDelayEff2 = false;//是否要延迟操作
    private float m_DelayEffTimeGo2 = 0.0f;//延迟操作所进行的时间
    private int EffType = 0;//记录用了什么预制
    /// <summary>
    /// Guards the OnClickStart handlers; nothing here resets it, so only the first click is acted
    /// on. The Panda and Once handlers rely on disabled colliders instead.
    /// </summary>
    private bool OnlyCanClickOne = false;//只能点击一个

    //数字字符串
    string strNum;
    string strMulitL;
    string strMulitR;
    #region SOUND
    AudioClip m_Audio;
    AudioClip m_Select5Audio;
    public AudioClip m_FreeSpinSelectClick;
    AudioSource m_Source;
    AudioSource m_Source2;
    #endregion

    void Start()
    {
        // Called before any m_ControlMgr DB read below.
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // EffType picks the prefab and indexes every per-effect array in this class.
        EffType = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType;

        if (EffFreeSpinWild[EffType] == null)//如果没有则加载
        {
            // For example, EffType 3 loads
            // "FreeSpinResources/FreeSpinSelectPrefab/3_FreeSpinSelectPrefab".
            string strEff = EffType + "_FreeSpinSelectPrefab";
            UnityEngine.Object oRes = Resources.Load("FreeSpinResources/FreeSpinSelectPrefab/" + strEff);

            if (oRes)
            {
                EffFreeSpinWild[EffType] = Instantiate(oRes) as GameObject;
                // EffType 2 and 9 get their own offsets under the old parent; every other value up
                // to 9 sits at the origin.
                if (EffType <= 9)
                {
                    EffFreeSpinWild[EffType].transform.SetParent(oldEffFreeSpinWildTf);
                    if (EffType == 2)
                    {
                        EffFreeSpinWild[EffType].transform.localPosition = new Vector3(2.3f, 2.3f, 0);
                        EffFreeSpinWild[EffType].transform.localScale = new Vector3(0.99992f, 0.99992f, 1);
                    }
                    else if (EffType == 9)
                    {
                        EffFreeSpinWild[EffType].transform.localPosition = new Vector3(-30, 0, 0);
                        EffFreeSpinWild[EffType].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        EffFreeSpinWild[EffType].transform.localPosition = Vector3.zero;
                        EffFreeSpinWild[EffType].transform.localScale = Vector3.one;
                    }
                }
                else
                {
                    EffFreeSpinWild[EffType].transform.SetParent(newEffFreeSpinWildTf);
                    EffFreeSpinWild[EffType].transform.localPosition = Vector3.zero;
                    EffFreeSpinWild[EffType].transform.localScale = Vector3.one;
                }
                // Kept hidden until one of the Init methods activates it.
                EffFreeSpinWild[EffType].SetActive(false);//隐藏
            }
            else
            {
                // A failed load leaves the slot empty and only logs an error.
                EffFreeSpinWild[EffType] = null;
                Debug.LogError("没有在资源文件夹中找到预制件");
            }
        }

        // Types 0, 1 and 2 start the delay timer and later show FreeSpinWildObj, FreeSpinPandasObj
        // or FreeSpinWildOnceObj. Type 3 starts no timer. Any other value activates nothing.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            InitFreeSpinWild();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            InitBonusAndSpinWild();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2)
        {
            InitFreeSpinWildOnce();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            InitFreeFreeSpinWild();
        }

        // Sounds must be loaded first, because PlayDiamondStartEff plays m_Audio.
        initSoundEff();
        PlayDiamondStartEff();

        // The second and third labels read m_FreeSpinTimes, which is assigned only in this block,
        // so they expect EffObjLable1 to exist whenever they do.
        if (GameObject.Find("EffObjLable1") != null)
        {
            EffObjLable1 = GameObject.Find("EffObjLable1").GetComponent<UILabel>();
            m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
            EffObjLable1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[0].ToString());
        }
        if (GameObject.Find("EffObjLable2") != null)
        {
            EffObjLable2 = GameObject.Find("EffObjLable2").GetComponent<UILabel>();
            EffObjLable2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[1].ToString());
        }
        if (GameObject.Find("EffObjLable3") != null)
        {
            EffObjLable3 = GameObject.Find("EffObjLable3").GetComponent<UILabel>();
            EffObjLable3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[2].ToString());
        }
    }

    void Update()
    {
        // Two independent timers: the first swaps the intro effect for the selection panel, the
        // second closes the coins-and-spins choice.
        if (m_IfDelayEff)
        {
            m_DelayEffTimeGo += Time.deltaTime;
            // Example: under type 0 with EffType 1, m_DelayEffTime is 8, so the swap happens on
            // the first frame once accumulated deltaTime reaches 8 seconds.
            if (m_DelayEffTimeGo >= m_DelayEffTime)
            {
                m_DelayEffTimeGo = 0;
                m_IfDelayEff = false;

                if (EffObjLable1 != null)
                {
                    oldFreeSpinWild.SetActive(false);
                    FreeSpinWildLab1.gameObject.SetActive(false);
                    FreeSpinWildLab2.gameObject.SetActive(false);
                    FreeSpinWildLab3.gameObject.SetActive(false);
                }
                else
                {
                    // Destroys the instance but leaves the array slot pointing at the destroyed
                    // object.
                    Destroy(EffFreeSpinWild[EffType].gameObject);
                }
                FreeSpinWildObjClose.SetActive(false);

                string strResPackName = "FreeSpinSelect";
                // The mission name keys the background texture in the "FreeSpinSelect" pack; the
                // End methods release that pack's atlas.
                string key = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

                Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(key, strResPackName);


                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
                {
                    FreeSpinWildObj.SetActive(true);
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinWildBg, strResPackName, tex, "AllPngWH", "FreeSpinSelect");
                    FreeSpinWildBg.MakePixelPerfect();

                    m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
                    FreeSpinWildLab1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[0].ToString());
                    FreeSpinWildLab2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[1].ToString());
                    FreeSpinWildLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_FreeSpinTimes[2].ToString());
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
                {
                    FreeSpinPandasObj.SetActive(true);
                    // The extra effect appears only when a line multiplier string is set.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LineMultipe != string.Empty)
                    {
                        EffPandaFreeSpin.SetActive(true);
                    }
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinPandasBg, strResPackName, tex, "AllPngWH", "FreeSpinSelect");
                    FreeSpinPandasBg.MakePixelPerfect();

                    m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
                    m_BonusAndFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne;
                    // For example, a bonus of 12000 and 10 spins gives "12,000 coins\n+\n10 Free
                    // Spins" ("n0" adds culture-specific group separators). That text is then
                    // inserted into the string with id 10210.
                    PandaLab_backgrpund1.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_BonusAndFreeSpin[0].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[0].ToString() + " Free Spins");
                    PandaLab_backgrpund2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_BonusAndFreeSpin[1].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[1].ToString() + " Free Spins");
                    PandaLab_backgrpund3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10210), m_BonusAndFreeSpin[2].ToString("n0") + " coins\n+\n" + m_FreeSpinTimes[2].ToString() + " Free Spins");
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2)
                {
                    FreeSpinWildOnceObj.SetActive(true);
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinWildOnceBg, strResPackName, tex, "AllPngWH", "FreeSpinSelect");
                    FreeSpinWildOnceBg.MakePixelPerfect();
                    m_FreeSpinTimes = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinNumOne;
                    // This panel fills only the third option and uses a different string id.
                    FreeSpinWildOnceLab3.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10330), m_FreeSpinTimes[2].ToString());
                }
            }
        }

        if (m_IfDelayEff2)
        {
            m_DelayEffTimeGo2 += Time.deltaTime;
            // Started only by EndSellectBonusAndSpin; it fires once elapsed time strictly exceeds
            // 1.5 seconds.
            if (m_DelayEffTimeGo2 > m_DelayEffTime2)
            {
                m_DelayEffTimeGo2 = 0;
                m_IfDelayEff2 = false;
                OnClickCloseBonusAndSpin();
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        // The EscCloseAlert handler registered in Start has an empty branch, so Escape does
        // nothing on this screen.
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    //临时解决方案 点击立即减少倒计时
    private void OnClickEnd()
    {
        // Skips the wait by setting elapsed time to the full delay, so the next Update performs
        // the swap. It has no effect when the labels are inside the prefab.
        if (EffObjLable1 != null)
            return;
        m_DelayEffTimeGo = m_DelayEffTime;
        StopDiamondStartEff();
    }
    private void InitFreeFreeSpinWild()
    {
        EffFreeSpinWild[EffType].SetActive(true);
        // Invoke calls by method name, so renaming FreeFreeSpinBtnOpen would silently stop the
        // buttons from appearing.
        Invoke("FreeFreeSpinBtnOpen", OpenFreeSpinBtnTime[EffType]);
    }
    private void FreeFreeSpinBtnOpen()
    {
        FreeFreeSpinBtn[EffType].SetActive(true);
    }
    private void InitFreeSpinWild()
    {
        // The timer starts before the effect is activated; an empty EffFreeSpinWild slot here
        // would throw.
        m_IfDelayEff = true;
        EffFreeSpinWild[EffType].SetActive(true);
        if (EffType == 1)
        {
            m_DelayEffTime = 8;
        }
        else if (EffType == 9)
        {
            m_DelayEffTime = 7;
        }
    }

    private void InitFreeSpinWildOnce()
    {
        m_IfDelayEff = true;
        EffFreeSpinWild[EffType].SetActive(true);
    }

    private void InitBonusAndSpinWild()
    {
        m_IfDelayEff = true;
        EffFreeSpinWild[EffType].SetActive(true);
        if (EffType == 2)
        {
            m_DelayEffTime = 6;
        }
    }

    /// <summary>
    /// 当点下按钮之后
    /// </summary>
    private void OnClickStart1()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        if (OnlyCanClickOne)
            return;
        OnlyCanClickOne = true;
        m_SelectedFreeSpin = 0;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            Invoke("EndSellectFreeSpin", 2.8f);
            OnClickFreeFreeSpinBtn();
        }
    }
    private void OnClickStart2()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        if (OnlyCanClickOne)
            return;
        OnlyCanClickOne = true;
        m_SelectedFreeSpin = 1;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            Invoke("EndSellectFreeSpin", 2.8f);
            OnClickFreeFreeSpinBtn();
        }
    }
    private void OnClickStart3()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        if (OnlyCanClickOne)
            return;
        OnlyCanClickOne = true;
        m_SelectedFreeSpin = 2;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            Invoke("EndSellectFreeSpin", 2.8f);
            OnClickFreeFreeSpinBtn();
        }
    }
    private void OnClickStart4()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        if (OnlyCanClickOne)
            return;
        OnlyCanClickOne = true;
        m_SelectedFreeSpin = 3;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            Invoke("EndSellectFreeSpin", 2.8f);
            OnClickFreeFreeSpinBtn();
        }
    }
    private void OnClickStart5()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        if (OnlyCanClickOne)
            return;
        OnlyCanClickOne = true;
        m_SelectedFreeSpin = 4;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            Invoke("EndSellectFreeSpin", 2.8f);
            OnClickFreeFreeSpinBtn();
        }
    }
    private void OnClickStartSM5()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        if (OnlyCanClickOne)
            return;
        OnlyCanClickOne = true;
        // Uses the same index 4 as OnClickStart5, but type 3 waits longer: the select-5 sound
        // stops at 3.9 seconds and the choice ends at 5.8 seconds. PlaySelect5Eff runs whatever
        // the type.
        m_SelectedFreeSpin = 4;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 0)
        {
            EndSellectFreeSpin();
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 3)
        {
            Invoke("EndSellectFreeSpin", 5.8f);
            Invoke("StopSelect5Eff", 3.9f);
            OnClickFreeFreeSpinBtnSM();
        }
        PlaySelect5Eff();
    }
    /// <summary>
    /// 关于Free免费旋转
    /// </summary>
    private void OnClickFreeFreeSpinBtn()
    {
        // For the "WildRose" collection, stores the 1-based choice; for example, index 2 becomes
        // "3".
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "WildRose")
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon = (m_SelectedFreeSpin + 1).ToString();
        }
        // Swaps "xuanze/btnN" in the effect for "btnN" in the button object. A missing child makes
        // FindChild return null, and the .gameObject access then throws.
        EffFreeSpinWild[EffType].transform.FindChild("xuanze/btn" + m_SelectedFreeSpin).gameObject.SetActive(false);//隐藏
        FreeFreeSpinBtn[EffType].transform.FindChild("btn" + m_SelectedFreeSpin).gameObject.SetActive(true);
    }
    private void OnClickFreeFreeSpinBtnSM()
    {
        // For example, SmFreeSpinNum 10, SmFreeSpinMultL 2 and SmFreeSpinMultR 3 give "btn4_10",
        // "btn4_x2L" and "btn4_x3R".
        strNum = "btn4_" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinNum;
        strMulitL = "btn4_x" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultL + "L";
        strMulitR = "btn4_x" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultR + "R";
        EffFreeSpinWild[EffType].transform.FindChild("xuanze/btn" + m_SelectedFreeSpin).gameObject.SetActive(false);//隐藏
        FreeFreeSpinBtn[EffType].transform.FindChild("btn" + m_SelectedFreeSpin).gameObject.SetActive(true);

        FreeFreeSpinBtn[EffType].transform.FindChild("btn4/sm/Num/" + strNum).gameObject.SetActive(true);
        FreeFreeSpinBtn[EffType].transform.FindChild("btn4/sm/Mulit/" + strMulitL).gameObject.SetActive(true);
        FreeFreeSpinBtn[EffType].transform.FindChild("btn4/sm/Mulit/" + strMulitR).gameObject.SetActive(true);

        // The mission values are zeroed only after they have been turned into child names above,
        // so this order must stay.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinNum = 0;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultL = 0;
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SmFreeSpinMultR = 0;
    }

    /// <summary>
    /// Has no OnlyCanClickOne check; EndSellectFreeSpin disables FreeSpinWildOnceBox3, which stops
    /// further clicks.
    /// </summary>
    private void OnClickStartOnce3()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        m_SelectedFreeSpin = 2;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 2)
        {
            EndSellectFreeSpin();
        }
    }

    private void PandaOnClickStart1()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        // No click guard; EndSellectBonusAndSpin disables the three coin colliders instead.
        m_SelectedFreeSpin = 0;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            EndSellectBonusAndSpin();
        }
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
    }
    private void PandaOnClickStart2()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        m_SelectedFreeSpin = 1;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            EndSellectBonusAndSpin();
        }
    }
    private void PandaOnClickStart3()
    {
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinSelectClick);
        m_SelectedFreeSpin = 2;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectType == 1)
        {
            EndSellectBonusAndSpin();
        }
    }

    /// <summary>
    /// free旋转点击结束
    /// </summary>
    private void EndSellectFreeSpin()
    {
        // Disables every wild collider so no second pick can arrive while the screen closes.
        FreeSpinWildBox1.enabled = false;
        FreeSpinWildBox2.enabled = false;
        FreeSpinWildBox3.enabled = false;
        FreeSpinWildOnceBox3.enabled = false;

        // The choice is written before the EndFreeSpin event is sent, so listeners see the stored
        // selection.
        m_ControlMgr.m_DBMgr.m_slotsDB.SetSellectFreeSpin(m_SelectedFreeSpin);

        StopDiamondStartEff();

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeSpinSelect");

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "0");

        // The flag is cleared before the AddRank event, so the rank reward is sent at most once.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;//这个奖励只有一次
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3");
        }
    }

    /// <summary>
    /// banningbonusspin点击结束
    /// </summary>
    private void OnClickCloseBonusAndSpin()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.SetSellectBonusAndSpin(m_SelectedBonusAndSpin, m_SelectedFreeSpin);

        StopDiamondStartEff();

        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("FreeSpinSelect");

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "0");

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
        {
            ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;//这个奖励只有一次
            ViewBase.m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3");

        }

    }

    /// <summary>
    /// banningbonusspin点击结束
    /// </summary>
    private void EndSellectBonusAndSpin()
    {
        FreeSpinCoinsBox1.enabled = false;
        FreeSpinCoinsBox2.enabled = false;
        FreeSpinCoinsBox3.enabled = false;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin] > 0)
        {
            m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin]);
            // Sends the same amount as text with "true" as the second parameter.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinBonusOne[m_SelectedFreeSpin].ToString(), "true");
        }

        m_IfDelayEff2 = true;
    }

    /// <summary>
    /// AlertHandler members; both are empty here.
    /// </summary>
    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
    }

    #region DIAMONDSOUND
    /// <summary>
    /// Each clip missing from the mission's pack leaves m_Audio or m_Select5Audio null. The click
    /// clip is replaced only when the pack has one; otherwise the inspector value stays.
    /// </summary>
    private void initSoundEff()
    {
        string key = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        //点击按钮点击显示数字的声音
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(key, "FreeSpinSelSound") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(key, "FreeSpinSelSound");
        }
        else
        {
            m_Audio = null;
        }
        //5旋转背景声音
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(key, "SMBG") != null)
        {
            m_Select5Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(key, "SMBG");
        }
        else
        {
            m_Select5Audio = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(key, "FreeSpinSelectClick") != null)
        {
            m_FreeSpinSelectClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(key, "FreeSpinSelectClick");
        }
    }
    private void PlayDiamondStartEff()
    {
        // With effects setting 0, nothing plays and m_Source stays unset. The stop methods check
        // the same setting before touching it.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio);
        }
    }

    private void PlaySelect5Eff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source2 = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Select5Audio);
        }
    }
    private void StopSelect5Eff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Stops the select-5 sound only if it is still playing when the 3.9 second Invoke
            // fires.
            if (m_Source2.isPlaying)
            {
                m_Source2.Stop();
            }
        }
    }

    private void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // Called from both End methods and from OnClickEnd, so the intro sound is cut whenever
            // the choice finishes early.
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }
    #endregion
}
