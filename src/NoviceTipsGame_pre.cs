using UnityEngine;

/// <summary>
/// The first-play tips of the game scene, shown while SettingDB.V_NoviceTips is 0. GameConsole_pre
/// reports the player's steps to it: the spin tip until the spin is pressed (OnSpin), the raise-bet
/// tip once that spin has shown its win (OnSpinOK), then the lower-bet tip (OnAddOK); lowering the
/// bet (OnMinusOK) ends the tips and sets V_NoviceTips to 1. A call out of turn is ignored.
/// </summary>
public class NoviceTipsGame_pre : ViewBase
{
    public GameObject SpinTips;

    public GameObject AddTips;

    public GameObject MinusTips;

    // 0 spin tip, 1 spinning, 2 raise-bet tip, 3 lower-bet tip, 4 done.
    private int m_Step;

    public void F_Init()
    {
        m_Step = 0;
        ShowTips(SpinTips);
    }

    public void OnSpin()
    {
        if (m_Step == 0)
        {
            m_Step = 1;
            ShowTips(null);
        }
    }

    public void OnSpinOK()
    {
        if (m_Step == 1)
        {
            m_Step = 2;
            ShowTips(AddTips);
        }
    }

    public void OnAddOK()
    {
        if (m_Step == 2)
        {
            m_Step = 3;
            ShowTips(MinusTips);
        }
    }

    public void OnMinusOK()
    {
        if (m_Step == 3)
        {
            m_Step = 4;
            ShowTips(null);
            m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
            this.gameObject.SetActive(false);
        }
    }

    // Shows one tip and hides the others; null hides all.
    private void ShowTips(GameObject tipsObj)
    {
        if (SpinTips != null)
        {
            SpinTips.SetActive(tipsObj == SpinTips);
        }
        if (AddTips != null)
        {
            AddTips.SetActive(tipsObj == AddTips);
        }
        if (MinusTips != null)
        {
            MinusTips.SetActive(tipsObj == MinusTips);
        }
    }
}
