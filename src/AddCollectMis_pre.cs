/*
 * Plays the card-collect effect as an alert. Start sets three sprites to the slots drop name, and
 * OnStartCollect hides the first stage. OnClickCollect swaps the second stage for the third, plays
 * the close sound when effects are on, and starts a timer. Update closes with the forgo result
 * after three seconds; Esc closes at once.
 */
using UnityEngine;
using System;

/// <summary>
/// 获得集卡的特效播放处理
/// </summary>
public class AddCollectMis_pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite MySprite1;
    public UISprite MySprite2;
    public UISprite MySprite3;
    public GameObject First;
    public GameObject Second;
    public GameObject Third;
    public AudioClip CloseSound;
    /// <summary>
    /// Seconds from the collect click until the alert closes itself.
    /// </summary>
    private float m_DelayBonusEndTime = 3f;
    private bool m_EndDeLayBonus;
    private float m_DelayBonusEndGo;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
    }

    public void F_ClosedAlert()
    {
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        switch (EventId)
        {
            case EM_GAMEEVENT.EscCloseAlert:
                {
                    OnClickClose();
                }
                break;
        }
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    void Start()
    {
        MySprite1.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
        MySprite2.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
        MySprite3.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_DropName;
    }

    void Update()
    {
        if (m_EndDeLayBonus)
        {
            m_DelayBonusEndGo += Time.deltaTime;
            // Clearing the flag and the elapsed time on expiry makes the close run only once.
            if (m_DelayBonusEndGo > m_DelayBonusEndTime)
            {
                m_EndDeLayBonus = false;
                m_DelayBonusEndGo = 0;
                OnClickClose();
            }
        }
    }

    void OnClickCollect()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            // The sound plays only when the effect setting is nonzero.
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(CloseSound, false);
        }
        m_EndDeLayBonus = true;
        Second.SetActive(false);
        Third.SetActive(true);
    }

    void OnStartCollect()
    {
        First.SetActive(false);
    }
}
