using UnityEngine;
using System.Collections;
using System.Xml;

/// <summary>
/// The double game offered after a won spin (the spin reply's wm): the win (V_DoubleGameValue) is
/// staked on the colour of a card the server draws ("doubleGame", color 0 red, 1 black). The card
/// is shown and the win doubled or lost is left in V_DoubleGameValue; the pop-up then closes with
/// OK. Collecting, or a reply without a result, closes with forgo and keeps the win.
/// </summary>
public class DoubleGame_pre : ViewBase, AlertHandler
{
    public UILabel WinLab;

    public UILabel CardLab;

    public GameObject LockButton;

    public float ShowCardTime = 2f;

    private XmlDocument m_xmlDoc = new XmlDocument();

    public void F_ShowAlert(string Parameter)
    {
        safeUseDB();
        WinLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue.ToString("n0");
        LockButton.SetActive(false);
    }

    public void F_ClosedAlert()
    {
        OnClickCollect();
    }

    void OnClickRed()
    {
        Guess(0);
    }

    void OnClickBlack()
    {
        Guess(1);
    }

    private void Guess(int color)
    {
        LockButton.SetActive(true);
        Hashtable table = new Hashtable();
        table.Add("color", color);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("doubleGame", table, Guess_CallBack, false);
    }

    /// <summary>
    /// result@card (0-51; the first 26 red), value (the win now: doubled, or 0).
    /// </summary>
    private void Guess_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode node = m_xmlDoc.SelectSingleNode("root/result");
        if (node == null)
        {
            OnClickCollect();
            return;
        }
        m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue = long.Parse(node.Attributes["value"].Value);
        CardLab.text = node.Attributes["card"].Value;
        WinLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DoubleGameValue.ToString("n0");
        Invoke("OnClickClose", ShowCardTime);
    }

    void OnClickClose()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK, string.Empty, string.Empty);
    }

    void OnClickCollect()
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }
}
