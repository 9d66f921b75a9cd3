/*
 * Payment result popup. F_ShowAlert records failure when given "false", hides the caller's view,
 * and shows either the success panel, filled from ShopDB and VipDB with a sound, or the failure
 * panel. Closing by button or ESC may raise a VIP level-up alert, restores the caller and destroys
 * this object.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ShopPayEnd_pre : ViewBase, EventHandler {

    /// <summary>VIP升级</summary>
    public GameObject VipObj;
    /// <summary>首次购买描述</summary>
    public UILabel FirstBuyStr;
    /// <summary>首次购买数目</summary>
    public UILabel FirstBuyNum;
    /// <summary>购买金币</summary>
    public UILabel BuyCoins;
    /// <summary>总共获得</summary>
    public UILabel TotalNum;
    /// <summary>VIP增加经验</summary>
    public UILabel VipExp;
    /// <summary>领取统计</summary>
    public AudioClip GetCollectAudioClip;
    /// <summary>成功</summary>
    public GameObject SucessObj;
    /// <summary>失败</summary>
    public GameObject FailsObj;

    /// <summary>控制是否成功</summary>
    bool IfFlase = false;
    GameObject father;
    /// <summary>
    /// 显示支付结果
    /// </summary>
    void F_ShowAlertLate()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        //显示
        if (IfFlase)
            FailsObj.SetActive(true);
        else
        {
            // Success needs both a parameter other than "false" and V_GetGold above zero; zero
            // gold shows the failure panel even when success was reported.
            if (m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0)
            {
                SucessObj.SetActive(true);
                showInfo();
            }
            else
                FailsObj.SetActive(true);
        }
        // VipObj is shown for either outcome whenever F_CtrlsInfo(3) holds.
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(3))
        {
            VipObj.SetActive(true);
        }
    }
    /// <summary>
    /// 重写接受事件
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }
    public void F_ShowAlert(string Parameter, GameObject tmpFather)
    {
        if (Parameter == "false")
            IfFlase = true;
        // The caller's view (none when it has already closed) is hidden here and given back in
        // OnClickClose, which re-enables it and hands control back to it.
        father = tmpFather;
        if (father != null) father.SetActive(false);
        F_ShowAlertLate();
    }
    /// <summary>
    /// 显示信息
    /// </summary>
    void showInfo()
    {
        BuyCoins.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_NorGold.ToString("n0");
        // A first-buy bonus above zero is shown with text 30032; otherwise the slot shows the VIP
        // bonus with text 30034.
        if (m_ControlMgr.m_DBMgr.m_ShopDB.V_FirstBuy > 0)
        {
            FirstBuyStr.text = m_ControlMgr.m_DBMgr.F_GetStrById(30032);
            FirstBuyNum.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_FirstBuy.ToString("n0");
        }
        else
        {
            FirstBuyStr.text = m_ControlMgr.m_DBMgr.F_GetStrById(30034);
            FirstBuyNum.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_VipBonus.ToString("n0");
        }
        TotalNum.text = m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold.ToString("n0");
        // ShopAddExp is a string; int.Parse throws if it is not a whole number.
        int tmpInt = int.Parse(m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.ShopAddExp);
        VipExp.text = tmpInt.ToString("n0");
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(GetCollectAudioClip);
    }
    /// <summary>
    /// 点击按钮关闭
    /// </summary>
    void OnClickClose()
    {
        UnregisterObjEvent(this);
        //成功得到金币，并且显示升级
        if (!IfFlase && m_ControlMgr.m_DBMgr.m_ShopDB.V_GetGold > 0 && m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.isLvUp)
        {
            // Uses the same success test as F_ShowAlertLate, plus isLvUp.
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.VipShowInfo, "1");
        }
        if (father != null)
        {
            father.SetActive(true);
            // For a ShopNew2_pre caller this runs OnClickClose2, which closes the shop with the
            // forgo result.
            father.GetComponent<ViewBase>().OnClickDoSomeThings();
        }
        Destroy(this.gameObject);
    }
    void OnClickContactUs()
    {
        m_ControlMgr.m_PhoneHelper.F_SendEmail();
        Debuger.Log("已进入邮件");
    }



}
