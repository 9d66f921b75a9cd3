/*
 * Offers a watch-ad option on the level-up screen, shown by Start when the level DB and IsADlvlup
 * allow ads. A click shows CoverAlert, sets the ad type and placement, queues the ad alert to
 * appear after 2 seconds, and closes the parent level-up panel.
 */
using UnityEngine;

public class VideoCoins3_pre : ViewBase
{
    public GameObject SpeedUp;
    public GameObject CoverAlert;
    public GameObject FatherAlert;
	// Use this for initialization
	void Start () {
        safeUseDB();
        if (m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD && m_ControlMgr.m_PhoneHelper.IsADlvlup == "true")
        {
            SpeedUp.SetActive(true);
        }
	}

    public void OnClick()
    {
        if (SpeedUp.activeSelf)
        {
            CoverAlert.SetActive(true);
            m_ControlMgr.m_PhoneHelper.ClickAdType = "3";
            m_ControlMgr.m_PhoneHelper.PlacementId = "levelUp";
            m_ControlMgr.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.MoneyNotEnoughAd, 2f, "1",
                this.gameObject, "EndVideo");
            FatherAlert.GetComponent<PlayerLevelUpNew_pre>().OnClickclose();
        }
    }

    void EndVideo()
    {

    }
}
