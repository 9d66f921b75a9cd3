/*
 * Runs a timed ad-offer button and routes clicks to ad or purchase alerts. Start registers for two
 * game events and reads three timings from interstitialArr. In ad games only, Update cycles
 * SpeedUp through hidden, waiting and counting-down states. HandleEventMsg sets the flag that
 * gates showing SpeedUp and caches the 777 image.
 */
using UnityEngine;

public class VideoCoins_pre : ViewBase,EventHandler {
	public GameObject SpeedUp;
	public GameObject SpeedUpPig;
	public UILabel SpeedUpCloseLabel;
	public GameObject BuyObj;
	
	private float SpeedOpenTimeGo=0;
	private float SpeedOpenTime=0;
	private float SpeedCloseTimeGo=0;
	private float SpeedCloseTime;
	private float SpeedLabelTimeGo=0;
	private float SpeedLabelTime;
	// Use this for initialization
	void Start () {
        safeUseDB();
		RegisterEventHandle(EM_GAMEEVENT.MoneyNotEnoughAd,this);
        RegisterEventHandle(EM_GAMEEVENT.ReceiveVideo777, this);
		if(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr != null)
		{
        // Index 2 is the interval before SpeedUp shows, index 1 the delay before the countdown
        // label appears, and index 0 the countdown length. The open timer starts 10 below the
        // interval, so the first showing comes after 10 seconds; for example, an interval of 60
        // starts the timer at 50. float.Parse throws on non-numeric entries.
        SpeedOpenTimeGo = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr [2]) -10;
		SpeedOpenTime = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr [2]);
        SpeedLabelTime = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr [1]);
		SpeedCloseTime = float.Parse(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr [0]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(m_ControlMgr.m_DBMgr.m_LvDB.interstitialArr != null && SpeedUp != null && SpeedUpCloseLabel != null
		  && m_ControlMgr.m_PhoneHelper.IsADgame == "true") {

            if (SpeedUp.activeSelf == false)
            {

                // The open timer advances only when no free spins are left. Reaching the interval
                // restarts the timer and shows SpeedUp only when HasFirstNoOffersYesAD is set.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0)
                {
                SpeedOpenTimeGo += Time.deltaTime;
                SpeedCloseTimeGo = 0;
                SpeedLabelTimeGo = 0;
                SpeedUpCloseLabel.text=string.Empty;
                if (SpeedOpenTime <= SpeedOpenTimeGo)
                {
                    SpeedOpenTimeGo = 0;
                    if(m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD)
					{
	                    SpeedUp.SetActive(true);
						SpeedUpPig.SetActive(false);
					}
                }
                }

            }
            else
            {
                // An empty label marks the waiting phase; once SpeedLabelTime passes, the label
                // gets the close time and the countdown phase begins.
                if(SpeedUpCloseLabel.text == string.Empty)
                {
                SpeedLabelTimeGo += Time.deltaTime;
                    if (SpeedLabelTime <= SpeedLabelTimeGo)
                    {
                        SpeedLabelTimeGo = 0;
                        SpeedUpCloseLabel.text = SpeedCloseTime.ToString();
					}
                }
                else if(SpeedUpCloseLabel.text != string.Empty)
                {
                SpeedCloseTimeGo += Time.deltaTime;
					// Shows whole seconds left; for example, a close time of 5 with 2.3 elapsed
					// gives 3. At the end SpeedUp hides and SpeedUpPig returns.
					SpeedUpCloseLabel.text = ((int)SpeedCloseTime- (int)SpeedCloseTimeGo).ToString();
                    if (SpeedCloseTime <= SpeedCloseTimeGo)
                    {
                        SpeedCloseTimeGo = 0;
                        SpeedUpCloseLabel.text = string.Empty;
                        SpeedUp.SetActive(false);
                        SpeedUpPig.SetActive(true);
                    }

                }
            }
		}
	}

	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
		if (EventId == EM_GAMEEVENT.MoneyNotEnoughAd) {
			// Parameter "6" sets the flag and "1" clears it; other values leave it unchanged.
			if (Parameter1 == "6") {
				m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD = true;
			}
			else if (Parameter1 == "1") {
				m_ControlMgr.m_DBMgr.m_LvDB.HasFirstNoOffersYesAD = false;
			}
		}
        else if (EventId == EM_GAMEEVENT.ReceiveVideo777)
        {
			if (Parameter1=="0"&&m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_If777)
            {
	
	               string Url = m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_777Img;
					// Downloads the 777 image to a "Quit/" path named by its hash, only when the
					// address is set and no file is cached.
					string m_777BackUrl="Quit/"+m_ControlMgr.m_PhoneHelper.CalculateMD5Hash(Url);
		
					if(Url!=string.Empty && !m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_777BackUrl))
					{
				m_ControlMgr.m_ResHelper.F_DownLoadFile(Url,m_777BackUrl,DownFinsh_CallBack);
			 } 
         }

        }
	}
	
	void DownFinsh_CallBack(string xml)
	{
	}
		
	public void OnClick()
	{
        // Without SpeedUp the alert uses the mail placement, and with SpeedUp active it uses the
        // treasureBox placement. Otherwise the pig-coins alert opens only while BuyObj's collider
        // is enabled.
        if (SpeedUp == null)
         {
        m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
		m_ControlMgr.m_PhoneHelper.PlacementId="mail";
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoneyNotEnoughAd, "1", gameObject, "EndVideo",true);

		}
		else if (SpeedUp.activeSelf == true) {
				   		m_ControlMgr.m_PhoneHelper.ClickAdType = "1";
		m_ControlMgr.m_PhoneHelper.PlacementId="treasureBox";
                m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.MoneyNotEnoughAd, "1", gameObject, "EndVideo",true);

		} else if(BuyObj.GetComponent<BoxCollider>().enabled == true) {
				   		m_ControlMgr.m_AlertMgr.F_ShowAlert (EM_AlertStyle.PigCoins, string.Empty, null,string.Empty,true);
						   		m_ControlMgr.m_PhoneHelper.CallNormetiaAnalysislog ("T06","07");
		}
	}

	void OnClickMore()
	{
		m_ControlMgr.m_PhoneHelper.F_GotoGolgleShop(m_ControlMgr.m_DBMgr.m_LvDB.V_Video777.m_Url777);
	}

	void EndVideo()
	{
        
	}
}
