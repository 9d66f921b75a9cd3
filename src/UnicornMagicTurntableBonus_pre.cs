using UnityEngine;

/// <summary>
/// Wheel result: Parameter "0" to "2" shows a free-spin result and "3" the mini-game; any other
/// value shows none of them.
/// </summary>
public class UnicornMagicTurntableBonus_pre : ViewBase, AlertHandler
{
    public GameObject Wild;
    public GameObject Gril;
    public GameObject Man;
    public GameObject xiaoyouxi;
    public BoxCollider STARTCollider;
    public UILabel[] FreeSpinText;

    public void F_ShowAlert(string Parameter)
    {
        switch (Parameter)
        {
            case "0":
                Wild.SetActive(true);
                break;
            case "1":
                Gril.SetActive(true);
                break;
            case "2":
                Man.SetActive(true);
                break;
            case "3":
                xiaoyouxi.SetActive(true);
                break;
        }
        foreach (var i in FreeSpinText)
        {
            i.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
        }
        // The start button only takes taps after 2 seconds.
        Invoke("SetSTARTCollider", 2f);
    }

    public void SetSTARTCollider()
    {
        STARTCollider.enabled = true;
    }

    public void OnClickClose()
    {
        // The wheel's spin set the counter that holds back CanSpin; the wheel ends here.
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        if (xiaoyouxi.activeSelf)
        {
            // The mini-game screen is requested before this pop-up reports its close; its own close
            // sends CanSpin, so the spin (and auto spin) stays held while it is open.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnicornMagicMiniGame);
        }
        else
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);    
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");    
    }
}
