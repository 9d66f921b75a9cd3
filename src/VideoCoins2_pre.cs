/*
 * Offers a watch-ad option in the shop. Start shows SpeedUp when the level DB and IsADMall allow
 * ads. A click requests the ad alert with EndVideo as its callback and then closes the parent
 * shop.
 */
using UnityEngine;

public class VideoCoins2_pre : ViewBase
{
    public GameObject SpeedUp;
    public GameObject FatherAlert;
	// Use this for initialization
	void Start () {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADMall == "true")
        {
            SpeedUp.SetActive(true);
        }
	}

    void OnClick()
    {
        if (SpeedUp.activeSelf)
        {
            m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
            m_ControlMgr.m_PhoneHelper.PlacementId = "store";
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1",
                this.gameObject, "EndVideo", true);
            FatherAlert.GetComponent<ShopNew2_pre>().F_ClosedAlert();
        }
    }

    void EndVideo()
    {
        // Hiding SpeedUp makes any later click do nothing.
        SpeedUp.SetActive(false);
    }
}
