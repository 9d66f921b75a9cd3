/*
 * Runs one cell of a slots grid built on NGUI sprites and atlases. F_InitBox or F_InitBoxSpec must
 * run first: they read the cell's sprite id, screen position, row number and wild animation name
 * from the shared slots data, and every later call depends on them. The show and play entry points
 * claim the cell in shared lists in m_slotsDB, then go through BeforePlay. BeforePlay skips cells
 * that other effects reserve, or calls CheckNeedAnim to build a frame atlas and bind it to an
 * AnimHandle. Update ticks the chosen handle each frame until F_PlayAnimEnd or F_PandaPlayAnimEnd
 * clears m_PlayAnim. A separate box effect, and a long strip shared by a whole row, follow the
 * same claim-then-play pattern.
 */
using System;
using UnityEngine;

/// <summary>
/// 创造奖励框
/// </summary>
public class RewardBoxNew_pre : ViewBase
{
    /// <summary>
    /// Box动画
    /// </summary>
    public UISprite BoxAnimImg = null;
    /// <summary>
    /// Prefab cloned into IconImg when the cell shows its plain sprite, either because nothing
    /// animates or because it sits under a long strip; the clone's spriteName is set to imgPath.
    /// </summary>
    public GameObject IconImgPre = null;
    /// <summary>
    /// Current plain-sprite clone. F_SetBoxShow and PlayLongAnim destroy it before cloning a new
    /// one, so at most one exists per box.
    /// </summary>
    private GameObject IconImg = null;
    /// <summary>
    /// Prefab for the per-symbol animation sprite; CreateAnim uses it with its default type 0.
    /// </summary>
    public GameObject SpecAnimImgPre = null;
    /// <summary>
    /// Alternate prefab used only by CreateAnim(1), for the long strip built in the default case of
    /// CheckNeedAnim.
    /// </summary>
    public GameObject SpecAnimImgPre2 = null;
    /// <summary>
    /// Live clone of one of the two prefabs above. CreateAnim destroys the old clone before making
    /// a new one, so a box holds one animation sprite at a time, shared by all symbol kinds.
    /// </summary>
    private GameObject SpecAnimImgObj = null;
    /// <summary>
    /// UISprite of SpecAnimImgObj. Every CheckNeedAnim case writes its atlas, first frame and scale
    /// here, so CreateAnim must run before those writes or they land on the previous clone.
    /// </summary>
    private UISprite SpecAnimImg = null;

    /// <summary>
    /// Template atlases for the new-style box effect. PlayBoxAnim picks one by panel layout:
    /// ThreeToThree, FourToFive, or any other layout.
    /// </summary>
    public UIAtlas BoxAtlas;
    public UIAtlas BoxAtlas4_5;
    public UIAtlas BoxAtlas5_5;
    /// <summary>
    /// Prefab cloned once into M_BoxAnimSon for the new-style box effect, then reused on later
    /// calls.
    /// </summary>
    public GameObject BoxEff = null;
    /// <summary>
    /// Old-style box effect prefabs, one array per layout, indexed by V_BoxAnimType; an index
    /// outside the array throws when the effect is cloned.
    /// </summary>
    public GameObject[] BoxEffList;
    public GameObject[] BoxEffList4_5;
    public GameObject[] BoxEffList5_5;
    /// <summary>
    /// Atlases with no size suffix are the templates used when V_New256 is empty; the animation
    /// sprite is then scaled to 184x184.
    /// </summary>
    public UIAtlas SpecWildAtlas;
    public UIAtlas SpecIcon1Atlas;
    public UIAtlas SpecIcon2Atlas;
    public UIAtlas SpecIcon3Atlas;
    public UIAtlas SpecIcon4Atlas;
    public UIAtlas SpecIcon8Atlas;
    public UIAtlas SpecIcon9Atlas;
    public UIAtlas SpecIcon10Atlas;
    public UIAtlas SpecIcon19Atlas;
    public UIAtlas SpecIcon20Atlas;
    public UIAtlas SpecIcon21Atlas;
    public UIAtlas SpecIcon22Atlas;
    public UIAtlas SpecSpinBonusAtlas;
    public UIAtlas SpecBounsAtlas;
    public UIAtlas SpecScatterAtlas;
    /// <summary>
    /// Atlases ending in 256 are used when V_New256 is "0", with the sprite scaled to 256x256;
    /// InitWildAnimRes passes them as the model for building an animation atlas from a loaded
    /// texture.
    /// </summary>
    public UIAtlas SpecWildAtlas256;
    public UIAtlas SpecIcon6Atlas256;
    public UIAtlas SpecIcon7Atlas256;
    public UIAtlas SpecIcon8Atlas256;
    public UIAtlas SpecIcon9Atlas256;
    public UIAtlas SpecIcon10Atlas256;
    public UIAtlas SpecSpinBonusAtlas256;
    public UIAtlas SpecBounsAtlas256;
    public UIAtlas SpecScatterAtlas256;
    public UIAtlas SpecIcon1Atlas256;
    public UIAtlas SpecIcon2Atlas256;
    public UIAtlas SpecIcon3Atlas256;
    public UIAtlas SpecIcon4Atlas256;
    public UIAtlas SpecIcon19Atlas256;
    public UIAtlas SpecIcon20Atlas256;
    public UIAtlas SpecIcon21Atlas256;
    public UIAtlas SpecIcon22Atlas256;
    /// <summary>
    /// Atlases ending in 256_5 are used for any other non-empty V_New256 value, with the sprite
    /// scaled to 256x170.
    /// </summary>
    public UIAtlas SpecWildAtlas256_5;
    public UIAtlas SpecIcon1Atlas256_5;
    public UIAtlas SpecIcon2Atlas256_5;
    public UIAtlas SpecIcon3Atlas256_5;
    public UIAtlas SpecIcon4Atlas256_5;
    public UIAtlas SpecIcon6Atlas256_5;
    public UIAtlas SpecIcon7Atlas256_5;
    public UIAtlas SpecIcon8Atlas256_5;
    public UIAtlas SpecIcon9Atlas256_5;
    public UIAtlas SpecIcon10Atlas256_5;
    public UIAtlas SpecIcon19Atlas256_5;
    public UIAtlas SpecIcon20Atlas256_5;
    public UIAtlas SpecIcon21Atlas256_5;
    public UIAtlas SpecIcon22Atlas256_5;
    public UIAtlas SpecSpinBonusAtlas256_5;
    public UIAtlas SpecBounsAtlas256_5;
    public UIAtlas SpecScatterAtlas256_5;
    /// <summary>
    /// Templates for the long strip: LongIconAtlas22 when V_BigAnim is set, played at speed 22, and
    /// LongIconAtlas otherwise, at speed 10.
    /// </summary>
    public UIAtlas LongIconAtlas;
    public UIAtlas LongIconAtlas22;
    /// <summary>
    /// Multiplier effect clone for wild, icon_8 and icon_9 cells. CheckNeedAnim creates it,
    /// BeforePlay activates it, and both end methods hide it.
    /// </summary>
    private GameObject EffFather;
    /// <summary>
    /// Multiplier effect prefabs, chosen by v_MutilWild being 2, 3, 5 or 7; any other value creates
    /// no effect.
    /// </summary>
    public GameObject EffX2;
    public GameObject EffX3;
    public GameObject EffX5;
    public GameObject EffX7;

    /// <summary>
    /// 自身图片编号,初始状态为-1
    /// </summary>
    private int m_IconIndex = -1;

    /// <summary>
    /// 该奖励框的编号
    /// </summary>
    private int m_IconInSlotIndex = -1;

    /// <summary>
    /// 该奖励框在Rows数组中的行数，数组中从左往右每隔3位增加1
    /// </summary>
    private int m_RowNum = -1;

    /// <summary>
    /// 需要显示在何处(需要区分子位置和总位置)
    /// </summary>
    private Vector3 m_IconPos = new Vector3(0, 0, 0);

    /// <summary>
    /// 播放特效的所有线路编号,已逗号间隔
    /// </summary>
    private string[] m_LineIconIndex = new string[] { };

    /// <summary>
    /// 是否需要播放特殊动画
    /// </summary>
    private bool m_PlayAnim = false;
    /// <summary>
    /// True while the box effect plays; Update ticks m_BoxAnim only when this is set, and the hide
    /// paths clear it.
    /// </summary>
    private bool m_PlayBoxAnim = false;
    /// <summary>
    /// Set by CheckNeedAnim when it prepared some animation. F_SetBoxShow reads it to choose
    /// between starting the handles and showing the plain sprite, and GetRewardBoxRowNum clears it
    /// on each init.
    /// </summary>
    private bool m_NeedShowAnim = false;


    /// <summary>
    /// Per-symbol flags read by the Play methods. CheckNeedAnim sets the flag for the current
    /// sprite id, and each play method starts its handle only when its flag is true.
    /// </summary>
    private bool m_ShowBonus = false;
    private bool m_ShowIcon_1 = false;
    private bool m_ShowIcon_2 = false;
    private bool m_ShowIcon_3 = false;
    private bool m_ShowIcon_4 = false;
    private bool m_ShowIcon_6 = false;
    private bool m_ShowIcon_7 = false;
    private bool m_ShowIcon_8 = false;
    private bool m_ShowIcon_9 = false;
    private bool m_ShowIcon_10 = false;
    private bool m_ShowIcon_19 = false;
    private bool m_ShowIcon_20 = false;
    private bool m_ShowIcon_21 = false;
    private bool m_ShowIcon_22 = false;
    private bool m_ShowScatter = false;
    private bool m_ShowWild = false;
    private bool m_ShowLongIcon = false;
    private bool m_ShowSpinBonus = false;

    /// <summary>
    /// Box effect object. The new style keeps and reuses it; the old style destroys and recreates
    /// it on every PlayBoxAnim.
    /// </summary>
    private GameObject M_BoxAnimSon = null;

    /// <summary>
    /// Frame animators, one per symbol kind. Update ticks only the one that matches imgPath, and
    /// icon_IconBonus shares m_WildAnim with icon_wild because its frames are loaded there.
    /// </summary>
    private AnimHandle m_BoxAnim = new AnimHandle();
    private AnimHandle m_WildAnim = new AnimHandle();
    private AnimHandle m_BounsAnim = new AnimHandle();
    private AnimHandle m_Icon_1_Anim = new AnimHandle();
    private AnimHandle m_Icon_2_Anim = new AnimHandle();
    private AnimHandle m_Icon_3_Anim = new AnimHandle();
    private AnimHandle m_Icon_4_Anim = new AnimHandle();
    private AnimHandle m_Icon_6_Anim = new AnimHandle();
    private AnimHandle m_Icon_7_Anim = new AnimHandle();
    private AnimHandle m_Icon_8_Anim = new AnimHandle();
    private AnimHandle m_Icon_9_Anim = new AnimHandle();
    private AnimHandle m_Icon_10_Anim = new AnimHandle();
    private AnimHandle m_Icon_19_Anim = new AnimHandle();
    private AnimHandle m_Icon_20_Anim = new AnimHandle();
    private AnimHandle m_Icon_21_Anim = new AnimHandle();
    private AnimHandle m_Icon_22_Anim = new AnimHandle();
    private AnimHandle m_ScatterAnim = new AnimHandle();
    /// <summary>
    /// Drives the long strip. Update ticks it for every sprite id not named in its switch, which is
    /// the same set that reaches the default case of CheckNeedAnim.
    /// </summary>
    private AnimHandle m_LongIconAnim = new AnimHandle();
    private AnimHandle m_SpinBonusAnim = new AnimHandle();
    /// <summary>
    /// Sprite id string for this cell, from F_GetIconByIndex. It is the plain icon's sprite name
    /// and is also parsed with int.Parse into EM_SoltsIconInfo, so it must hold an integer once
    /// BeforePlay or Update run.
    /// </summary>
    private string imgPath = string.Empty;

    /// <summary>
    /// Local z given to the plain sprite, the animation sprite and the multiplier effect.
    /// CreateAnim derives a different z from it when per-icon depths are in use.
    /// </summary>
    private float m_IconPreDepth = 9f;

    /// <summary>
    /// Wild animation resource name for this cell, built during init. When non-empty it replaces
    /// whatever wild atlas CheckNeedAnim chose.
    /// </summary>
    private string WildCircleName = string.Empty;
    #region
    // Use this for initialization
    void Start()
    {
        // F_InitBox and F_InitBoxSpec make the same call before they read m_ControlMgr, since they
        // can be called apart from Start.
        safeUseDB();
    }

    // Update is called once per frame
    void Update()
    {
        // BeforePlay sets m_PlayAnim after CheckNeedAnim; GetRewardBoxRowNum and the end methods
        // clear it. imgPath is parsed again on every frame while it is set.
        if (m_PlayAnim)
        {
            // The cast maps the numeric sprite id to a symbol kind, and only that kind's handle is
            // ticked, matching the case in CheckNeedAnim that loaded its frames.
            switch ((EM_SoltsIconInfo)int.Parse(imgPath))
            {
                case EM_SoltsIconInfo.icon_1:
                    m_Icon_1_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_2:
                    m_Icon_2_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_3:
                    m_Icon_3_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_4:
                    m_Icon_4_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_19:
                    m_Icon_19_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_20:
                    m_Icon_20_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_21:
                    m_Icon_21_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_22:
                    m_Icon_22_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_bonus:
                    m_BounsAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_scattee:
                    m_ScatterAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_6:
                    m_Icon_6_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_7:
                    m_Icon_7_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_8:
                    m_Icon_8_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_9:
                    m_Icon_9_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_10:
                    m_Icon_10_Anim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_wild:
                    m_WildAnim.F_Update();
                    break;
                // CheckNeedAnim loads icon_IconBonus frames into m_WildAnim, so the wild handle is
                // ticked for it as well.
                case EM_SoltsIconInfo.icon_IconBonus:
                    m_WildAnim.F_Update();
                    break;
                case EM_SoltsIconInfo.icon_SpinBonus:
                    m_SpinBonusAnim.F_Update();
                    break;
                // Any other sprite id goes to the long-symbol case of CheckNeedAnim, so the
                // long-icon handle is ticked here.
                default:
                    m_LongIconAnim.F_Update();


                    break;
            }
        }

        // The box effect ticks apart from the symbol animation, so both can advance in the same
        // frame.
        if (m_PlayBoxAnim)
        {
            m_BoxAnim.F_Update();
        }
    }

    /// <summary>
    /// 初始化奖励框
    /// 传入编号 属于 第几行第几列 格式
    /// 根据编号找到Sprite
    /// 再判断此次编号是否需要播放动画
    /// </summary>
    /// <param name="BoxIndex">编号</param>
    public void F_InitBox(int lineId, int BoxIndex)
    {
        safeUseDB();
        // Every later lookup keys on this index: the position, the sprite id, the row number, and
        // membership in the shared DB lists and dictionaries.
        m_IconInSlotIndex = BoxIndex;
        // Read before the wild-name logic, because the WildRose branch below compares it with
        // "11".
        imgPath = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
        SetNorAnimPlayPos();
        // Besides the row, this resets m_PlayAnim and m_NeedShowAnim, so re-initialising a box
        // stops Update from ticking its old handle.
        GetRewardBoxRowNum();
        // Wild name sources are tried in this order, and only the first that is non-null, or
        // non-empty for the dictionary, is consulted. Within a source, a later matching entry
        // overwrites an earlier one. A source with no entry for this box leaves WildCircleName as
        // it was.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null)
        {
            foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
            {
                // Entries have the form "position_suffix": "7_3" on box 7 gives "WildAnim3". A
                // non-numeric first part throws in int.Parse.
                if (int.Parse(item.Split('_')[0]) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + item.Split('_')[1];
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Count > 0)
        {

            // Keys are suffixes and values are arrays of position strings: box 4 listed under key
            // "2" yields "WildAnim2".
            foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Keys)
            {
                for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[item].Length; i++)
                {
                    if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[item][i]) == m_IconInSlotIndex)
                    {
                        WildCircleName = "WildAnim" + item;
                    }
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null)
        {
            // All positions in this list share one suffix, ChWildNum75, so every listed box gets
            // the same name.
            foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75)
            {
                if (int.Parse(item) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum75;
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "WildRose")
        {
            // WildRose mission with a position list: a listed box takes WildChangeAnim as its
            // suffix unless that is "1", in which case the name is not touched.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81 != null)
            {
                foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81)
                {
                    if (int.Parse(item) == m_IconInSlotIndex)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim != "1")
                        {
                            WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                        }
                    }
                }
            }
            else
            {
                // With no position list, each cell whose sprite id is "11" is named from the
                // mission: WildChangeAnim "2" with WildChangeIcon "5" gives "WildAnim2_5", and
                // both set to "1" give plain "WildAnim".
                if (imgPath == "11")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim != "1")
                    {
                        WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                    }
                    else
                    {
                        WildCircleName = "WildAnim";
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
                    {
                        WildCircleName = WildCircleName + "_" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon;
                    }

                }
            }
        }
        else
        {
            // Only this fallback clears the name, when none of the sources above exists.
            WildCircleName = string.Empty;
        }

        // FuWah mission with jackpot panel type 2: boxes past index 8 get a _FUWAH variant. An
        // empty name becomes "WildAnim_FUWAH" and "WildAnim3" becomes "WildAnim3_FUWAH"; boxes 0
        // to 8 keep their name.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah")
        {
            if (m_IconInSlotIndex > 8)
            {
                if (WildCircleName == string.Empty)
                {
                    WildCircleName = "WildAnim_FUWAH";
                }
                else
                {
                    WildCircleName += "_FUWAH";
                }
            }
        } 
    }

    /// <summary> 
    /// 初始化大奖励框
    /// 传入编号 属于 第几行第几列 格式
    /// 根据编号找到Sprite
    /// 再判断此次编号是否需要播放动画
    /// </summary>
    /// <param name="BoxIndex">编号</param>
    public void F_InitBoxSpec(int LineId, int BoxIndex)
    {
        // Same steps as F_InitBox, giving the same position, row and WildCircleName for the same
        // index and DB state.
        safeUseDB();
        m_IconInSlotIndex = BoxIndex;
        // The sprite id is read before the wild lookup here too, because the WildRose branch tests
        // it.
        imgPath = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(m_IconInSlotIndex);
        SetNorAnimPlayPos();
        GetRewardBoxRowNum();
        if (m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle != null)
        {
            foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.WildCircle)
            {
                if (int.Parse(item.Split('_')[0]) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + item.Split('_')[1];
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Count > 0)
        {

            foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Keys)
            {
                for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[item].Length; i++)
                {
                    if (int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic[item][i]) == m_IconInSlotIndex)
                    {
                        WildCircleName = "WildAnim" + item;
                    }
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75 != null)
        {
            foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos75)
            {
                if (int.Parse(item) == m_IconInSlotIndex)
                {
                    WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum75;
                }
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "WildRose")
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81 != null)
            {
                foreach (var item in m_ControlMgr.m_DBMgr.m_slotsDB.ChWildPos81)
                {
                    if (int.Parse(item) == m_IconInSlotIndex)
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim != "1")
                        {
                            WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                        }
                    }
                }
            }
            else
            {
                if (imgPath == "11")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim != "1")
                    {
                        WildCircleName = "WildAnim" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim;
                    }
                    else
                    {
                        WildCircleName = "WildAnim";
                    }
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
                    {
                        WildCircleName = WildCircleName + "_" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon;
                    }

                }
            }
        }
        else
        {
            WildCircleName = string.Empty;
        }

        // The FuWah suffix is applied after the source lookup, so it also decorates a name that
        // the WildCircle or dictionary sources set.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.AllJackPotPanelType == 2 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FuWah")
        {
            if (m_IconInSlotIndex > 8)
            {
                if (WildCircleName == string.Empty)
                {
                    WildCircleName = "WildAnim_FUWAH";
                }
                else
                {
                    WildCircleName += "_FUWAH";
                }
            }
        } 
    }
   
    /// <summary>
    /// 设置自身动画需要播放的坐标,并判断当前图片是否需要播放动画
    /// </summary>
    private void SetNorAnimPlayPos()
    {
        /*先进行坐标数据处理*/ 
        m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_IconInSlotIndex);
    }

    /// <summary>
    /// 获得自身所在行数
    /// </summary>
    private void GetRewardBoxRowNum()
    {
        /*进行初始化*/
        m_PlayAnim = false;
        // Cleared so a box re-initialised for a new result has no animation pending until
        // BeforePlay runs again.
        m_NeedShowAnim = false;
         
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToThree)
        {
            // Integer division by row width: box 7 is row 2 on a 3-wide panel and row 1 with 4 per
            // row. Every layout other than ThreeToThree uses 4.
            m_RowNum = m_IconInSlotIndex / 3;
        }
        else 
        {
            m_RowNum = m_IconInSlotIndex / 4;
        }
    }
    #endregion

    /// <summary>
    /// 设置自生是否显示
    /// </summary>
    public void F_SetOnlyBoxShow(bool isShow)
    {
        // V_RewardBoxAnim is shared by all boxes, so only the first call per index acts, whether
        // it shows or hides; later calls do nothing while the index stays in the list.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Contains(m_IconInSlotIndex))
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardBoxAnim.Add(m_IconInSlotIndex);
            if (isShow)
            {
                //播放动画
                PlayBoxAnim();
            }
            else {
                // The hide path matches F_PlayBoxAnimEnd: a new-style effect is stopped and hidden
                // but kept for reuse, and an old-style effect is destroyed.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
                {
                    // If no effect object was ever made, hiding does nothing.
                    if (M_BoxAnimSon)
                    {
                        m_PlayBoxAnim = false;
                        BoxAnimImg.enabled = false;
                        m_BoxAnim.F_StopPlayAnim();
                    }
                }
                else {
                    if (M_BoxAnimSon)
                        GameObject.Destroy(M_BoxAnimSon.gameObject);
                }
               
            }
        }
    }

    #region Public Function
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="isBouns"></param>
    public void F_PlaySpecAnim(bool isBouns)
    {
        // V_RewardIconAnim is shared with F_PlaySpinBonusAnim and F_SetBoxShow, so whichever
        // reaches an index first claims it and the others skip it.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(m_IconInSlotIndex))
        {
            // Returns before the index is recorded, so a later call can still play this box once
            // V_LineMultipe is empty.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LineMultipe != string.Empty)
            {
                return;
            } 
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(m_IconInSlotIndex);
            // These flags only steer PlaySpecAnim when BeforePlay returns early. Otherwise
            // CheckNeedAnim resets both from the sprite id before PlaySpecAnim reads them.
            if (isBouns)
            {
                m_ShowBonus = true;
            }
            else
            {
                m_ShowScatter = true;
            }
            PlaySpecAnim();
        }
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    public void F_PlaySpinBonusAnim()
    {
        // Claims the index in the same shared list as F_PlaySpecAnim, but without the
        // V_LineMultipe check.
        if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(m_IconInSlotIndex))
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(m_IconInSlotIndex);
            m_ShowSpinBonus = true;
            // Passing true makes PlaySpinBonusAnim run BeforePlay. The handle still starts if
            // CheckNeedAnim then clears m_ShowSpinBonus, because the flag was tested before
            // BeforePlay ran.
            PlaySpinBonusAnim(true);
        }
    }

    /// <summary>
    /// 设置自生是否显示
    /// </summary>
    public void F_SetBoxShow(bool isShow)
    {
        if (isShow)
        {
            if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Contains(m_IconInSlotIndex))
            {
                // Recording the index first means a second show request for it is ignored while it
                // stays in the list.
                m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardIconAnim.Add(m_IconInSlotIndex);

                // BeforePlay may return before CheckNeedAnim, leaving m_NeedShowAnim false from
                // init; that selects the plain-sprite branch below.
                BeforePlay();
                if (m_NeedShowAnim)
                {

                    // All four are called, and each checks its own flag, so only the animation
                    // that CheckNeedAnim prepared starts.
                    PlayIconHightAnim();
                    PlayWildAnim();
                    PlayLongAnim();
                    PlaySpinBonusAnim(false);
                }
                else
                {
                    // Plain-sprite path: any earlier clone is replaced so a single IconImg exists.
                    if (IconImg)
                        GameObject.Destroy(IconImg.gameObject);
                    //播放奖励框结束动画
                    IconImg = (GameObject)Instantiate(IconImgPre);
                    IconImg.transform.parent = transform;
                    // When either per-icon count list is non-empty, V_AddIconDList supplies this
                    // cell's draw depth by box index, so the list must cover every box index in
                    // use.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
                    {
                        IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        IconImg.GetComponent<UISprite>().depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex];
                    }
                    else
                    {
                        IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                    }
                    // 184x184 is used for the plain sprite whatever V_New256 holds.
                    IconImg.transform.localScale = new Vector3(184, 184, 1);
                    IconImg.GetComponent<UISprite>().spriteName = imgPath;
                }
                // Raised once per claimed index, whether an animation or the plain sprite was
                // chosen; the play methods may raise it again when a handle actually starts.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else
        {
            // Hiding only announces the end. It neither stops any handle nor removes the index
            // from V_RewardIconAnim, so a later show for this box is still ignored.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndPlayIconAnim, m_IconInSlotIndex.ToString());
        }
    }

    /// <summary>
    /// 关闭自身box显示
    /// </summary>
    public void F_CloseThisBox()
    {
        // Only raises EndPlayIconAnim; frames are stopped and hidden by F_PlayAnimEnd or
        // F_PandaPlayAnimEnd.
        F_SetBoxShow(false);
    }


    public void F_ActiveThisBox()
    {
        InitBoxChildState();
    }

    /// <summary>
    /// 设置自生子对象显示状态
    /// </summary>
    private void InitBoxChildState()
    {
    }

    #endregion


    /// <summary>
    /// 生成事件
    /// </summary>
    private void CheckNeedAnim(EM_SoltsIconInfo specIconId)
    {
        // Starts by assuming an animation will play; cases that find nothing set it back to false.
        // Only the bonus, scatter, wild and long-icon flags are cleared here, and each
        // icon-specific flag is set or cleared inside its own case.
        m_NeedShowAnim = true;
        m_ShowBonus = false;
        m_ShowScatter = false;
        m_ShowWild = false;
        m_ShowLongIcon = false;
        switch (specIconId)
        {
            // icon_1 to icon_4 and icon_10 animate when V_PandaSpcType is non-empty or when
            // V_HighIconX contains the symbol number. Both branches load the same frames, atlases
            // and speed.
            case EM_SoltsIconInfo.icon_1:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    CreateAnim();
                    // Three tiers keyed by V_New256: empty uses the base atlas at 184x184, "0"
                    // uses the 256 atlas at 256x256, and any other value uses the 256_5 atlas at
                    // 256x170.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256_5, false);
                    }
                    // InitWildAnimRes returns null when the frames are in neither the cache nor
                    // the mission pack; the handle is then not bound and its flag is not set.
                    if (SpecAnimImg.atlas != null)
                    {
                        // Frames begin at sprite "01"; the handle advances from there at speed 8.
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                       
                        // Registers the atlas with the handle, binds the handle to this sprite,
                        // and sets the flag PlayIconHightAnim checks.
                        m_Icon_1_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_1_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_1_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_1 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("1"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_1_Anim", SpecIcon1Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_1_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_1_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_1_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_1 = true;
                    }
                }
                else
                {
                    // No trigger for this symbol, so F_SetBoxShow shows the plain sprite instead.
                    m_NeedShowAnim = false;
                    m_ShowIcon_1 = false;
                }
                break;
            // Same triggers and tiers as icon_1, using icon_2 frames and the icon_2 handle.
            case EM_SoltsIconInfo.icon_2:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_2_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_2_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_2_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_2 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("2"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_2_Anim", SpecIcon2Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_2_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_2_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_2_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_2 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_2 = false;
                }
                break;
            // Same structure again for icon_3.
            case EM_SoltsIconInfo.icon_3:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_3_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_3_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_3_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_3 = true;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("3"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_3_Anim", SpecIcon3Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_3_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_3_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_3_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_3 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_3 = false;
                }
                break;
            // Same structure for icon_4; its second branch follows on the closing brace of the
            // first.
            case EM_SoltsIconInfo.icon_4:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_4_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_4_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_4_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_4 = true;
                    }
                } else  if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("4"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_4_Anim", SpecIcon4Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_4_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_4_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_4_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_4 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_4 = false;
                }
                break;
            // Bonus always animates: there is no trigger check, and the atlas is used without a
            // null test. The base tier passes ifDel true, so the "line" tag reaches
            // F_ChangeAnimFromTexture2d.
            case EM_SoltsIconInfo.icon_bonus:
                CreateAnim();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes("BonusAnim", SpecBounsAtlas, true);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    // During free spins, when a free-spin icon name is set, the "Free" frames
                    // replace the normal ones; the base tier has no free variant.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnimFree", SpecBounsAtlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnim", SpecBounsAtlas256, false);
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnimFree", SpecBounsAtlas256_5, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("BonusAnim", SpecBounsAtlas256_5, false);
                    }
                }
               
                // Unlike the icon cases, frame, scale and handle are set even if no atlas was
                // found.
                SpecAnimImg.spriteName = "01";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                }
                else
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                }
                m_BounsAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                m_BounsAnim.F_SetPlayAnimObj(SpecAnimImg);
                m_BounsAnim.AnimPlaySpeed = 8;
                m_ShowBonus = true;
                break;
            // Scatter follows the bonus pattern with its own atlases, including the free-spin
            // variant.
            case EM_SoltsIconInfo.icon_scattee:
                CreateAnim();
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim", SpecScatterAtlas, true);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {

                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimFree", SpecScatterAtlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim", SpecScatterAtlas256, false);
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimFree", SpecScatterAtlas256_5, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("ScatterAnim", SpecScatterAtlas256_5, false);
                    }
                }
                // Cells whose index string is in GoldSelectIcon load "ScatterAnimGold" from the
                // 256 template, overriding the atlas chosen by the tier above.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains(m_IconInSlotIndex.ToString()))
                {
                   
                    SpecAnimImg.atlas = InitWildAnimRes("ScatterAnimGold", SpecScatterAtlas256, false);
                }
                SpecAnimImg.spriteName = "01";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                }
                else
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                }
                // The scatter handle takes whichever atlas was assigned last, so the gold override
                // wins when it applies.
                m_ScatterAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                m_ScatterAnim.F_SetPlayAnimObj(SpecAnimImg);
                m_ScatterAnim.AnimPlaySpeed = 8;
                m_ShowScatter = true;
                break;
            // icon_6 and icon_7 have two tiers: "0" gives the 256 atlas at 256x256, and anything
            // else, including empty, gives the 256_5 atlas at 256x170.
            case EM_SoltsIconInfo.icon_6:
                // Gated on V_HighIcon6, which also gates icon_7, or on V_HighIconX containing the
                // symbol number.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon6 != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                       
                        m_Icon_6_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_6_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_6_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_6 = true;
                    }
                } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("6"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_AnimFree", SpecIcon6Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_6_Anim", SpecIcon6Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_6_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_6_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_6_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_6 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_6 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_7:
                // Uses the same V_HighIcon6 gate as icon_6, so one setting enables both symbols.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon6 != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_7_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_7_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_7_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_7 = true;
                    }
                } else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("7"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_AnimFree", SpecIcon7Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_7_Anim", SpecIcon7Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_7_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_7_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_7_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_7 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_7 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_8:
                // Multiplier effect, made only when V_MutilHigh is set and V_MutliHighValue names
                // this symbol: 8 here, 9 for icon_9, 11 for wild. Any existing effect is destroyed
                // first, and a v_MutilWild outside 2, 3, 5 and 7 creates no new one.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 8)
                {
                    if (EffFather)
                        GameObject.Destroy(EffFather.gameObject);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
                    {
                        EffFather = (GameObject)Instantiate(EffX2);
                        EffFather.transform.parent = transform;
                        // Placed at the cell's position and base z, at unit scale.
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        // Created hidden; BeforePlay activates it with the symbol animation, and
                        // the end methods hide it again.
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
                    {
                        EffFather = (GameObject)Instantiate(EffX3);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
                    {
                        EffFather = (GameObject)Instantiate(EffX5);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
                    {
                        EffFather = (GameObject)Instantiate(EffX7);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                }
                // icon_8 and icon_9 animate only when V_HighIcon is non-empty, whatever
                // V_HighIconX holds.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim", SpecIcon8Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimFree", SpecIcon8Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim", SpecIcon8Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimFree", SpecIcon8Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_8_Anim", SpecIcon8Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                       
                        m_Icon_8_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_8_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_8_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_8 = true;
                    }
                    else
                    {
                        // Here a missing atlas does clear m_NeedShowAnim, so the plain sprite is
                        // shown instead.
                        m_NeedShowAnim = false;
                        m_ShowIcon_9 = false;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_8 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_9:

                // The icon_9 multiplier effect follows icon_8, keyed on value 9.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 9)
                {
                    if (EffFather)
                        GameObject.Destroy(EffFather.gameObject);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
                    {
                        EffFather = (GameObject)Instantiate(EffX2);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
                    {
                        EffFather = (GameObject)Instantiate(EffX3);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
                    {
                        EffFather = (GameObject)Instantiate(EffX5);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
                    {
                        EffFather = (GameObject)Instantiate(EffX7);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                }
                // Same V_HighIcon gate and tiers as icon_8, using icon_9 frames.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIcon != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim", SpecIcon9Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimFree", SpecIcon9Atlas256, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim", SpecIcon9Atlas256, false);
                        }
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimFree", SpecIcon9Atlas256_5, false);
                        }
                        else
                        {
                            SpecAnimImg.atlas = InitWildAnimRes("icon_9_Anim", SpecIcon9Atlas256_5, false);
                        }
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                       
                        m_Icon_9_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_9_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_9_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_9 = true;
                    }
                    else
                    {
                        m_NeedShowAnim = false;
                        m_ShowIcon_9 = false;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_9 = false;
                }
                break;
            // icon_10 uses the same two triggers as icon_1 to icon_4.
            case EM_SoltsIconInfo.icon_10:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PandaSpcType != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_10_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_10_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_10_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_10 = true;
                    }
                } else   if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("10"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_10_Anim", SpecIcon10Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_10_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_10_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_10_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_10 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_10 = false;
                }
                break;
            // icon_19 to icon_22 animate only when V_HighIconX contains the symbol number;
            // V_PandaSpcType plays no part.
            case EM_SoltsIconInfo.icon_19:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("19"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_19_Anim", SpecIcon19Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_19_Anim", SpecIcon19Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_19_Anim", SpecIcon19Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_19_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_19_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_19_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_19 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_19 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_20:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("20"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_20_Anim", SpecIcon20Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_20_Anim", SpecIcon20Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_20_Anim", SpecIcon20Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_20_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_20_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_20_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_20 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_20 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_21:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("21"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_21_Anim", SpecIcon21Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_21_Anim", SpecIcon21Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_21_Anim", SpecIcon21Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_21_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_21_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_21_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_21 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_21 = false;
                }
                break;
            case EM_SoltsIconInfo.icon_22:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_HighIconX.Contains("22"))
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_22_Anim", SpecIcon22Atlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_22_Anim", SpecIcon22Atlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_22_Anim", SpecIcon22Atlas256_5, false);
                    }
                    if (SpecAnimImg.atlas != null)
                    {
                        SpecAnimImg.spriteName = "01";
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                        {
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                        }
                        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                        }
                        else
                        {
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                        }
                        m_Icon_22_Anim.F_AddAnimAtlas(SpecAnimImg.atlas);
                        m_Icon_22_Anim.F_SetPlayAnimObj(SpecAnimImg);
                        m_Icon_22_Anim.AnimPlaySpeed = 8;
                        m_ShowIcon_22 = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowIcon_22 = false;
                }
                break;
            // Wild multiplier effect, made when V_MutliHighValue is 11.
            case EM_SoltsIconInfo.icon_wild:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 11)
                {
                    if (EffFather)
                        GameObject.Destroy(EffFather.gameObject);
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
                    {
                        EffFather = (GameObject)Instantiate(EffX2);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
                    {
                        EffFather = (GameObject)Instantiate(EffX3);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
                    {
                        EffFather = (GameObject)Instantiate(EffX5);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
                    {
                        EffFather = (GameObject)Instantiate(EffX7);
                        EffFather.transform.parent = transform;
                        EffFather.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                        EffFather.transform.localScale = Vector3.one;
                        EffFather.SetActive(false);
                    }
                }
                // Wild always creates a sprite. Its frames depend, in turn, on V_MultiWild, on the
                // free-spin state, and on WildCircleName.
                CreateAnim();
                // With multi-wild names loaded, the multiplier type picks an entry: MulitWild_1,
                // _2, _3, _5 and _7 read indices 0 to 4, so the last case needs five entries. Only
                // MulitWild_1 passes ifDel false, and any other type leaves the prefab's atlas.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild.Count > 0)
                {
                    switch ((EM_MulitWildType)m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild)
                    {
                        case EM_MulitWildType.MulitWild_1:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0], SpecWildAtlas, false);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0], SpecWildAtlas256, false);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[0], SpecWildAtlas256_5, false);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_2:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[1], SpecWildAtlas256_5, true);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_3:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[2], SpecWildAtlas256_5, true);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_5:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[3], SpecWildAtlas256_5, true);
                            }
                            break;
                        case EM_MulitWildType.MulitWild_7:
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4], SpecWildAtlas, true);
                            }
                            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4], SpecWildAtlas256, true);
                            }
                            else
                            {
                                SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_MultiWild[4], SpecWildAtlas256_5, true);
                            }
                            break;
                    }
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    // Without multi-wild names, the base tier always uses "WildAnim"; only the two
                    // 256 tiers have the free-spin variant.
                    SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecWildAtlas, false);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecWildAtlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecWildAtlas256, false);
                    }
                }
                else
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecWildAtlas256_5, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecWildAtlas256_5, false);
                    }
                }
                // The cell-specific name from init overrides the atlas chosen above and is always
                // built on the 256 wild template.
                if (WildCircleName != string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes(WildCircleName, SpecWildAtlas256, false);
                }
                // Frame, scale and binding follow without a null check, as for bonus and scatter.
                SpecAnimImg.spriteName = "01";
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                }
                else
                {
                    SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                }
                m_WildAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                m_WildAnim.F_SetPlayAnimObj(SpecAnimImg);
                m_WildAnim.AnimPlaySpeed = 8;
                m_ShowWild = true;
                // When V_WildAnim is set, each wild cell prepared here raises
                // ShowLineBackGroundEff.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildAnim != string.Empty)
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ShowLineBackGroundEff);
                break;
            // A bonus icon animates like a wild, with "WildAnim2" frames on m_WildAnim, only when
            // V_PositionBonus is "3", "5" or "7".
            case EM_SoltsIconInfo.icon_IconBonus:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "3" || m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "5" || m_ControlMgr.m_DBMgr.m_slotsDB.V_PositionBonus == "7")
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim2", SpecWildAtlas, false);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim2", SpecWildAtlas256, false);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim2", SpecWildAtlas256_5, false);
                    }
                    SpecAnimImg.spriteName = "01";
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                    }
                    else
                    {
                        SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                    }
                    m_WildAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                    m_WildAnim.F_SetPlayAnimObj(SpecAnimImg);
                    m_WildAnim.AnimPlaySpeed = 8;
                    m_ShowWild = true;
                }
                else
                {
                    // Otherwise it clears the general flags and the icon_8 and icon_9 flags, so
                    // F_SetBoxShow shows the plain sprite.
                    m_NeedShowAnim = false;
                    m_ShowBonus = false;
                    m_ShowScatter = false;
                    m_ShowIcon_8 = false;
                    m_ShowIcon_9 = false;
                    m_ShowWild = false;
                    m_ShowLongIcon = false;
                }
                break;
            // Spin-bonus frames come from the resource named in V_SpinBonus. Each tier checks the
            // atlas and sets its own scale, and m_ShowSpinBonus is set only on success.
            case EM_SoltsIconInfo.icon_SpinBonus:
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus != string.Empty)
                {
                    CreateAnim();
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                    {
                        // The base tier passes ifDel true, as all three tiers do here.
                        SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus, SpecSpinBonusAtlas, true);
                        if (SpecAnimImg.atlas != null)
                        {
                            SpecAnimImg.spriteName = "01";
                            SpecAnimImg.transform.localScale = new Vector3(184, 184, 1);
                            m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                            m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
                            m_SpinBonusAnim.AnimPlaySpeed = 8;
                            m_ShowSpinBonus = true;
                        }
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                    {
                        SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus, SpecSpinBonusAtlas256, true);
                        if (SpecAnimImg.atlas != null)
                        {
                            SpecAnimImg.spriteName = "01";
                            SpecAnimImg.transform.localScale = new Vector3(256, 256, 1);
                            m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                            m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
                            m_SpinBonusAnim.AnimPlaySpeed = 8;
                            m_ShowSpinBonus = true;
                        }
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpinBonus, SpecSpinBonusAtlas256_5, true);
                        if (SpecAnimImg.atlas != null)
                        {
                            SpecAnimImg.spriteName = "01";
                            SpecAnimImg.transform.localScale = new Vector3(256, 170, 1);
                            m_SpinBonusAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                            m_SpinBonusAnim.F_SetPlayAnimObj(SpecAnimImg);
                            m_SpinBonusAnim.AnimPlaySpeed = 8;
                            m_ShowSpinBonus = true;
                        }
                    }

                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowSpinBonus = false;
                }
                break;
            // Any other sprite id counts as part of a long symbol when CheckPlayLongIconAnim
            // agrees.
            default:
                if (CheckPlayLongIconAnim())
                {
                    // V_RewardLongIconAnim holds row numbers, so only the first cell of a row to
                    // get here builds the shared strip. Later cells in that row only set
                    // m_ShowLongIcon and show their plain sprite through PlayLongAnim.
                    if (!m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Contains(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(m_IconInSlotIndex)))
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_RewardLongIconAnim.Add(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(m_IconInSlotIndex));
                        // Type 1 selects SpecAnimImgPre2 for the strip sprite, which
                        // SetLongIconAnim then fills and moves.
                        CreateAnim(1);
                        m_ShowLongIcon = true;
                        SetLongIconAnim();
                    }
                    else
                    {
                        m_ShowLongIcon = true;
                    }
                }
                else
                {
                    m_NeedShowAnim = false;
                    m_ShowBonus = false;
                    m_ShowScatter = false;
                    m_ShowIcon_8 = false;
                    m_ShowIcon_9 = false;
                    m_ShowWild = false;
                    m_ShowLongIcon = false;
                }
                break;
        }
    }

    /// <summary>
    /// box动画
    /// </summary>
    private void PlayBoxAnim()
    { 
        // New style: one effect object is made per box and reused on later calls, with only its
        // frames restarted.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
        {
            if (M_BoxAnimSon == null)
            {
                M_BoxAnimSon = (GameObject)Instantiate(BoxEff);
                UIAtlas tempatlas;

                // Layout picks the template and the size: 184x184 on ThreeToThree, 184x138 on
                // FourToFive, and 184x170 on any other layout.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToThree)
                {
                    tempatlas = InitWildAnimRes("boxAnimNew", BoxAtlas, false);
                    M_BoxAnimSon.transform.localScale = new Vector3(184, 184, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
                {
                    tempatlas = InitWildAnimRes("boxAnimNew", BoxAtlas4_5, false);
                    M_BoxAnimSon.transform.localScale = new Vector3(184, 138, 1);
                }
                else
                {
                    tempatlas = InitWildAnimRes("boxAnimNew", BoxAtlas5_5, false);
                    M_BoxAnimSon.transform.localScale = new Vector3(184, 170, 1);
                }

                M_BoxAnimSon.transform.parent = transform;
                // z is fixed at -3 rather than derived from m_IconPreDepth.
                M_BoxAnimSon.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, -3);
                BoxAnimImg = M_BoxAnimSon.GetComponent<UISprite>();
                // If the frames cannot be built, the clone keeps the prefab's own atlas.
                if (tempatlas != null)
                {
                    BoxAnimImg.atlas = tempatlas;
                }
            }
            // Each call rewinds to frame "01" and rebinds the handle before the sprite is enabled
            // again.
            BoxAnimImg.spriteName = "01";
            BoxAnimImg.MakePixelPerfect();
            m_BoxAnim.F_AddAnimAtlas(BoxAnimImg.atlas);
            m_BoxAnim.F_SetPlayAnimObj(BoxAnimImg);
            // Box frames run at speed 9, slightly above the symbol animations' 8.
            m_BoxAnim.AnimPlaySpeed = 9;
            m_PlayBoxAnim = true;
            BoxAnimImg.enabled = true;
            // Starting only when idle keeps a repeat call from restarting a running loop.
            if (!m_BoxAnim.IsPlayingAnim)
                m_BoxAnim.F_StartPlayAnim();
        }
        else {
            // Old style: the previous effect is destroyed, and a fresh prefab, indexed by
            // V_BoxAnimType, is cloned on each call.
            if (M_BoxAnimSon)
            {
                GameObject.Destroy(M_BoxAnimSon.gameObject);
            }
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToThree)
            {
                M_BoxAnimSon = (GameObject)Instantiate(BoxEffList[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
            {
                M_BoxAnimSon = (GameObject)Instantiate(BoxEffList4_5[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
            }
            else
            {
                M_BoxAnimSon = (GameObject)Instantiate(BoxEffList5_5[m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimType]);
            }
            M_BoxAnimSon.transform.parent = transform;
            M_BoxAnimSon.transform.localScale = new Vector3(1, 1, 1);
            // Offset from the cell position by (-175, -51): a cell at (200, 100) puts the effect
            // at (25, 49, -3).
            M_BoxAnimSon.transform.localPosition = new Vector3(-175 + m_IconPos.x, -51 + m_IconPos.y, -3);
        } 
    }

    private void BeforePlay() {
        // Each check skips animation for cells the shared DB reserves for another effect. On any
        // early return CheckNeedAnim does not run and m_PlayAnim stays false. The changed-wild
        // list is ignored in the UnicornMagic mission, which uses the next check instead.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex.Contains(m_IconInSlotIndex) && m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName != "UnicornMagic")
        {
            return;
        } 
        // In UnicornMagic, cells whose index string is in V_UnicornMagicManList are skipped.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "UnicornMagic" && m_ControlMgr.m_DBMgr.m_slotsDB.V_UnicornMagicManList.Count > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_UnicornMagicManList.Contains(m_IconInSlotIndex.ToString()))
        {
            return;
        }
        // Locked wilds, jumping wilds, alight positions and flying big icons are matched by index,
        // with string keys for the last two.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildIndex.Contains(m_IconInSlotIndex))
        {
            return;
        } 
        if (m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.ContainsKey(m_IconInSlotIndex))
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.ContainsKey(m_IconInSlotIndex.ToString()))
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Contains(m_IconInSlotIndex.ToString()))
        {
            return;
        }

        // Expanding rows are matched by row number rather than cell index, so every cell of such a
        // row is skipped.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ExpandingRowListNext.Contains(m_RowNum.ToString()))
        {
            return;
        }

        // imgPath must be numeric here; a non-numeric id throws in int.Parse.
        CheckNeedAnim((EM_SoltsIconInfo)int.Parse(imgPath));
        // Set even when CheckNeedAnim found nothing to play, so Update still ticks the handle for
        // this sprite id.
        m_PlayAnim = true;
        // Shows the multiplier effect that CheckNeedAnim created hidden, if one exists.
        if (EffFather)
            EffFather.SetActive(true);
    }

    private void CreateAnimOnce(string AnimString, UIAtlas AnimAtlas)
    {
    }

    /// <summary>
    /// Replaces the box's single animation sprite with a fresh clone at the cell's position.
    /// </summary>
    private void CreateAnim(int type = 0)
    {
        // Destroying first keeps one animation sprite per box; SpecAnimImg is then pointed at the
        // new clone.
        if (SpecAnimImgObj)
        {
            
            GameObject.Destroy(SpecAnimImgObj.gameObject);
        }
        if (type == 0)
        {
            SpecAnimImgObj = (GameObject)Instantiate(SpecAnimImgPre);
        }
        else {
            SpecAnimImgObj = (GameObject)Instantiate(SpecAnimImgPre2);
        }
        SpecAnimImgObj.transform.parent = transform;
        // With per-icon depths, z = 9 - 0.2 - depth*0.001 + 2, so a depth of 5 gives 10.795 and
        // higher depths get a slightly lower z. Otherwise z is m_IconPreDepth.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
        {
            float depthZ = m_IconPreDepth - 0.2f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex] * 0.001f + 2;
            SpecAnimImgObj.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, depthZ);
        }
        else {
            SpecAnimImgObj.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
        }
        
        // Callers write to SpecAnimImg right after this call, so the prefab needs a UISprite
        // component.
        SpecAnimImg = SpecAnimImgObj.GetComponent<UISprite>();
    }

    /// <summary>
    /// 播放wild动画
    /// </summary>
    private void PlayWildAnim()
    {
        // Starts the wild handle only when idle, and raises StartPlayIconAnim only on an actual
        // start.
        if (m_ShowWild)
        {
            if (!m_WildAnim.IsPlayingAnim)
            {
                m_WildAnim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
    }

    /// <summary>
    /// 播放触发动画
    /// </summary>
    /// <param name="IfCreate"></param>
    private void PlaySpinBonusAnim(bool IfCreate = true)
    {
        if (m_ShowSpinBonus)
        {
            // True runs BeforePlay here for the direct F_PlaySpinBonusAnim path; F_SetBoxShow
            // passes false because it has already run BeforePlay.
            if (IfCreate)
            {
                BeforePlay();
            }
            if (!m_SpinBonusAnim.IsPlayingAnim)
            {
                m_SpinBonusAnim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
    }
    /// <summary>
    /// 播放高级icon动画
    /// </summary>
    private void PlayIconHightAnim()
    {
        // Else-if chain: only the first flag set, in the order 1, 2, 3, 4, 6, 7, 8, 9, 10, 19, 20,
        // 21, 22, starts its handle.
        if (m_ShowIcon_1)
        {
            if (!m_Icon_1_Anim.IsPlayingAnim)
            {
                m_Icon_1_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_2)
        {
            if (!m_Icon_2_Anim.IsPlayingAnim)
            {
                m_Icon_2_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_3)
        {
            if (!m_Icon_3_Anim.IsPlayingAnim)
            {
                m_Icon_3_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_4)
        {
            if (!m_Icon_4_Anim.IsPlayingAnim)
            {
                m_Icon_4_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_6)
        {
            if (!m_Icon_6_Anim.IsPlayingAnim)
            {
                m_Icon_6_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_7)
        {
            if (!m_Icon_7_Anim.IsPlayingAnim)
            {
                m_Icon_7_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_8)
        {
            if (!m_Icon_8_Anim.IsPlayingAnim)
            {
                m_Icon_8_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_9)
        {
            if (!m_Icon_9_Anim.IsPlayingAnim)
            {
                m_Icon_9_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_10)
        {
            if (!m_Icon_10_Anim.IsPlayingAnim)
            {
                m_Icon_10_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_19)
        {
            if (!m_Icon_19_Anim.IsPlayingAnim)
            {
                m_Icon_19_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_20)
        {
            if (!m_Icon_20_Anim.IsPlayingAnim)
            {
                m_Icon_20_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_21)
        {
            if (!m_Icon_21_Anim.IsPlayingAnim)
            {
                m_Icon_21_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_22)
        {
            if (!m_Icon_22_Anim.IsPlayingAnim)
            {
                m_Icon_22_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
    }

    private void PlayIconLineMAnim()
    {
        // Same pattern as the high-icon chain, limited to icon_10 and icon_1 to icon_4, with
        // icon_10 checked first.
        if (m_ShowIcon_10)
        {
            if (!m_Icon_10_Anim.IsPlayingAnim)
            {
                m_Icon_10_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_1)
        {
            if (!m_Icon_1_Anim.IsPlayingAnim)
            {
                m_Icon_1_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_2)
        {
            if (!m_Icon_2_Anim.IsPlayingAnim)
            {
                m_Icon_2_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_3)
        {
            if (!m_Icon_3_Anim.IsPlayingAnim)
            {
                m_Icon_3_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else if (m_ShowIcon_4)
        {
            if (!m_Icon_4_Anim.IsPlayingAnim)
            {
                m_Icon_4_Anim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
    }

    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel,bool ifBox = false)
    {
        // Looks in the cache by resource name first; a hit is returned as it is, whatever
        // modelAtlas or ifDel the caller passes.
        var temp = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);

        if (temp == null)
        {
            // On a miss, the texture is read from the resource pack named after the current
            // mission.
            string vertexName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            //判断下默认图集里面是否存在"resName"
            var resTex2D = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(vertexName, resName);

            if (resTex2D != null)
            {
                // ifDel only chooses the tag handed to the atlas builder: "line" when true, empty
                // when false.
                if (ifDel)
                {
                    temp = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(resTex2D, resName, modelAtlas, "line");
                }
                else
                {
                    temp = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(resTex2D, resName, modelAtlas, string.Empty);
                }
                
            }
        }

        // Returns null when the name is neither cached nor in the pack; callers that assign it
        // straight to SpecAnimImg.atlas then hold a null atlas.
        return temp;
    }

    /// <summary>
    /// 播放特殊图标动画
    /// </summary>
    private void PlaySpecAnim()
    {
        // Runs BeforePlay itself, so F_PlaySpecAnim needs no earlier F_SetBoxShow call.
        BeforePlay();
        if (m_ShowBonus)
        {
            if (!m_BounsAnim.IsPlayingAnim)
            {
                m_BounsAnim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
        else
        {
            // Any non-bonus call takes the scatter path.
            if (!m_ScatterAnim.IsPlayingAnim)
            {
                // In wild free spins the wild handle also starts here, whatever m_ShowWild holds.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_WildFreeSpin)
                {
                    m_WildAnim.F_StartPlayAnim();
                }
                m_ScatterAnim.F_StartPlayAnim();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StartPlayIconAnim, m_IconInSlotIndex.ToString());
            }
        }
    }

    /// <summary>
    /// 播放长条wild动画
    /// </summary>
    private void PlayLongAnim()
    {
        // Each cell covered by the long symbol gets a plain sprite of its own id at
        // m_IconPreDepth, while SetLongIconAnim places the strip itself at z 9.
        if (m_ShowLongIcon)
        {
            if (IconImg)
                GameObject.Destroy(IconImg.gameObject);
            //播放奖励框结束动画
            IconImg = (GameObject)Instantiate(IconImgPre);
            IconImg.transform.parent = transform;
            // Depth handling is the same as in the plain-sprite branch of F_SetBoxShow.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
            {
                IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                IconImg.GetComponent<UISprite>().depth = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[m_IconInSlotIndex];
            }
            else
            {
                IconImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, m_IconPreDepth);
                Debuger.Log("63");
            }
            IconImg.transform.localScale = new Vector3(184, 184, 1);
            IconImg.GetComponent<UISprite>().spriteName = imgPath;
            // Only the cell that built the strip bound frames to its m_LongIconAnim; other cells
            // start their handle as it is.
            if (m_LongIconAnim != null && !m_LongIconAnim.IsPlayingAnim)
                m_LongIconAnim.F_StartPlayAnim();

        }
    }
    #region Out Call
    /// <summary>
    /// Box-effect counterpart of F_PlayAnimEnd. It leaves V_RewardBoxAnim unchanged, so
    /// F_SetOnlyBoxShow stays inert for this index.
    /// </summary>
    public void F_PlayBoxAnimEnd()
    {
        //标志需要播放的格子动画
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BoxAnimTypeNew != string.Empty)
        {
            if (M_BoxAnimSon)
            {
                m_PlayBoxAnim = false;
                BoxAnimImg.enabled = false;
                m_BoxAnim.F_StopPlayAnim();
            }
        }
        else
        {
            if (M_BoxAnimSon)
                GameObject.Destroy(M_BoxAnimSon.gameObject);
        }
    }

    /// <summary>
    /// Stops the wild, bonus, icon_6 to icon_9, scatter, long and spin-bonus handles; icon_1 to
    /// icon_4 and icon_10 are stopped by F_PandaPlayAnimEnd.
    /// </summary>
    public void F_PlayAnimEnd()
    {
        //标志需要播放的格子动画
        m_PlayAnim = false;
        // The sprite is hidden rather than destroyed; the next CreateAnim destroys it.
        if (SpecAnimImg)
            SpecAnimImg.enabled = false;
        if (EffFather)
            EffFather.SetActive(false);
        m_WildAnim.F_StopPlayAnim();
        m_BounsAnim.F_StopPlayAnim();
        m_Icon_6_Anim.F_StopPlayAnim();
        m_Icon_7_Anim.F_StopPlayAnim();
        m_Icon_8_Anim.F_StopPlayAnim();
        m_Icon_9_Anim.F_StopPlayAnim();
        m_ScatterAnim.F_StopPlayAnim();
        m_LongIconAnim.F_StopPlayAnim();
        m_SpinBonusAnim.F_StopPlayAnim();
    }

    /// <summary>
    /// Same teardown as F_PlayAnimEnd, for the handles that the panda trigger and the icon_10 and
    /// icon_1 to icon_4 chains start.
    /// </summary>
    public void F_PandaPlayAnimEnd()
    {
        //标志需要播放的格子动画
        m_PlayAnim = false;
        if (SpecAnimImg)
            SpecAnimImg.enabled = false;
        if (EffFather)
            EffFather.SetActive(false);
        m_Icon_10_Anim.F_StopPlayAnim();
        m_Icon_1_Anim.F_StopPlayAnim();
        m_Icon_2_Anim.F_StopPlayAnim();
        m_Icon_3_Anim.F_StopPlayAnim();
        m_Icon_4_Anim.F_StopPlayAnim();
    }
    #endregion

    private void SetLongIconAnim()
    {
        // Gets the row's big-symbol start column from the DB; -1 means there is no big symbol and
        // nothing is set.
        int bigIconStart = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
        if (bigIconStart > -1)
        {
            string animName = string.Empty;
            // Frames are "BigAnim" when V_LoneIconIcon is set, and otherwise the name held in
            // V_LongIconAniName.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
            {
                animName = "BigAnim";
            }
            else
            {
                animName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconAniName;
            }

            // V_BigAnim selects the 22 template at speed 22; otherwise LongIconAtlas runs at speed
            // 10. Both use ifDel true, and MakePixelPerfect follows the first-frame assignment.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigAnim != string.Empty)
            {
                SpecAnimImg.atlas = InitWildAnimRes(animName, LongIconAtlas22, true);
                SpecAnimImg.spriteName = "01";
                SpecAnimImg.MakePixelPerfect();
                m_LongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                m_LongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
                m_LongIconAnim.AnimPlaySpeed = 22;
            }
            else
            {
                SpecAnimImg.atlas = InitWildAnimRes(animName, LongIconAtlas, true);
                SpecAnimImg.spriteName = "01";
                SpecAnimImg.MakePixelPerfect();
                m_LongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                m_LongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
                m_LongIconAnim.AnimPlaySpeed = 10;
            }

            Vector3 rowFirstPos;
            float posY = 0f;
            // Anchors on the first cell of the row, found through V_AddIconEachRow[m_RowNum].
            rowFirstPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[m_RowNum]);
            // posY = first y + V_RowPexW * (start - 1 + (count % 2 - 1) * 0.5). With first y 300,
            // V_RowPexW 184 and start 2, a 3-icon row gives 300 + 184*1 = 484, and a 4-icon row
            // adds a -0.5 step, giving 300 + 184*0.5 = 392.
            posY = (rowFirstPos.y) + (m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW)*(bigIconStart - 1 + ((m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[m_RowNum] % 2)- 1) * 0.5f);

            // Only y and z change: x keeps the cell position set by CreateAnim, and z is fixed at
            // 9.
            SpecAnimImg.transform.localPosition = new Vector3(SpecAnimImg.transform.localPosition.x, posY, 9);
        }
    }

    /// <summary>
    /// 检测是否需要播放长条图
    /// </summary>
    /// <returns></returns>
    bool CheckPlayLongIconAnim()
    {
        // Only games that include the LongIcon style can have strips; otherwise the result is
        // false.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_IsExitsSlotsType(EM_SlotsGameStyle.LongIcon))
        {
            //首先确认该行是否有大图标
            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconByRow(m_RowNum) != -1)
            { 
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToThree)
                { 
                    // The column is the index modulo the row width, and the cell belongs to the
                    // big symbol when bigStart - width < col <= bigStart. On a 3-wide panel box 7
                    // has col 1, and with bigStart 2 the window -1 < 1 <= 2 holds; bigStart 0
                    // would reject it.
                    int colIndex = m_IconInSlotIndex % 3;
                    int bigStart = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
                    int bigEnd = bigStart - 3;
                    if (bigStart >= colIndex && colIndex > bigEnd)
                    {
                        return true;
                    }
                }
                else
                {
                    // Same window with width 4: box 6 has col 2, and bigStart 3 gives -1 < 2 <= 3.
                    int colIndex = m_IconInSlotIndex % 4;
                    int bigStart = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetExitsBigIconStartByRow(m_RowNum);
                    int bigEnd = bigStart - 4;
                    if (bigStart >= colIndex && colIndex > bigEnd)
                    {
                        return true;
                    }
                }
                
            }
        }
        // False also covers a row with no big symbol and a column outside the window.
        return false;
    }

}
