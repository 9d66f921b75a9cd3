/*
 * Runs the daily prize wheel popup. On open it fills the slot labels from the level data, sends
 * ChangeSound "0" and starts its own background loop. Spin disables the button and asks the level
 * data for a prize, and the answer arrives as a DailyTurntable event. That event picks the prize
 * slot, fits an arctangent easing curve to the total angle and lets Update turn the wheel until
 * the configured time runs out. Collect credits the prize times the VIP factor, logs it and closes
 * through the alert manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyTurntable_pre : ViewBase,AlertHandler,EventHandler
{
    public TweenPosition StartObj;
    public TweenPosition EndObj;
    public Transform TurntablePre;
    public BoxCollider SpinBox;
    /// <summary>
    /// 转盘脚本
    /// </summary>
    public List<UILabel> TurntableList2;
    public UILabel BonusText;
    public UILabel VipBonusText;
    public UILabel AllBonusText;
    /// <summary>
    /// 开始默认停止位置
    /// </summary>
    public float m_dCurveMid = 7.0f;

    /// <summary>
    /// cur线速度表
    /// </summary>
    public float m_dCurveParam = 1.0f;

    /// <summary>
    /// 默认旋转角度
    /// </summary>
    public float m_dRotateAngle = 360.0f * 10;

    /// <summary>
    /// 默认旋转时间
    /// </summary>
    public float m_dwRotateTime = 15.0f;

    /// <summary>
    /// 当前旋转角度
    /// </summary>
    private float m_dCurAngle = 0;

    /// <summary>
    /// 当前旋转时间
    /// </summary>
    private float m_dTime = 0;

    /// <summary>
    /// cur线速度表
    /// </summary>
    private float m_dCurveScale = 1.0f;

    /// <summary>
    /// cur线速度表
    /// </summary>
    private float m_dCurveOffset = 0;

    /// <summary>
    /// 是否开始转动
    /// </summary>
    public bool m_IfStartRotation = false;

    public AudioClip WheelSound;

    private AudioSource m_wheelSound;

    public AudioClip EndWheelSound;

    private AudioSource m_EndWheelSound;

    public AudioClip BGSound;

    private AudioSource m_BGSound;

    //是否开始了转盘
    private bool m_IfStart = true;

    /// <summary>
    /// Cleared once a prize result arrives. After that Escape no longer closes the popup, and it
    /// can only be left through collect.
    /// </summary>
    private bool m_IfCanClose = true;

    /// <summary>
    /// Raw prize from the level data; the shown total and the payout multiply it by the VIP factor.
    /// </summary>
    private long m_BonusTurnTable;

    /// <summary>
    /// Label i shows entry i, so V_DailyTurntable must hold at least as many entries as
    /// TurntableList2, and each must parse as int. This has to run before the result handler clears
    /// that list. ChangeSound "0" here pairs with "1" in OnClickClose.
    /// </summary>
    private void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.DailyTurntable, this);
        for (var i = 0; i < TurntableList2.Count; i++)
        {
            TurntableList2[i].text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable[i]).ToString("n0");
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, "0");
        PlayBGSound();
    }

    #region BGM
    /// <summary>
    /// Plays only when the effect setting is nonzero. A running loop is stopped first, so two loops
    /// never stack; the clip is requested looping.
    /// </summary>
    private void PlayBGSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_BGSound != null)
            {
                if (m_BGSound.isPlaying)
                {
                    m_BGSound.Stop();
                }
            }
            m_BGSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BGSound,true);
        }
    }

    private void StopBGSound()
    {
        if (m_BGSound != null)
        {
            if (m_BGSound.isPlaying)
            {
                m_BGSound.Stop();
            }
        }
    }
    #endregion

    private void Update()
    {
        if (m_IfStartRotation)
        {
            m_dTime += Time.deltaTime;
            if (m_dTime <= m_dwRotateTime)
            {
                // The angle is scale*(atan((t-mid)/param)-offset), which is 0 at t=0 and reaches
                // m_dRotateAngle at t=m_dwRotateTime. Speed peaks at t=m_dCurveMid, and a smaller
                // m_dCurveParam gives a sharper peak. It is negated before being set on z.
                m_dCurAngle = m_dCurveScale * (Mathf.Atan((m_dTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                m_dCurAngle = -m_dCurAngle;
                TurntablePre.localEulerAngles = new Vector3(0, 0, m_dCurAngle);

            }
            else
            {
                
                
                // Past the end time the clock and angle fields reset, but the transform keeps its
                // final angle. The end tween starts and the wheel sound gives way to the end
                // sound.
                m_IfStartRotation = false;
                m_dTime = 0;
                m_dCurAngle = 0;
                EndObj.enabled = true;
                if (m_wheelSound != null)
                {
                    if (m_wheelSound.isPlaying)
                    {
                        m_wheelSound.Stop();
                    }
                }
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_EndWheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(EndWheelSound,false);
                }
                
            }
        }
    }

    private void StartDailyTurnTable()
    {
        
    }

    /// <summary>
    /// Disabling SpinBox prevents a second request. The result comes back later through
    /// HandleEventMsg.
    /// </summary>
    private void OnClickSpin()
    {
        StartObj.enabled = true;
        SpinBox.enabled = false;
        m_ControlMgr.m_DBMgr.m_LvDB.F_GetDailyTruetable();
    }

    public void F_ShowAlert(string Parameter)
    {
        
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void InitFirst()
    { 
        
    }

    public void F_ClosedAlert()
    {
        
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            if (m_IfCanClose)
            {
                OnClickClose();
            }
        }
        else if (EventId == EM_GAMEEVENT.DailyTurntable)
        {
            // "0" re-enables spin, and "1" means the prize amount is ready in
            // V_DailyTurntableBonus.
            if (Parameter1 == "0")
            {
                SpinBox.enabled = true;
            }
            else if (Parameter1 == "1")
            {
                m_IfCanClose = false;
                var BonusInt = 0;
                m_BonusTurnTable = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableBonus;
                if (m_IfStart)
                {
                    // Slots are matched by comparing each stored string with the prize as text. If
                    // none matches, BonusInt stays 0 and the wheel ends on whole turns.
                    for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable.Count; i++)
                    {
                        if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable[i] == m_BonusTurnTable.ToString())
                        {
                            BonusInt = i;
                            break;
                        }
                    }
                    // Each slot index costs 18 degrees from one extra full turn. With the default
                    // 3600 and slot 3: 3600+360-54=3906 degrees.
                    m_dRotateAngle += 360 - BonusInt*18;
                    m_IfStartRotation = true;
                    // The offset makes the curve start at 0. The scale stretches it so it ends
                    // exactly at m_dRotateAngle; with defaults mid 7, param 1 and time 15,
                    // offset≈-1.429 and scale≈angle/2.875.
                    m_dCurveOffset = Mathf.Atan(-m_dCurveMid / m_dCurveParam);
                    m_dCurveScale = m_dRotateAngle / (Mathf.Atan((m_dwRotateTime - m_dCurveMid) / m_dCurveParam) - m_dCurveOffset);
                    BonusText.text = m_BonusTurnTable.ToString("n0");
                    // The VIP factor shows two decimals only when it has a fractional part: 1.5
                    // becomes "1.50" and 2.0 becomes "2".
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip - (int)m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip > 0)
                    {
                        VipBonusText.text = m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip.ToString("n2");
                    }
                    else
                    {
                        VipBonusText.text = ((int) m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip).ToString("n0");
                    }
                    // The factor is truncated to hundredths, then the product is divided by 100 in
                    // integer math. For example, prize 1000 and VIP 1.257 give 1000*125/100=1250.
                    // OnClickCollect repeats this formula.
                    AllBonusText.text = (m_BonusTurnTable * (long)(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip * 100) / 100).ToString("n0");
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                    {
                        m_wheelSound = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(WheelSound,false);
                    }
                }
                // Emptying the list consumes the slot values after matching.
                m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntable.Clear();
            }
        }
    }

    /// <summary>
    /// The amount is announced by event and added to points separately. The log uses the current
    /// mission id, or 0 without one, and reads the point total after the change.
    /// </summary>
    private void OnClickCollect()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin,
            ((m_BonusTurnTable * (long)(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip * 100) / 100)).ToString(),"true");
        m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(m_BonusTurnTable * (long)(m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip * 100) / 100);
        int SID = 0;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission != null)
        {
            SID = m_ControlMgr.m_DBMgr.m_slotsDB.m_NowMission.Id;
        }
        m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog("T0G", "U:" + m_ControlMgr.m_DBMgr.m_LvDB.V_UserId +
                                                             "|M:" + 0 + "|G:" + SID +
                                                             "|E:" + 9 + "|I:" + 0 + "|C:" +
                                                             m_BonusTurnTable *
                                                             (long) (m_ControlMgr.m_DBMgr.m_LvDB.V_DailyTurntableVip*100)/100 + 
																"|A:" +
                 m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint+"|O:"+0);
        OnClickClose();
    }

    /// <summary>
    /// Stops the end sound, sends ChangeSound "1" and stops the background loop. Handlers are
    /// unregistered before Cancel is reported to the alert manager.
    /// </summary>
    private void OnClickClose()
    {
        if (m_EndWheelSound != null)
        {
            if (m_EndWheelSound.isPlaying)
            {
                m_EndWheelSound.Stop();
            }
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound,"1");
        StopBGSound();
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
