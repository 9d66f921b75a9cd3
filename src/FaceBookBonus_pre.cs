using UnityEngine;

/// <summary>
/// Facebook bonus pop-up (AllAlert/FaceBookBonus), opened when the phone hands over a bonus link's bid:
/// asks SettingDB for the offer (FacebookBonusEvent "0": coins and text, "1": none) and claims it on
/// Collect ("2": paid, "3": refused). Parameter "0" is the lobby, which credits the coins here; "1" is
/// a machine, where SettingDB has already set the balance.
/// </summary>
public class FaceBookBonus_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject WaitAnim;
    public UILabel CoinsLab;
    public UILabel DescLab;
    public BoxCollider CollectBox;

    private string m_Parameter = string.Empty;

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        m_Parameter = Parameter;
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        RegisterEventHandle(EM_GAMEEVENT.FacebookBonusEvent, this);
        WaitAnim.SetActive(true);
        CollectBox.enabled = false;
        m_ControlMgr.m_DBMgr.m_SettingDB.F_StartFacebookBonus();
    }

    public void F_ClosedAlert()
    {
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
        else if (EventId == EM_GAMEEVENT.FacebookBonusEvent)
        {
            if (Parameter1 == "0")
            {
                WaitAnim.SetActive(false);
                CoinsLab.text = long.Parse(m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusCoins).ToString("n0");
                DescLab.text = m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusDesc;
                CollectBox.enabled = true;
            }
            else if (Parameter1 == "2")
            {
                long coins = m_ControlMgr.m_DBMgr.m_SettingDB.V_FacebookBonusAddCoins;
                if (m_Parameter == "0")
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPointOnly(coins);
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, coins.ToString(), "true");
                OnClickClose();
            }
            else if (Parameter1 == "1" || Parameter1 == "3")
            {
                OnClickClose();
            }
        }
    }

    void OnClickCollect()
    {
        CollectBox.enabled = false;
        WaitAnim.SetActive(true);
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetFacebookBonus();
    }

    void OnClickClose()
    {
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
