/*
 * Declares data holders for jackpot, dragons, play-table, long-icon, wild-change, combined-block
 * and big-icon settings, and handles the server reply to a respin save check. The callback clears
 * win lines and special hits. It then parses the selectable free-spin options and the SMFreeSpin
 * play settings from root/result, shows the new free-spin panel and drops the first saved respin
 * bet. Any exception along the way lands in the catch, which unlocks spinning and sends CanSpin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public partial class SlotsMachineDB : DataBase 
{
    public class JackPotData
    {
        public float JackPotValue;//累加值
        public int JackPotGo;//每次转都要增长的长度
        public int JackPotAll;//总的参数
        public float JackPotBonus;//本次获得的奖励
    }
    public class DragonsData
    { 
        public int DragonsIndex;
        public int DragonsGo;
        public int DragonsAll;
        public float DragonsBet;
    }

    public class PlayTable
    {
        public string Left;
        public string Right;
        public string End;
        public string BG;
        public string BackGround;
    }

    public class LongIcon
    {
        public int id;
        public List<string> show;
        public string active = string.Empty;
        public string freeSpinAct = string.Empty;
        public string icon = string.Empty;
    }

    public class ChangeWild
    {
        public string CollectEffNum;   
        public string FristCollectEffNum;   
        public int id;
        public string active;
        public string shoot;
        public string shootOffset;
        public string Play;
        public int ChangeWildEff = -1;
        public string shootBoom;
        public string shootThree;
        public string WonderlandSpc;
        public int ChangeWildFree = -1;
        public string FreeSpinWild;
    }

    public class CombBlock
    {
        public string Same2x2 = string.Empty;
        public string Same3x3 = string.Empty;
    }
    public class BigIconAdmin
    {
        public string BigIconAdmin3x3 = string.Empty;
    }

	private void CheckRespinSave_CallBack(string xml)
	{
        Debuger.LogError("selfree：" + xml);
		try
		{
			// Results are cleared before the XML is parsed, so a failed reply still leaves no old
			// win lines or special hits behind.
			m_winLine.Clear();
			m_winPoint.Clear();
			m_winNum.Clear();
			m_winLineList.Clear();
			m_winLineBonus.Clear();
			
			m_speLine.Clear();
			m_spePoint.Clear();
			m_spePos.Clear();
			
			m_SlotsResult = EM_RewardStyle.noReward;
			ResetRewardLine();
		
			
			m_xmlDoc.LoadXml(xml);

			XmlNode root = m_xmlDoc.SelectSingleNode("root/result");
			if(  root.Attributes["selfree"] != null )
			{
				m_IsSellectFreeSpin = true;
				// selfree holds comma-separated entries of the form index_bonus_count; for
				// example, "2_500_10" adds index 2, bonus 500 and 10 spins.
				string[] chapterData = root.Attributes["selfree"].Value.Split(',');
				for (int i = 0; i < chapterData.Length; i++)
                {
                    string[] thisData = chapterData[i].Split('_');
                    m_NowMission.m_SellectFreeSpinIndexOne.Add(int.Parse(thisData[0]));
                    m_NowMission.m_SellectFreeSpinBonusOne.Add(long.Parse(thisData[1]));
                    m_NowMission.m_SellectFreeSpinNumOne.Add(int.Parse(thisData[2]));
                }
                // With exactly four entries, a fifth option with index 5 and bonus 0 is appended
                // without a spin count, leaving the spin-count list one shorter.
                if (chapterData.Length == 4)
                {
                    m_NowMission.m_SellectFreeSpinIndexOne.Add(5);
                    m_NowMission.m_SellectFreeSpinBonusOne.Add(0);
                }
			}
			else
			{
                // Without selfree all three lists are emptied. With selfree the lists are only
                // appended to.
                m_IsSellectFreeSpin = false;
                m_NowMission.m_SellectFreeSpinIndexOne.Clear();
                m_NowMission.m_SellectFreeSpinBonusOne.Clear();
                m_NowMission.m_SellectFreeSpinNumOne.Clear();
            }

			if(  root.Attributes["play"] != null )
            {
				MissionDB.MissionInfo mi = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
                // play holds semicolon-separated type:value pairs, and only SMFreeSpin is handled.
                // A value of "12_2,3" sets 12 spins and multipliers 2 and 3, and adds 12 to the
                // spin-count list. An empty value zeroes all three fields.
                string[] sms = root.Attributes["play"].Value.Split(';');
                foreach( string sm in sms )
                {
                    string[] kv = sm.Split(':');
					int type = int.Parse( kv[0] );
					EM_NewPlayType tp = (EM_NewPlayType)type;
					switch (tp) {
					case EM_NewPlayType.SMFreeSpin:
						if( kv[1] != string.Empty )
						{
							string[] words = kv[1].Split('_');
							mi.SmFreeSpinNum = int.Parse(words[0]);
							mi.m_SellectFreeSpinNumOne.Add(mi.SmFreeSpinNum);
							
							string[] words2 = words[1].Split(',');
							mi.SmFreeSpinMultL = int.Parse(words2[0]);
							mi.SmFreeSpinMultR = int.Parse(words2[1]);
						}
						else{
							mi.SmFreeSpinNum = 0;
							mi.SmFreeSpinMultL = 0;
							mi.SmFreeSpinMultR = 0;
						}
						break;
					}
                }
			}
			
			m_ControlMgr.m_DBMgr.m_slotsDB.RespinAndFreeSpinEnd = false;

            // Needs a LinePanel object with SlotsWinLineMgr in the scene. If it is absent, the
            // resulting exception takes the catch path.
            GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>().ShowNewFreeSpin();

			// Each successful reply consumes the first saved respin bet. If the list is empty, the
			// removal throws and the catch path runs.
			m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.SaveRespinBet.RemoveAt(0);
			
		}
		catch
		{
			Debuger.LogError("服务器返回信息出错了");
			m_ControlMgr.m_DBMgr.m_slotsDB.UockSpin = false;
			m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin, null, null);
			
		}
		
	}
}
