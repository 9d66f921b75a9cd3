/*
 * Drives a top bar that shows the player's gold, a bag-count badge and a buy button that switches
 * with shop state. Its buttons open alerts and send analytics events. Game events registered in
 * Start arrive at HandleEventMsg, which refreshes the badge or calls StartGoldChange.
 * StartGoldChange sets a target, a direction and a speed. Update then moves the shown amount
 * toward the target each frame and writes the target back to the player data when it arrives.
 */
using UnityEngine;
using System;

public class GoldGiftsFriendBox_pre : ViewBase, EventHandler
{
    public GameObject           ActivityBuyButton;
    public GameObject           NoActivityBuyButton;

    public GameObject           PigObj;
    public UILabel              GoldNum;
    public TweenPosition        GoldChangeObj;

    public ScenceAddCoins_pre   addCoinsAnim;

    public UILabel              BagNumLab;

    public GameObject           BagFlags;

    /// <summary>
    /// True while Update is counting the shown gold toward m_newGoldNum.
    /// </summary>
    private bool                m_StartChange = false;

    private bool                m_NewGoldAddNum = false;    //true为增加数量
    private long                m_GoldNum = 0;              //目前显示金额
    private int                 m_GensNum = 0;              //目前显示钻石数量

    private long                m_newGoldNum = 0;           //要变为的金额
    private long                m_ChangeGoldNum = 0;        //金额变化数量


    private long                m_GoldChangeSpeed = 0;      //金额变化速度(为正时)
    private long                m_ChangeingGold = 0;        //变化中的金额（为控制误差）

    public TweenAlpha           EffPreAlpha;
    public TweenScale           EffPreScale;
    public UILabel              MoveGoldNum;
    public GameObject           Father;

    public UILabel             LabX2;

    /// <summary>
    /// Set by OnlyAddCoinAdmin. The next rising change consumes it to show the floating "+N" effect
    /// once.
    /// </summary>
    private bool m_IsNeedAddCoinAnim = false;

    // Use this for initialization
    void Start()
    {
        //增加监听事件
        RegisterEventHandle(EM_GAMEEVENT.CollectOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectNotOk, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectOk2, this);
        RegisterEventHandle(EM_GAMEEVENT.CollectNotOk2, this);

        RegisterEventHandle(EM_GAMEEVENT.PlayerInfoChange, this);
        RegisterEventHandle(EM_GAMEEVENT.OnlyAddCoinAdmin, this);
        RegisterEventHandle(EM_GAMEEVENT.ActiveOk, this);
        RegisterEventHandle(EM_GAMEEVENT.GetBagOK, this);
        
        // Sets the shown gold and diamond counts from stored data before any event arrives, so
        // later events compare against current values.
        OnChangeEnd();

        OnChangeGensEnd();

        ChangeBagNum();

        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(11) && m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim >= 5)
        {
            
        }


        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(9))
        {
            // Enabled only when control 9 is on; otherwise PigObj keeps its prefab state.
            PigObj.SetActive(true);
        }

        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
        {
            
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.PlayerInfoChange:
                // Starts a count only when the shown gold differs from the stored amount.
                if (m_GoldNum != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint)
                {
                    StartGoldChange();
                }
                if (m_GensNum != m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim)
                {
                    OnChangeGensEnd();
                }
                break;
            case EM_GAMEEVENT.OnlyAddCoinAdmin:
                m_IsNeedAddCoinAnim = true;
                // Parameter2 "true" also plays the coin animation. Any other text skips
                // StartGoldChange but still doubles the speed and leaves the flag set. long.Parse
                // throws if Parameter1 is not an integer.
                if (Parameter2 == "true")
                {
                    StartGoldChange(long.Parse(Parameter1), true);
                }
                else if (Parameter2 == "false")
                {
                    StartGoldChange(long.Parse(Parameter1), false);
                }

                // Doubled after StartGoldChange because that call overwrites the speed. Example:
                // +5000 gives 500 per second, raised to 1000, so the count takes about 5 seconds.
                m_GoldChangeSpeed = m_GoldChangeSpeed * 2;
                break;
            case EM_GAMEEVENT.ActiveOk:
                //金币加成
                float m_AddNum = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetActiveEff(11);
                // -1 means no active bonus, and the label is left unchanged.
                if (m_AddNum != -1)
                {
                    LabX2.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10146), m_AddNum.ToString("n0"));
                }
                break;
            case EM_GAMEEVENT.GetBagOK:
                ChangeBagNum();
                break;

            //发送phasetwo信息
            case EM_GAMEEVENT.CollectOk:
                ChangeBagNum();
                break;
            //发送phasetwo信息失败
            case EM_GAMEEVENT.CollectNotOk:
                ChangeBagNum();
                break;
            //phasetwo里收到信息
            case EM_GAMEEVENT.CollectOk2:
                ChangeBagNum();
                break;
            //phasetwo里收取失败
            case EM_GAMEEVENT.CollectNotOk2:
                ChangeBagNum();
                break;
        }
    }

    void ChangeBagNum()
    {
        int mNum = m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum;
        // Badge and number appear only for a positive count; zero or less hides both.
        if (mNum > 0)
        {
            BagNumLab.enabled = true;

            BagFlags.SetActive(true);
            BagNumLab.text = mNum.ToString();
        }
        else
        {
            BagNumLab.enabled = false;
            BagFlags.SetActive(false);
        }
    }

    void Update()
    {
        // Polled every frame, so the buy button follows shop data without an event.
        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_ShopInfoExtra != 0)
        {
            ActivityBuyButton.SetActive(true);
            NoActivityBuyButton.SetActive(false);
        }
        else
        {
            ActivityBuyButton.SetActive(false);
            NoActivityBuyButton.SetActive(true);
        }

        if (m_StartChange)
        {
            // Step is deltaTime times speed, clamped to at least 1 and truncated to a long.
            // Example: speed 500 at 0.016 s gives 8 per frame. A small change whose speed rounds
            // to 0 still advances 1 per frame.
            double time1 = Time.deltaTime * m_GoldChangeSpeed;
            if (time1 < 1)
            {
                time1 = 1;
            }
        
            m_ChangeingGold += (long)time1;
            m_GoldNum = m_ChangeingGold;

            if (m_NewGoldAddNum)
            {
                // Any overshoot is cut back to the target. The target is stored as the player's
                // gold only when the count finishes.
                if (m_GoldNum >= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(m_newGoldNum);
                }
            }
            else
            {
                if (m_GoldNum <= m_newGoldNum)
                {
                    m_GoldNum = m_newGoldNum;
                    m_StartChange = false;
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(m_newGoldNum);
                }
            }

            ShowGoldChange();
        }
    }

    //显示金币变化
    void ShowGoldChange()
    {
        GoldNum.text = "$" + m_GoldNum.ToString("n0");
    }
    

    //动画播放完毕
    void AlphaEnd()
    {
        Father.SetActive(false);
    }
    

    /// <summary>
    /// 开始数值变化
    /// </summary>
    /// <param name="Bonus">数值变化</param>
    /// <param name="eff">是否需要特效</param>
    void StartGoldChange(long Bonus = 0, bool eff = false)
    {
        // Bonus 0 means "animate to the stored amount". A nonzero Bonus is added on top of the
        // shown value. Example: shown 1000 counting to 3000, bonus 500 → jump to 3000, new target
        // 3500.
        if (Bonus == 0)
        {
            m_newGoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;
            m_ChangeGoldNum = m_newGoldNum - m_GoldNum;
        }
        else
        {
            if (m_StartChange)
            {
                m_GoldNum = m_newGoldNum;
            }
            m_newGoldNum = m_GoldNum + Bonus;
            m_ChangeGoldNum = Bonus;
        }
        // A change of zero leaves all state untouched.
        if (m_ChangeGoldNum != 0)
        {
            if (m_ChangeGoldNum > 0)
            {
                m_NewGoldAddNum = true;
                m_GoldChangeSpeed = ChangeGoldSpeedByValue(m_ChangeGoldNum);
                m_ChangeingGold = m_GoldNum;

                m_StartChange = true;
                if(m_IsNeedAddCoinAnim)
                {
                    m_IsNeedAddCoinAnim = false;

                    if(eff)
                    {
                        addCoinsAnim.F_StartPlay();
                    }
               
                    // Each tween is reset before it is enabled, so the effect replays from its
                    // start even if it ran before.
                    EffPreAlpha.Reset();
                    EffPreAlpha.enabled = true;

                    EffPreScale.Reset();
                    EffPreScale.enabled = true;

                    MoveGoldNum.text = "+" + m_ChangeGoldNum.ToString("n0");
                    Father.SetActive(true);
                }

            }
            else
            {
                // With no count running, a drop is shown at once with no animation.
                m_NewGoldAddNum = false;
                m_GoldChangeSpeed = -1 * ChangeGoldSpeedByValue(m_ChangeGoldNum);
                if (!m_StartChange)
                {
                    m_GoldNum = m_newGoldNum;
                    ShowGoldChange();
                }
                else
                {
                    m_ChangeingGold = m_GoldNum;
                    m_StartChange = true;
                }
            }
        }
    }
    
    /// <summary>
    /// 点击存钱罐
    /// </summary>
    void OnClickPig()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, string.Empty, null);
        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T06", "07");
    }

    /// <summary>
    /// 点击购买按钮
    /// </summary>
    void OnClickBuy()
    {
        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();
        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T06", "00");   
    }

    /// <summary>
    /// 点击购买钻石按钮
    /// </summary>
    void OnClickBuyDiam()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew, "3", null);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_shop", "CLICK", "UI", 1);
    }

    /// <summary>
    /// Hides the badge at once and hands this object plus the name CloseGiftSystem to the alert.
    /// </summary>
    void OnClickGiftsSystem()
    {
        BagNumLab.enabled = false;
        BagFlags.SetActive(false);

        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GiftSystem, string.Empty, this.gameObject, "CloseGiftSystem");
        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T06", "05");
    }

    void CloseGiftSystem()
    {
        // After F_GetUserCollect(0) the badge is redrawn from V_BagNum. The Collect and GetBagOK
        // events also redraw it through ChangeBagNum.
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCollect(0);

        int mNum = m_ControlMgr.m_DBMgr.m_LvDB.V_BagNum;
        if (mNum > 0)
        {
            BagNumLab.enabled = true;

            BagFlags.SetActive(true);
            BagNumLab.text = mNum.ToString();
        }
        else
        {
            BagNumLab.enabled = false;
            BagFlags.SetActive(false);
        }
    }

    /// <summary>
    /// 点击好友
    /// </summary>
    void OnClickFriend()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InviteSystem, string.Empty, null);
        m_ControlMgr.m_PhoneHelper.GetEventTrack("click_facebook", "CLICK", "UI", 1);
    }

    /// <summary>
    /// 点击礼物
    /// </summary>
    void OnClickGift()
    {
        // Does nothing when the player is not logged in with Facebook.
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SendGift,string.Empty, null);
        }
    }

    /// <summary>
    /// 点击任务
    /// </summary>
    void OnClickMission()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.DailyTasks, string.Empty, null);
        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T06", "06");
    }

    /// <summary>
    /// 金币变化动画结束
    /// </summary>
    void OnChangeEnd()
    {
        // Stops any running count. In novice mode with tips at 0, fixed amounts replace the stored
        // gold: 7000 with Facebook login, 2000 without. A new player sees 0.
        m_StartChange = false;

        m_GoldNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint;

        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IFNoviceShow && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
            {
                m_GoldNum = 7000;
                GoldNum.text = "$7000";
            }
            else
            {
                m_GoldNum = 2000;
                GoldNum.text = "$2,000";
            }
        }
        else if (m_ControlMgr.m_DBMgr.m_LvDB.V_isNew)
        {
            m_GoldNum = 0;
            GoldNum.text = "$0";
        }
        else
        {
            GoldNum.text = "$" + m_GoldNum.ToString("n0");
        }

        
    }
    
    /// <summary>
    /// 宝石变化动画结束
    /// </summary>
    void OnChangeGensEnd()
    {
        // Records the diamond count that PlayerInfoChange compares against.
        m_GensNum = m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim;

        if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowDaim < 5)
        {
        }
    }

    
    /// <summary>
    /// A positive change gives a speed of one tenth per second, so the count lasts about 10
    /// seconds. Example: 5000 gives 500. A negative change gives 0.
    /// </summary>
    long ChangeGoldSpeedByValue(long ChangeNum)
    {
        long mSpeed = 0;
        if (ChangeNum < 0)
        {
            //负数的话不要应该有速度的处理
            ChangeNum = -ChangeNum;
        }
        else
        {
            mSpeed = ChangeNum / 10;
        }
        return mSpeed;
    }
}
