/*
 * Requests the player's VIP data with a getPlayerRank post and turns the reply into display
 * strings in one shared VIPInfo. In each vip node, vipvalue and nextvip are comma-separated lists:
 * experience first, then Discount, AddExp, RaceReward, WeekReward and MedaSpin values. Most of
 * these are shown as whole percentages. VipInfoOk is sent after parsing, so listeners can read
 * V_VipInfo.
 */
using System;
using System.Xml;

public class VIPDB : DataBase 
{ 
	private VIPInfo m_VipInfo = new VIPInfo(); 
	
	private XmlDocument m_xmlDoc = new XmlDocument();
	
	public class VIPInfo
	{
		public int Lv = -1;
		
		public long NowExp;
		public long NextExp;
		
		public bool isLvUp;
		
		public string Discount = "-";
		public string NextDiscount = "-";
		
		public string AddExp = "-";
		public string NextAddExp = "-";
		
		public string RaceReward = "-";
		public string NextRaceReward = "-";
		
		public string WeekReward = "-";
		public string NextWeekReward = "-";
		
		public string MedaSpin = "-";
		public string NextMedaSpin = "-";
		
		public string ShopAddExp = string.Empty;
	}
	
	public VIPInfo V_VipInfo{get{return m_VipInfo;}}
	

	public override void F_InitData ()
	{
	
	}

	protected override void CheckAllDataReal ()
	{

	}

	public override void F_GetGameDataFromServer ()
	{
	
	}
	
	public override void F_ReSetData ()
	{
		
	}
	
	public void F_GetVipInfo()
	{
		NetManager.RequestCallbackStringTable cb = VipInfo_CallBack;
		m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPlayerRank", null, cb);
	}
	
	/// <summary>
	/// Static, so once a log call succeeds, the vip login event is not logged again by any
	/// instance. If the log call throws, the flag is set back to true so it can be tried again.
	/// </summary>
	private static bool vipLogEvent = true;
	
	public void VipInfo_CallBack(string xml)
	{

		m_xmlDoc.LoadXml(xml);

		// SelectNodes("vip") on the document only matches a root element named vip. Either way,
		// the VipInfoOk event below is still sent.
		XmlNodeList players = m_xmlDoc.SelectNodes("vip");
		if( players != null )
		{
			string[] words;
			int tempInt = 0;
			float tempFloat = 0;

			for( int i = 0; i < players.Count; i++ )
			{
				m_VipInfo.Lv = int.Parse(players[i].Attributes["vipid"].Value);

				if(m_VipInfo.Lv >= -1)
				{
					// Only levels above 0 trigger the Facebook app event.
					if(m_VipInfo.Lv > 0 && VIPDB.vipLogEvent)
					{
						try
						{
							FB.AppEvents.LogEvent ("vip_player_login_1", null, null);
							VIPDB.vipLogEvent = false;
						}
						catch(Exception)
						{
							VIPDB.vipLogEvent = true;
						}
					}

					words = players[i].Attributes["vipvalue"].Value.Split(',');
					m_VipInfo.NowExp = long.Parse( words[0] );
					// Ratios become whole percentages by truncation; for example, "0.25" gives 25
					// and then "25%". Unparseable text gives "0%".
					if(float.TryParse(words[1] , out tempFloat))
					{
						tempFloat *= 100.0f;
						tempInt = (int)tempFloat;
						m_VipInfo.Discount = tempInt.ToString()+"%";
					}
					else
						m_VipInfo.Discount = "0%";

					if(float.TryParse(words[2] , out tempFloat))
					{
						tempFloat *= 100.0f;
						tempInt = (int)tempFloat;
						m_VipInfo.AddExp = tempInt.ToString()+"%";
					}
					else
						m_VipInfo.AddExp = "0%";

					if(float.TryParse(words[3] , out tempFloat))
					{
						tempFloat *= 100.0f;
						tempInt = (int)tempFloat;
						m_VipInfo.RaceReward = tempInt.ToString()+"%";
					}
					else
						m_VipInfo.RaceReward = "0%";

					// Entries 4 and 5 are optional, and when absent the earlier text stays.
					// WeekReward is not scaled: "1500.7" truncates to 1500 and shows as "1,500".
					if(words.Length > 4)
					{
						if(float.TryParse(words[4] , out tempFloat))
						{
							tempInt = (int)tempFloat;
							m_VipInfo.WeekReward = tempInt.ToString("n0");
						}
						else
							m_VipInfo.WeekReward = "0%";
					}


					if(words.Length > 5)
					{
						if(float.TryParse(words[5] , out tempFloat))
						{
							tempFloat *= 100.0f;
							tempInt = (int)tempFloat;
							m_VipInfo.MedaSpin = tempInt.ToString()+"%";
						}
						else
							m_VipInfo.MedaSpin = "0%";
					}

					// Unlike the current values, next-level fields keep their previous text when
					// an entry fails to parse.
					words = players[i].Attributes["nextvip"].Value.Split(',');
					m_VipInfo.NextExp = long.Parse( words[0] );
					
					if(float.TryParse(words[1] , out tempFloat))
					{
						tempFloat *= 100.0f;
						tempInt = (int)tempFloat;
						m_VipInfo.NextDiscount = tempInt.ToString()+"%";
					}
					
					if(float.TryParse(words[2] , out tempFloat))
					{
						tempFloat *= 100.0f;
						tempInt = (int)tempFloat;
						m_VipInfo.NextAddExp = tempInt.ToString()+"%";
					}
					
					if(float.TryParse(words[3] , out tempFloat))
					{
						tempFloat *= 100.0f;
						tempInt = (int)tempFloat;
						m_VipInfo.NextRaceReward = tempInt.ToString()+"%";
					}
					if(words.Length > 4)
					{
						if(float.TryParse(words[4] , out tempFloat))
						{
							tempInt = (int)tempFloat;
							m_VipInfo.NextWeekReward = tempInt.ToString("n0");
						}
					}

					if(words.Length > 5)
					{
						if(float.TryParse(words[5] , out tempFloat))
						{
							tempFloat *= 100.0f;
							tempInt = (int)tempFloat;
							m_VipInfo.NextMedaSpin = tempInt.ToString()+"%";
						}
					}

					// vipadd is copied as is. isvip sets isLvUp to true only when it equals "1".
					if(players[i].Attributes["vipadd"] != null)
					{
						m_VipInfo.ShopAddExp = players[i].Attributes["vipadd"].Value;
					}

					if(players[i].Attributes["isvip"] != null)
					{
						m_VipInfo.isLvUp = ((players[i].Attributes["isvip"].Value) == "1");
					}
				}
				else
				{
					// Levels below -1 reset both experience values to 0 and every display field to
					// "-".
					m_VipInfo.NowExp = 0;
                    m_VipInfo.NextExp = 0;
                    m_VipInfo.Discount = "-";
                    m_VipInfo.NextDiscount = "-";
                    m_VipInfo.AddExp = "-";
                    m_VipInfo.NextAddExp = "-";
                    m_VipInfo.RaceReward = "-";
                    m_VipInfo.NextRaceReward = "-";
					m_VipInfo.WeekReward = "-";
					m_VipInfo.NextWeekReward = "-";
					m_VipInfo.MedaSpin = "-";
					m_VipInfo.NextMedaSpin = "-";
				}
			}
		}
		m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.VipInfoOk, null, null);
	}
}
