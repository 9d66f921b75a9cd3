/*
 * Plays the animation for gaining a prop. Start maps V_AddPropType 1001 to Wild (1) and 1002 to
 * Double (2), reads whether the prop tutorial is active, and shows the matching effect. Three
 * seconds later Update shows the "+value" label. AlphaEndWild and AlphaEndDouble store the prop
 * count for 1001 or 1002 from V_AddPropValue and send GetBuyPropResult. They then either close, or
 * show a tutorial text for six seconds and then stop auto spin and close.
 */
using UnityEngine;
using System;

public class AddProp_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject WildEff;
    public GameObject DoubleEff;
    public GameObject WildHand;
    public GameObject DoubleHand;
    public UILabel WildAddLab;
    public UILabel DoubleAddLab;
    public GameObject AddBG;
    public GameObject WildLab;
    public GameObject DoubleLab;
    public GameObject EndLab;
    /// <summary>
    /// 1 for Wild, 2 for Double, and 0 when V_AddPropType is neither, in which case no effect or
    /// label is shown.
    /// </summary>
    private int m_AddPropType;
    private bool m_IfStartNovice;
    /// <summary>
    /// Seconds before the amount label appears, and seconds the tutorial text stays before closing.
    /// </summary>
    private float m_DelayAddTime = 3f;
    private float m_DelayAddTime2 = 6f;
    private bool m_DelayAddNum;
    private float m_DelayAddGo;
    private bool m_DelayAddNum2;
    private float m_DelayAddGo2;
    public AudioClip CloseSound;

    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        // Only dims the alert backdrop to 0.2 alpha.
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.2f);

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropType == 1001)
        {
            m_AddPropType = 1;
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropType == 1002)
        {
            m_AddPropType = 2;
        }

        m_IfStartNovice = m_ControlMgr.m_DBMgr.m_slotsDB.V_IfGuidProp;

        StartAddAnim();
    }

    void StartAddAnim()
    {
        if (m_AddPropType == 1)
        {
            WildEff.SetActive(true);
        }
        else if (m_AddPropType == 2)
        {
            DoubleEff.SetActive(true);
        }
        m_DelayAddNum = true;
    }

    void Update()
    {
        if (m_DelayAddNum)
        {
            m_DelayAddGo += Time.deltaTime;
            // For example, the label appears on the first frame after 3 seconds have passed, and
            // the timer is reset so this runs once.
            if (m_DelayAddGo > m_DelayAddTime)
            {
                m_DelayAddGo = 0;
                m_DelayAddNum = false;
                if (m_AddPropType == 1)
                {
                    WildAddLab.text = "+" +
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue.ToString();
                    WildAddLab.gameObject.SetActive(true);
                }
                else if (m_AddPropType == 2)
                {
                    DoubleAddLab.text = "+" +
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue.ToString();
                    DoubleAddLab.gameObject.SetActive(true);
                }
            }
        }

        if (m_DelayAddNum2)
        {
            m_DelayAddGo2 += Time.deltaTime;
            if (m_DelayAddGo2 > m_DelayAddTime2)
            {
                m_DelayAddGo2 = 0;
                m_DelayAddNum2 = false;
                // At the end of the tutorial, auto spin is stopped before the alert closes.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);
                OnClickClose();
            }
        }
    }

    void AlphaEndWild()
    {
        WildAddLab.gameObject.SetActive(false);
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(1001, m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue);
        // In the tutorial, the tip flag is set to 0 and closing waits for the second timer instead
        // of happening here.
        if (m_IfStartNovice)
        {
            AddBG.SetActive(true);
            WildLab.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsFifthth = 0;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0");
            m_DelayAddNum2 = true;
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0");
            OnClickClose();
        }
    }

    void AlphaEndDouble()
    {
        DoubleAddLab.gameObject.SetActive(false);
        m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(1002, m_ControlMgr.m_DBMgr.m_slotsDB.V_AddPropValue);
        if (m_IfStartNovice)
        {
            AddBG.SetActive(true);
            DoubleLab.SetActive(true);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_IfNoviceTipsSixth = 0;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0");
            m_DelayAddNum2 = true;
        }
        else
        {
            // The Double path closes before sending GetBuyPropResult, while the Wild path sends it
            // first.
            OnClickClose();
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0");
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            // Esc is received but does nothing, so this alert does not close early on Esc.
            case EM_GAMEEVENT.EscCloseAlert:
                {
                }
                break;
        }
    }

    public void F_ShowAlert(string Parameter)
    {
    }

    public void F_ClosedAlert()
    {
    }

    // 控件响应消息
    void OnClickCollect()
    {
    }

    void OnClickClose()
    {
        // The close sound plays only when the effect setting is nonzero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }
        UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
    }
}
