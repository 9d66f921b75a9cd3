/*
 * Parses the server's reply to a spin and spreads it over the slot machine's state.
 * RandResult_CallBack first hands the raw XML to several m_SettingDB handlers. Then, only while
 * m_IfSpinOnce is set, it clears the per-spin lists, loads the XML and reads root/achieves,
 * root/rate and the many attributes of root/result into fields of this partial SlotsMachineDB, of
 * the current mission and of other m_DBMgr databases. A reply without root/result takes a short
 * failure path that refills the reels through stuffSlotsIcon2 and sets m_IsMoneyNotCanSpin. The
 * attribute steps share fields and run in a fixed order that matters: the free count is stored
 * before freerst and the lock attributes test it, the reel icons are stored before the play
 * entries and ic_num scan m_slotsIcon, and a later step that writes the same field wins. Both
 * paths end by storing root/ract, calling StopSpinLate and passing the reply to the preferential,
 * race and video handlers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    /// Entry point for one spin reply string. Nearly every attribute below is read with int.Parse,
    /// long.Parse, float.Parse or a fixed field index, with no try around them. A malformed number
    /// or too few fields therefore throws out of this method part way through, leaving the fields
    /// after that point with their old values.
    /// </summary>
    void RandResult_CallBack(string xml)
    {
        // These four handlers get the raw reply on every call. That includes the bare empty root
        // and the repeated replies that the m_IfSpinOnce gate below turns away, so they must cope
        // with replies this method itself ignores.
        m_ControlMgr.m_DBMgr.m_SettingDB.DailyTasks_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.Interstitials_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinTurntable(xml);
        Debuger.LogError("spin:" + xml);

        // A reply that is exactly "<root></root>" destroys every respin lock object in
        // V_NowMission.RespinLockPosList and then empties the dictionary. The test is a plain
        // string compare, so an empty root written with whitespace or attributes does not match.
        // This runs before the m_IfSpinOnce gate.
        if (xml == "<root></root>")
        { 
            // An exception from reaching the mission, destroying the objects or clearing the list
            // is caught and dropped here, so the rest of the reply handling still runs.
            try
            {
                GameObject respinInst = null;
                // Destroy only marks each GameObject for removal. The dictionary is cleared once
                // after the loop, not inside it, because changing a Dictionary while enumerating
                // it throws.
                foreach (var value in m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList.Values)
                {
                    respinInst = value;
                    UnityEngine.Object.Destroy(respinInst);

                }

                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinLockPosList.Clear();
            }
            catch
            { }
        }

        // Only a reply that arrives while m_IfSpinOnce is true gets parsed. Clearing it here makes
        // any further reply return at this point, after the settings handlers but before any reel
        // or reward state changes.
        if (m_IfSpinOnce == false) { return; }
        m_IfSpinOnce = false;
        // The per-spin win lists are emptied before parsing so they hold only this reply.
        // m_winLine, m_winPoint and m_winNum grow in step, one entry per win line. m_winLineList
        // only takes entries for line id 0, and m_winLineBonus takes one only under the rules at
        // the line parsing below.
        m_winLine.Clear();
        m_winPoint.Clear();
        m_winNum.Clear();
        m_winLineList.Clear();
        m_winLineBonus.Clear();
        m_speLine.Clear();
        m_spePoint.Clear();
        m_spePos.Clear();
        // Emptying the change-wild index and row lists here lets isWildCh, collectWildCh, iconCh
        // and several play entries append to them and keep one sorted list for this reply.
        m_ChangeWildIndex.Clear();
        m_ChangeWildRow.Clear();
        // The reward style starts at noReward. The line, special, newfree and several play steps
        // move it to goldReward, multiGoldReward, SpecialReward or goldAndSpecial. Most of them
        // choose the new style from the one already set, so the order of those steps decides the
        // final value.
        m_SlotsResult = EM_RewardStyle.noReward;
        ResetRewardLine();
        // With XmlResolver set to null, LoadXml does not fetch external entities or DTDs named in
        // the reply. LoadXml throws XmlException on text that is not well-formed.
        m_xmlDoc.XmlResolver = null;
        m_xmlDoc.LoadXml(xml);
        // The type attribute of each achieve element selects one flag: "3" sets m_IfTopFreeSpin,
        // "4" sets m_IfTopFiveOfAKind and "5" sets m_IfTopBigWin. Other types are skipped. This
        // method only sets these flags true and does not reset them. An achieve element without a
        // type attribute throws a NullReferenceException.
        XmlNodeList xmlAchieves = m_xmlDoc.SelectNodes("root/achieves/achieve");
        if (xmlAchieves != null)
        {
            for (int i = 0; i < xmlAchieves.Count; i++)
            {
                if (xmlAchieves[i].Attributes["type"].Value == "3")
                {
                    m_IfTopFreeSpin = true;
                    // m_IfFirstTop is written only while it is still 0, so it keeps the first
                    // marked achievement. With achieves of type 4 and then type 3, both with
                    // isFirst="true", it becomes 4 and the type 3 entry leaves it alone. A missing
                    // isFirst, or any value other than the exact text "true", never sets it.
                    if (xmlAchieves[i].Attributes["isFirst"] != null && xmlAchieves[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
                    {
                        m_IfFirstTop = 3;
                    }
                }
                else if (xmlAchieves[i].Attributes["type"].Value == "4")
                {
                    m_IfTopFiveOfAKind = true;
                    if (xmlAchieves[i].Attributes["isFirst"] != null && xmlAchieves[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
                    {
                        m_IfFirstTop = 4;
                    }
                }
                else if (xmlAchieves[i].Attributes["type"].Value == "5")
                {
                    m_IfTopBigWin = true;
                    if (xmlAchieves[i].Attributes["isFirst"] != null && xmlAchieves[i].Attributes["isFirst"].Value == "true" && m_IfFirstTop == 0)
                    {
                        m_IfFirstTop = 5;
                    }
                }
            }
        }

        // root/rate with a bonus attribute overwrites V_RateCoins. With no rate node or no bonus
        // attribute, the old value stays.
        XmlNode xmlRate = m_xmlDoc.SelectSingleNode("root/rate");
        if (xmlRate != null && xmlRate.Attributes["bonus"] != null)
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_RateCoins = long.Parse(xmlRate.Attributes["bonus"].Value);
        }

        // Everything up to the matching else needs a root/result element. Without one, the reply
        // is handled as a failed spin.
        XmlNode xmlResult = m_xmlDoc.SelectSingleNode("root/result");
        if (xmlResult != null)
        {
            // Tutorial tracking fires once. When V_TestInfo is "0" and V_TestSttep6 is set, one
            // GetEventTrack event is sent, V_TestSttep6 is cleared and V_TestInfo becomes "1", so
            // later replies skip it. Level 1 and levels above 1 differ only in the third argument;
            // a level of 0 or below sends nothing.
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6 = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("5_SpinResult_N", "TutorialStep", "Tutorial", 1);
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo = "1";
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep6 = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("5_SpinResult_N", "TutorialStep", "Tutorial_Old", 1);
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo = "1";
                }
            }
            // frog has the form "position-value". The part before the dash is parsed as the int
            // key and the part after it is kept as the string value, so "7-3" gives
            // JumpWildIconPos {7: "3"}. The map is cleared first, so it holds at most one entry;
            // without the attribute it ends up empty.
            if (xmlResult.Attributes["frog"] != null)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Clear();
                string[] swap = xmlResult.Attributes["frog"].Value.Split('-');
                m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Add(int.Parse(swap[0]), swap[1]);
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.JumpWildIconPos.Clear();
            }

            // chunkIconChange is split on underscores, and the second field is added to
            // BigIconFlyPos only when the first field is "11". So "11_14" stores "14", while
            // "12_14" leaves the list empty after the clear.
            if (xmlResult.Attributes["chunkIconChange"] != null)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
                string[] swap = xmlResult.Attributes["chunkIconChange"].Value.Split('_');
                if (swap[0] == "11")
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Add(swap[1]);
                }
            }
            else
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
            }



            // copyLines has the form "pos_icon_targets". Field 0 goes to FreeSpinCopyPos, field 1
            // to FreeSpinCopyIcon, and field 2 split on commas becomes a new FreeSpinCopyTo list.
            // For example, "3_8_1,2" gives pos "3", icon "8" and targets ["1","2"]. Fewer than
            // three fields throws an index error.
            if (xmlResult.Attributes["copyLines"] != null)
            {
                FreeSpinCopyPos = null;
                FreeSpinCopyIcon = null;
                FreeSpinCopyTo.Clear();
                string[] data = xmlResult.Attributes["copyLines"].Value.Split('_');
                FreeSpinCopyPos = data[0];
                FreeSpinCopyIcon = data[1];
                FreeSpinCopyTo = new List<string>(data[2].Split(','));
            }
            else
            {
                FreeSpinCopyPos = null;
                FreeSpinCopyIcon = null;
                FreeSpinCopyTo.Clear();
            }

            // wildMul70 is a comma list copied element by element into a fresh WildCircle array.
            // V_IsNeedCircleWild tells later code whether that array is set for this spin; without
            // the attribute both are reset.
            if (xmlResult.Attributes["wildMul70"] != null)
            {
                WildCircle = null;
                string[] ss = xmlResult.Attributes["wildMul70"].Value.Split(',');
                WildCircle = new string[ss.Length];
                for (int i = 0; i < ss.Length; i++)
                {
                    WildCircle[i] = ss[i];
                }
                V_IsNeedCircleWild = true;
            }
            else
            {
                WildCircle = null;
                V_IsNeedCircleWild = false;
            }

            // wildMul75 has the form "positions_count". The comma list before the underscore
            // becomes ChWildPos75 and the field after it becomes ChWildNum75, which falls back to
            // 1 when that field is empty. So "4,9_" gives positions ["4","9"] and a count of 1. A
            // value with no underscore at all makes data[1] out of range.
            if (xmlResult.Attributes["wildMul75"] != null)
            {
                ChWildPos75 = null;
                string[] data = xmlResult.Attributes["wildMul75"].Value.Split('_');
                ChWildPos75 = data[0].Split(',');
                if (!string.IsNullOrEmpty(data[1]))
                {
                    ChWildNum75 = int.Parse(data[1]);
                }
                else
                {
                    ChWildNum75 = 1;
                }
            }
            else
            {
                ChWildPos75 = null;
                ChWildNum75 = 1;
            }

            // wildMul81 writes its second field into V_NowMission.WildChangeAnim. Unlike the 75
            // and 67 attributes, it has no default for an empty field. When it is absent, only
            // ChWildPos81 is cleared and WildChangeAnim keeps its value.
            if (xmlResult.Attributes["wildMul81"] != null)
            {
                string[] data = xmlResult.Attributes["wildMul81"].Value.Split('_');
                ChWildPos81 = data[0].Split(',');
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeAnim = data[1];
            }
            else
            {
                ChWildPos81 = null;
            }

            // Same layout and defaults as wildMul75, stored in ChWildPos67 and ChWildNum67.
            if (xmlResult.Attributes["wildMul67"] != null)
            {
                ChWildPos67 = null;
                string[] data = xmlResult.Attributes["wildMul67"].Value.Split('_');
                ChWildPos67 = data[0].Split(',');
                if (!string.IsNullOrEmpty(data[1]))
                {
                    ChWildNum67 = int.Parse(data[1]);
                }
                else
                {
                    ChWildNum67 = 1;
                }
            }
            else
            {
                ChWildPos67 = null;
                ChWildNum67 = 1;
            }

            // collect64 has the form "count_positions". The count is capped at CollectTitle, so
            // with CollectTitle 10 a count of 12 is stored as 10. A non-empty position list is
            // stored and raises m_hasCollectSprite. An empty list, or no attribute, leaves
            // m_collectPosIndexStr and m_hasCollectSprite as they were.
            if (xmlResult.Attributes["collect64"] != null)
            {
                string[] data = xmlResult.Attributes["collect64"].Value.Split('_');
                m_collectNum = int.Parse(data[0]);
                if (m_collectNum >= m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle)
                {
                    m_collectNum = m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle;
                }
                if (!string.IsNullOrEmpty(data[1]))
                {
                    m_collectPosIndexStr = data[1].Split(',');
                    m_hasCollectSprite = true;
                }
            }

            // c63 and c62 share CollectRemaining and CollectRemainingOld, so each else branch
            // clears only when the other attribute is also absent. c63 fills both fields from its
            // field 0 as two separate arrays, so later code can change one while the other keeps
            // the starting values. When both attributes are present, c62 runs second and its
            // values win.
            if (xmlResult.Attributes["c63"] != null)
            {
                string[] data = xmlResult.Attributes["c63"].Value.Split('_');
                CollectRemaining = null;
                CollectRemainingOld = null;
                CollectRemaining = data[0].Split(',');
                CollectRemainingOld = data[0].Split(',');
            }
            else
            {
                if (xmlResult.Attributes["c62"] == null)
                {
                    CollectRemaining = null;
                }
            }
            // c62 has the form "nums_positions_remaining". Field 0 goes to CollectNum, field 2 to
            // both remaining arrays, and a non-empty field 1 to CollectPos while raising
            // HasCollectWild. For example, "2,3_5,9_4,4" gives CollectNum ["2","3"], CollectPos
            // ["5","9"] and remaining ["4","4"]. HasCollectWild is only set true here, never reset
            // on empty positions.
            if (xmlResult.Attributes["c62"] != null)
            {
                string[] data = xmlResult.Attributes["c62"].Value.Split('_');
                CollectNum = null;
                CollectPos = null;
                CollectRemaining = null;
                CollectRemainingOld = null;
                CollectNum = data[0].Split(',');
                CollectRemaining = data[2].Split(',');
                CollectRemainingOld = data[2].Split(',');
                if (data[1] != string.Empty)
                {
                    CollectPos = data[1].Split(',');
                    m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectWild = true;
                }
                else
                {
                    CollectPos = null;
                }
            }
            else
            {
                if (xmlResult.Attributes["c63"] == null)
                {
                    CollectNum = null;
                    CollectPos = null;
                    CollectRemaining = null;
                }
            }
            // collect54 is parsed exactly like collect64 into the same fields. When a reply has
            // both, collect54 runs last and its count and positions win.
            if (xmlResult.Attributes["collect54"] != null)
            {
                string[] data = xmlResult.Attributes["collect54"].Value.Split('_');
                m_collectNum = int.Parse(data[0]);
                if (m_collectNum >= m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle)
                {
                    m_collectNum = m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle;
                }
                if (!string.IsNullOrEmpty(data[1]))
                {
                    m_collectPosIndexStr = data[1].Split(',');
                    m_hasCollectSprite = true;
                }
            }

            // win sets m_lastWin and adds it to AllSpinWin on the phone helper. Without the
            // attribute, m_lastWin keeps its previous value, and the leaderboard test further down
            // still compares that value. The ReSpinNew and ReSpinNew2 play entries can later
            // overwrite m_lastWin with a respin bonus.
            if (xmlResult.Attributes["win"] != null)
            {
                m_lastWin = long.Parse(xmlResult.Attributes["win"].Value);
                m_ControlMgr.m_PhoneHelper.AllSpinWin += m_lastWin;
            }

            // The server's free coins for a player who cannot pay the bet: "gift,number,of a day", shown by SendCoins.
            if (xmlResult.Attributes["sendCoin"] != null)
            {
                // The raw string is stored on the web helper and m_SendCoinWithoutBuy is raised.
                // Neither is reset here when the attribute is absent.
                m_ControlMgr.m_WebHelper.V_SendCoinStr = xmlResult.Attributes["sendCoin"].Value;
                m_SendCoinWithoutBuy = true;
            }

            // props has the form "id:data;id:data". Every listed id is passed to F_SetmPropNum
            // with -1, whatever its value. For id 1001 the data is a comma list of ints added to
            // m_UseWildResult, which also raises m_IfWildProp. For 1002 the data is one int stored
            // in m_UseDoubleCoinResult. So "1001:3,8;1002:2" gives [3,8] and 2, with two
            // F_SetmPropNum calls.
            if (xmlResult.Attributes["props"] != null)
            {
                m_IfWildProp = false;
                m_UseWildResult.Clear();
                m_UseDoubleCoinResult = 0;
                string[] tempvalue = xmlResult.Attributes["props"].Value.Split(';');
                foreach (string prop in tempvalue)
                {
                    string[] valuestemp = prop.Split(':');
                    int tempint = int.Parse(valuestemp[0]);
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetmPropNum(tempint, -1);
                    if (tempint == 1001)
                    {
                        string[] intarr = valuestemp[1].Split(',');
                        for (int i = 0; i < intarr.Length; i++)
                        {
                            m_UseWildResult.Add(int.Parse(intarr[i]));
                        }
                        m_IfWildProp = true;
                    }
                    else if (tempint == 1002)
                    {
                        m_UseDoubleCoinResult = int.Parse(valuestemp[1]);
                    }
                }
            }
            else
            {
                m_IfWildProp = false;
                m_UseWildResult.Clear();
                m_UseDoubleCoinResult = 0;
            }

            // drop_props uses an asterisk, so "2*5" gives m_AddPropType 2 and m_AddPropValue 5.
            // guide is read only when a drop is present, and only the exact value "1" sets
            // m_IfGuidProp.
            if (xmlResult.Attributes["drop_props"] != null)
            {
                m_IfStartAddProp = true;
                m_IfGuidProp = false;
                m_AddPropType = 0;
                m_AddPropValue = 0;
                string[] types = xmlResult.Attributes["drop_props"].Value.Split('*');
                m_AddPropType = int.Parse(types[0]);
                m_AddPropValue = int.Parse(types[1]);
                if (xmlResult.Attributes["guide"] != null)
                {
                    m_IfGuidProp = xmlResult.Attributes["guide"].Value == "1";
                }
            }
            else
            {
                m_IfStartAddProp = false;
                m_IfGuidProp = false;
                m_AddPropType = 0;
                m_AddPropValue = 0;
            }
            // dropBox has the form "name_flag". Field 0 becomes m_DropName, and a flag of exactly
            // "1" sets m_IfCollectMissionBonus. Without the attribute, all three fields reset.
            if (xmlResult.Attributes["dropBox"] != null)
            {
                m_IfDropCollect = true;
                string[] strArr = xmlResult.Attributes["dropBox"].Value.Split('_');
                m_DropName = strArr[0];
                m_IfCollectMissionBonus = strArr[1] == "1";
            }
            else
            {
                m_IfDropCollect = false;
                m_DropName = string.Empty;
                m_IfCollectMissionBonus = false;
            }

            // DailyBar_CallBack runs once for every parsed result. It gets an empty string when
            // there is no task attribute.
            if (xmlResult.Attributes["task"] != null)
            {
                DailyBar_CallBack(xmlResult.Attributes["task"].Value);
            }
            else
            {
                DailyBar_CallBack(string.Empty);
            }

            // Leaderboards are posted only for a win over ten times V_PlayCost. A win of 2500 at a
            // cost of 100 passes because 2500 > 1000, and it posts 2500 as BestWin and m_lastWin /
            // V_PlayCost, here 25, as BestWinRatio.
            if (m_lastWin > m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost * 10f)
            {
                m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestWin, m_lastWin);
                m_ControlMgr.m_GoogleServerHelper.F_SetLeaderBoardsValue(GoogleServerHelper.EM_AchievementsId.BestWinRatio, m_lastWin / m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost);
            }

            // line is read without a null check, so the result must carry it, even when empty.
            // Entries are separated by '|'. An entry with line id 0 has the form
            // "0,point,p1_p2_p3[,bonus]" and its count is the number of positions. Other entries
            // have the form "id,point,count[,bonus]".
            if (!string.IsNullOrEmpty(xmlResult.Attributes["line"].Value))
            {
                string[] lines = xmlResult.Attributes["line"].Value.Split('|');
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] oneLine = lines[i].Split(',');
                    if (int.Parse(oneLine[0]) == 0)
                    {
                        m_winLine.Add(int.Parse(oneLine[0]));
                        m_winPoint.Add(int.Parse(oneLine[1]));
                        string swapstr = oneLine[2].Replace("_", ",");
                        string[] swap = swapstr.Split(',');
                        m_winNum.Add(swap.Length);
                        m_winLineList.Add(swapstr);
                        if (oneLine.Length > 3)
                        {
                            m_winLineBonus.Add(oneLine[3]);
                        }
                        else
                        {
                            m_winLineBonus.Add("0");
                        }
                    }
                    else
                    {
                        m_winLine.Add(int.Parse(oneLine[0]));
                        m_winPoint.Add(int.Parse(oneLine[1]));
                        m_winNum.Add(int.Parse(oneLine[2]));
                        if (oneLine.Length > 3)
                        {
                            m_winLineBonus.Add(oneLine[3]);
                        }
                    }

                    string[] btemp = m_ControlMgr.m_DBMgr.m_RuleConfig.F_GetRuleInfoById(int.Parse(oneLine[0])).Split(',');
                    for (int j = 0; j < btemp.Length; j++)
                    {
                        if (!m_ControlMgr.m_DBMgr.m_slotsDB.AllWinPos.Contains(btemp[j]))
                        {
                            m_ControlMgr.m_DBMgr.m_slotsDB.AllWinPos.Add(btemp[j]);
                        }
                    }
                }

                // One win entry gives goldReward; two or more give multiGoldReward. An empty line
                // attribute skips all of this and leaves noReward.
                if (lines.Length > 1)
                {
                    m_SlotsResult = EM_RewardStyle.multiGoldReward;
                }
                else
                {
                    m_SlotsResult = EM_RewardStyle.goldReward;
                }
            }

            // special is also read without a null check. Its '|' entries each go to
            // SplitSpecWinStr. With two or more entries, only the first two are used, and their
            // order depends on the second comma field of the first entry: 12 keeps the order,
            // anything else swaps it. So "0,13,a|0,12,b" and "0,12,b|0,13,a" both handle the 12
            // entry first.
            if (!string.IsNullOrEmpty(xmlResult.Attributes["special"].Value))
            {
                Debuger.LogWarning("发现特殊中奖，特殊中奖为：" + xmlResult.Attributes["special"].Value);
                string[] specials = xmlResult.Attributes["special"].Value.Split('|');
                if (specials.Length >= 2)
                {
                    string[] id = specials[0].Split(',');
                    if (int.Parse(id[1]) == 12)
                    {
                        SplitSpecWinStr(specials[0]);
                        SplitSpecWinStr(specials[1]);
                    }
                    else
                    {
                        SplitSpecWinStr(specials[1]);
                        SplitSpecWinStr(specials[0]);
                    }
                }
                else if (specials.Length > 0)
                {
                    SplitSpecWinStr(specials[0]);
                }
                else
                {
                    Debuger.LogError("特殊中奖字串为空");
                }


                // A special win turns noReward into SpecialReward and any other style into
                // goldAndSpecial. m_Speconce then records the special win; the SoaringEagle tests
                // below read it.
                if (m_SlotsResult == EM_RewardStyle.noReward)
                {
                    m_SlotsResult = EM_RewardStyle.SpecialReward;
                }
                else
                {
                    m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                }

                m_Speconce = true;

            }
            // Points and experience are taken from the reply only when V_NoviceTips is 1. plg is
            // read without a null check. F_SetPlayerPoint is skipped when the value already equals
            // V_GetNowPoint, so an unchanged total does not trigger a set.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                if (!string.IsNullOrEmpty(xmlResult.Attributes["plg"].Value))
                {
                    long tempgpoint = long.Parse(xmlResult.Attributes["plg"].Value);
                    if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint != tempgpoint)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(tempgpoint);
                    }
                }
                // isLvlUp takes priority. When it is present, F_GetUserCanLevelUp is called and
                // exp is not read. Otherwise exp and cutexp go to F_SetPlayerExp, so cutexp must
                // be present whenever exp is.
                if (xmlResult.Attributes["isLvlUp"] != null)
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_GetUserCanLevelUp();
                }
                else if (xmlResult.Attributes["exp"] != null)
                {
                    long getNowExp = long.Parse(xmlResult.Attributes["exp"].Value);
                    long upNextExp = long.Parse(xmlResult.Attributes["cutexp"].Value);
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
                    {
                        m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerExp(getNowExp, upNextExp);
                    }
                }
            }

            // tempfree holds this reply's free-spin count and stays 0 without a free attribute; it
            // is read again below for m_IsStartFreeSpin. A count above the stored FreeTime raises
            // both new-free flags. With FreeTime 2, free="12" raises them and free="1" leaves them
            // unchanged, though the newfree step below can reset them again.
            int tempfree = 0;
            if (xmlResult.Attributes["free"] != null)
            {
                tempfree = int.Parse(xmlResult.Attributes["free"].Value);
                if (tempfree > m_NowMission.FreeTime)
                {
                    m_IsNewFreeSpin = true;
                    m_IsNewFreeSpin2 = true;
                }
                m_NowMission.FreeTime = tempfree;
            }
            else
            {
                // No free attribute ends free spins. If FreeTime was still non-zero,
                // V_FirstEndFreeSpin is cleared and EndFreeSpin is sent with "1", so the event
                // fires only on the transition. The resets after this if run in either case.
                if (m_NowMission.FreeTime != 0)
                {
                    m_IsNewFreeSpin = false;
                    m_IsNewFreeSpin2 = false;
                    m_NowMission.FreeTime = 0;
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "1");
                }
                m_IsNewFreeSpin = false;
                m_IsNewFreeSpin2 = false;
                m_NowMission.FreeTime = 0;
            }

            // m_IfDoubleGame only reflects whether a wm attribute exists; its value is not read.
            if (xmlResult.Attributes["wm"] != null)
            {
                m_IfDoubleGame = true;
            }
            else
            {
                m_IfDoubleGame = false;
            }

            // poker is a comma list of ints that replaces m_DoubleGameOld. Without the attribute,
            // the old list is kept.
            if (xmlResult.Attributes["poker"] != null)
            {
                m_DoubleGameOld.Clear();
                string[] strArr = xmlResult.Attributes["poker"].Value.Split(',');
                for (int i = 0; i < strArr.Length; i++)
                {
                    m_DoubleGameOld.Add(int.Parse(strArr[i]));
                }
            }

            // m_IsStartFreeSpin is raised whenever this reply has a positive free count. It is not
            // cleared here when the count is 0; the freerst end path below clears it.
            if (tempfree > 0)
            {
                m_IsStartFreeSpin = true;
                m_NowMission.FreeTime = tempfree;
            }

            if (xmlResult.Attributes["newfree"] != null)
            {
                // newfree starts a new free-spin award. m_FreeNewNum and FreeAll take its count,
                // FreeBonusAll restarts at 0, both new-free flags are raised, and the reward style
                // is upgraded the same way as for a special win.
                m_FreeNewNum = int.Parse(xmlResult.Attributes["newfree"].Value);
                m_NowMission.FreeAll = m_FreeNewNum;
                m_NowMission.FreeBonusAll = 0;
                m_IsNewFreeSpin = true;
                m_IsNewFreeSpin2 = true;
                Debuger.LogError("freespin弹窗已经准备好了");
                if (m_SlotsResult == EM_RewardStyle.noReward)
                {
                    m_SlotsResult = EM_RewardStyle.SpecialReward;
                }
                else
                {
                    m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                }

                // On the machine whose V_AlightName is "Phoenix", a newfree award is shown as
                // multiGoldReward. The exception is when V_FreeSpinAll - V_FreeSpinNum equals 1,
                // for example 10 - 9; then the style set just above stays.
                if (((m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix") && ((m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum) != 1)) && (m_SlotsResult != EM_RewardStyle.noReward))
                {
                    m_SlotsResult = EM_RewardStyle.multiGoldReward;
                }
            }
            else if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "SoaringEagle") && m_Speconce)
            {
                // Without newfree, a machine whose V_ALLTopCollectName is "SoaringEagle" still
                // raises the new-free flags when m_Speconce is set. In that case the award count
                // is 0 and FreeBonusAll restarts.
                m_FreeNewNum = 0;
                m_NowMission.FreeAll = m_FreeNewNum;
                m_NowMission.FreeBonusAll = 0;
                m_IsNewFreeSpin = true;
                m_IsNewFreeSpin2 = true;
                Debuger.LogError("freespin弹窗已经准备好了");
                if (m_SlotsResult == EM_RewardStyle.noReward)
                {
                    m_SlotsResult = EM_RewardStyle.SpecialReward;
                }
                else
                {
                    m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                }
            }
            else
            {
                // In every other case the new-free count and flags are cleared. This also undoes
                // flags raised above by a free count larger than FreeTime, so those flags survive
                // only with newfree, the SoaringEagle case, or later steps such as selfree,
                // TurntableScattar and FreeSpinTurn.
                m_FreeNewNum = 0;
                m_IsNewFreeSpin = false;
                m_IsNewFreeSpin2 = false;
            }

            if (xmlResult.Attributes["selfree"] != null)
            {
                // selfree is a comma list of "index_bonus_count" triples, appended to the
                // mission's three m_SellectFreeSpin lists; "1_500_8" adds index 1, bonus 500 and
                // count 8. The lists are appended to when the attribute is present and emptied
                // only when it is absent.
                m_IsSellectFreeSpin = true;
                m_IsNewFreeSpin = true;
                m_IsNewFreeSpin2 = true;

                string[] splitinfo = xmlResult.Attributes["selfree"].Value.Split(',');
                for (int i = 0; i < splitinfo.Length; i++)
                {
                    string[] weizhi = splitinfo[i].Split('_');
                    m_NowMission.m_SellectFreeSpinIndexOne.Add(int.Parse(weizhi[0]));
                    m_NowMission.m_SellectFreeSpinBonusOne.Add(long.Parse(weizhi[1]));
                    m_NowMission.m_SellectFreeSpinNumOne.Add(int.Parse(weizhi[2]));
                }

                // With exactly four triples, an extra index 5 with bonus 0 is appended but no
                // count is added. The count list is then one entry shorter than the other two.
                if (splitinfo.Length == 4)
                {
                    m_NowMission.m_SellectFreeSpinIndexOne.Add(5);
                    m_NowMission.m_SellectFreeSpinBonusOne.Add(0);
                }
            }
            else
            {
                m_IsSellectFreeSpin = false;
                m_NowMission.m_SellectFreeSpinIndexOne.Clear();
                m_NowMission.m_SellectFreeSpinBonusOne.Clear();
                m_NowMission.m_SellectFreeSpinNumOne.Clear();
            }

            // freebet and multiply default to 0 when absent. The FreeBetNew, SpinWin and SpinWin2
            // play entries run later and overwrite m_FreeBet when they carry data.
            if (xmlResult.Attributes["freebet"] != null)
            {
                m_FreeBet = int.Parse(xmlResult.Attributes["freebet"].Value);
            }
            else
            {
                m_FreeBet = 0;
            }

            if (xmlResult.Attributes["multiply"] != null)
            {
                m_Multiply = int.Parse(xmlResult.Attributes["multiply"].Value);
            }
            else
            {
                m_Multiply = 0;
            }

            // freerst has the form "total,win". When FreeTime is 0 after the free step above, free
            // spins have just ended: the end flags are raised, m_IsStartFreeSpin is cleared, the
            // totals are stored, and all locked wilds and icons are cleared. With "10,4500",
            // FreeAll becomes 10 and FreeBonusAll becomes 4500.
            if (xmlResult.Attributes["freerst"] != null)
            {
                if (m_NowMission.FreeTime == 0)
                {
                    m_NowMission.FreeTime = 0;
                    m_IsEndFreeSpin = true;
                    m_IsEndFreeSpin2 = true;
                    m_IsStartFreeSpin = false;

                    // On SoaringEagle with m_Speconce set, RespinAndFreeSpinEnd is raised and the
                    // new-free flags set above are kept. Otherwise those flags are cleared.
                    if ((m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "SoaringEagle") && m_Speconce)
                    {
                        RespinAndFreeSpinEnd = true;
                    }
                    else
                    {
                        m_IsNewFreeSpin = false;
                        m_IsNewFreeSpin2 = false;
                    }    
                    string[] indexT = xmlResult.Attributes["freerst"].Value.Split(',');
                    m_FreeEndAllNum = int.Parse(indexT[0]);
                    m_FreeEndWin = long.Parse(indexT[1]);
                    m_NowMission.FreeAll = m_FreeEndAllNum;
                    m_NowMission.FreeBonusAll = m_FreeEndWin;
                    CleanAllLockWild();
                    CleanAllLockIcon();
                }
                else
                {
                    // While free spins continue, FreeAll still takes the total. FreeBonusAll
                    // becomes 0 when m_IsNewFreeSpin2 is set and V_FreeSpinNum is below
                    // V_NewFreeSpin, for example 3 against 10. Otherwise it takes the reported
                    // win.
                    string[] indexT = xmlResult.Attributes["freerst"].Value.Split(',');
                    m_FreeEndAllNum = int.Parse(indexT[0]);
                    m_FreeEndWin = long.Parse(indexT[1]);
                    m_NowMission.FreeAll = m_FreeEndAllNum;
                    int AllFree = V_NewFreeSpin;
                    int OnceFree = V_FreeSpinNum;
                    if (m_IsNewFreeSpin2 && ((OnceFree - AllFree) < 0))
                    {
                        m_NowMission.FreeBonusAll = 0;
                    }
                    else
                    {
                        m_NowMission.FreeBonusAll = m_FreeEndWin;
                    }
                }

                // The freeSpin10 achievement is posted on every reply with freerst. The Amazon
                // helper also gets it when PlatformType is Amazon; the other platform cases do
                // nothing.
                m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.freeSpin10);
                switch (m_ControlMgr.PlatformType)
                {
                    case EM_PlatformType.Amazon:
                        m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.freeSpin10);
                        break;
                    case EM_PlatformType.Android:
                        break;
                    case EM_PlatformType.IOS:
                        break;
                    case EM_PlatformType.Windows:
                        break;
                }
            }

            // m_InFreeSpin is recomputed on each parsed result. It is true when spins remain and
            // no new award flag is set, when m_IsEndFreeSpin is set, or when a new award is
            // flagged and FreeTime is at least m_FreeNewNum. With FreeTime 10, m_FreeNewNum 10 and
            // the flag set, it is true; with FreeTime 0 and neither flag set, it is false.
            m_InFreeSpin = false;
            if ((m_NowMission.FreeTime > 0 && !m_IsNewFreeSpin) || (m_IsEndFreeSpin || (m_IsNewFreeSpin && m_NowMission.FreeTime >= m_FreeNewNum)))
            {
                m_InFreeSpin = true;
            }

            // game stores the mini game id in m_NowMission.MiniGame, raises m_IsStartMiniGame and
            // posts bonusGame10. None of these is reset here when the attribute is absent.
            if (xmlResult.Attributes["game"] != null)
            {
                m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bonusGame10);
                m_IsStartMiniGame = true;
                m_NowMission.MiniGame = int.Parse(xmlResult.Attributes["game"].Value);
                switch (m_ControlMgr.PlatformType)
                {
                    case EM_PlatformType.Amazon:
                        m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.bonusGame10);
                        break;
                    case EM_PlatformType.Android:
                        break;
                    case EM_PlatformType.IOS:
                        break;
                    case EM_PlatformType.Windows:
                        break;
                }
            }

            // This loop sets m_IsMaxNumIconShow from the win lines. Line-0 entries are matched to
            // m_winLineList through a separate index, because that list holds only those entries.
            // For those entries, any position at or above m_AddIconEachRow[m_RowCount - 1] counts;
            // with that value at 15, positions "2,7,16" qualify. Other lines count when their
            // count is 5. The flag is only raised here.
            int scatterLineIndex = 0;
            for (int i = 0; i < m_winNum.Count; i++)
            {
                if (m_winLine[i] == 0)
                {
                    string[] ff = m_winLineList[scatterLineIndex++].Split(',');
                    Debuger.Log("m_AddIconEachRow:" + m_AddIconEachRow[m_RowCount - 1]);
                    for (int j = 0; j < ff.Length; j++)
                    {
                        if (int.Parse(ff[j]) >= m_AddIconEachRow[m_RowCount - 1])
                        {
                            m_IsMaxNumIconShow = true;
                            break;
                        }
                    }
                }
                else if (m_winNum[i] == 5)
                {
                    m_IsMaxNumIconShow = true;
                }
            }

            if (xmlResult.Attributes["isWildCh"] != null)
            {
                m_IsChangeWild = true;
                string[] allPosAndRow = xmlResult.Attributes["isWildCh"].Value.Split('_');
                // isWildCh has the form "indexes_rows" or just "indexes". Rows go to
                // m_ChangeWildRow, and indexes are appended to m_ChangeWildIndex and sorted, so
                // "12,3_2" gives indexes [3,12] and rows [2]. m_IsChangeWild is raised in both
                // cases.
                string[] indexs = allPosAndRow[0].Split(',');
                // These index lists were emptied with the win lists above, so they hold this
                // result's positions only.
                if (allPosAndRow.Length > 1)
                {
                    string[] rows = allPosAndRow[1].Split(',');
                    for (int i = 0; i < rows.Length; i++)
                    {
                        m_ChangeWildRow.Add(Int32.Parse(rows[i]));
                    }
                    for (int i = 0; i < indexs.Length; i++)
                    {
                        m_ChangeWildIndex.Add(Int32.Parse(indexs[i]));
                    }
                    m_ChangeWildIndex.Sort();
                }
                else
                {
                    for (int i = 0; i < indexs.Length; i++)
                    {
                        m_ChangeWildIndex.Add(Int32.Parse(indexs[i]));
                    }
                    m_ChangeWildIndex.Sort();
                }
            }

            if (xmlResult.Attributes["collectWildCh"] != null)
            {
                m_IsChangeWild = true;
                // collectWildCh merges more positions into the same m_ChangeWildIndex. It skips
                // ones already listed and sorts again, so isWildCh and this step share one ordered
                // list without repeats.
                string[] indexs = xmlResult.Attributes["collectWildCh"].Value.Split(',');
                if (indexs.Length >= 1)
                {
                    for (int i = 0; i < indexs.Length; i++)
                    {
                        if (!m_ChangeWildIndex.Contains(Int32.Parse(indexs[i])))
                        {
                            m_ChangeWildIndex.Add(Int32.Parse(indexs[i]));
                        }
                    }
                    m_ChangeWildIndex.Sort();
                }
            }

            if (xmlResult.Attributes["iconCh"] != null)
            {
                // iconCh has the form "indexes_icon". Field 1 always goes to ChIconNum. An empty
                // index part leaves m_IsChangeWild and the list alone, so "_7" only sets ChIconNum
                // to "7". A value with no underscore makes allPos[1] out of range.
                string[] allPos = xmlResult.Attributes["iconCh"].Value.Split('_');
                string[] indexs = allPos[0].Split(',');
                ChIconNum = allPos[1];
                if (allPos[0] != string.Empty)
                {
                    m_IsChangeWild = true;
                    for (int i = 0; i < indexs.Length; i++)
                    {
                        if (!m_ChangeWildIndex.Contains(Int32.Parse(indexs[i])))
                        {
                            m_ChangeWildIndex.Add(Int32.Parse(indexs[i]));
                        }
                    }
                    m_ChangeWildIndex.Sort();
                }
            }
            else
            {
                ChIconNum = null;
            }

            if (xmlResult.Attributes["isSymbol"] != null)
            {
                // isSymbol has the form "type_index". The type number is cast straight to
                // EM_IconBlockType. m_IsPlayCombMovie follows whether the mission's requireMovie
                // list holds CombBlock. Without the attribute, only the block type resets to None;
                // the index and movie flag keep their values.
                string[] indexs = xmlResult.Attributes["isSymbol"].Value.Split('_');
                m_BlockType = (EM_IconBlockType)int.Parse(indexs[0]);
                m_BlockIconIndex = int.Parse(indexs[1]);

                if (m_NowMission.requireMovie.Contains(EM_PlayMovieTrigger.CombBlock))
                {
                    m_IsPlayCombMovie = true;
                }
                else
                {
                    m_IsPlayCombMovie = false;
                }
            }
            else
            {
                m_BlockType = EM_IconBlockType.None;
            }

            if (xmlResult.Attributes["isCombi"] != null)
            {
                // isCombi needs at least six '_' fields: field 0 is the video, fields 1 and 2 are
                // the two sizes, field 3 the index and field 5 the index type; field 4 is not
                // read. "2_4_5_7_0_1" gives BigIcon4x5, index 7 and type 1. First size 3 maps to
                // BigIcon3x3 whenever the second size is 3 or more. Size pairs outside the listed
                // ones leave m_BigIconAdminType unchanged.
                string[] indexs = xmlResult.Attributes["isCombi"].Value.Split('_');
                m_BigIconVideo = int.Parse(indexs[0]);
                if ((int.Parse(indexs[1]) == 3) && (int.Parse(indexs[2]) >= 3))
                {
                    m_BigIconAdminType = EM_BigAdminType.BigIcon3x3;
                }
                else if (int.Parse(indexs[1]) == 4)
                {
                    if (int.Parse(indexs[2]) == 3)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon4x3;
                    }
                    else if (int.Parse(indexs[2]) == 4)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon4x4;
                    }
                    else if (int.Parse(indexs[2]) == 5)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon4x5;
                    }
                }
                else if (int.Parse(indexs[1]) == 5)
                {
                    if (int.Parse(indexs[2]) == 3)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon5x3;
                    }
                    else if (int.Parse(indexs[2]) == 4)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon5x4;
                    }
                    else if (int.Parse(indexs[2]) == 5)
                    {
                        m_BigIconAdminType = EM_BigAdminType.BigIcon5x5;
                    }
                }

                m_BigIconAdminIndex = int.Parse(indexs[3]);
                m_BigIconAdminIndexType = int.Parse(indexs[5]);
            }

            // Locks apply only during free spins: the isLock or iconLock attribute, a freerst
            // attribute and a positive FreeTime are all required. On the reply where free spins
            // end, FreeTime is 0, and the freerst end path clears the locks instead.
            if (xmlResult.Attributes["isLock"] != null && xmlResult.Attributes["freerst"] != null && m_NowMission.FreeTime > 0)
            {
                CheckLockWild(xmlResult.Attributes["isLock"].Value);
            }

            if (xmlResult.Attributes["iconLock"] != null && xmlResult.Attributes["freerst"] != null && m_NowMission.FreeTime > 0)
            {
                CheckLockIcon(xmlResult.Attributes["iconLock"].Value);
            }

            if (xmlResult.Attributes["isExpWild"] != null)
            {
                // isExpWild sets both the current and the starting stand-wild positions. Without
                // it they are kept, and isToCh below may overwrite them.
                V_StandWildPos = xmlResult.Attributes["isExpWild"].Value;
                V_StartStandWildPos = V_StandWildPos;

            }

            if (xmlResult.Attributes["ExpwildMul"] != null)
            {
                // ExpwildMul defaults to a rate of 1 when absent.
                V_StandWildRate = int.Parse(xmlResult.Attributes["ExpwildMul"].Value);
            }
            else
            {
                V_StandWildRate = 1;
            }

            // icons is the comma list of reel icons, written by index into the existing
            // m_slotsIcon, which must already hold at least that many entries. CheckAddIcon runs
            // for each index after the add lists are emptied. The whole m_slotsIcon, including
            // entries past the reply's count, is then copied to WILDAminSlotsIcon before
            // CheckSpecAndShow2. The play entries and ic_num below read m_slotsIcon, so this step
            // has to come first.
            if (xmlResult.Attributes["icons"] != null)
            {
                string[] icoinsings = xmlResult.Attributes["icons"].Value.Split(',');
                m_AddIconDList.Clear();
                m_AddIconOnce.Clear();
                for (int i = 0; i < icoinsings.Length; i++)
                {
                    m_slotsIcon[i] = int.Parse(icoinsings[i]);
                    CheckAddIcon(i);
                }

                WILDAminSlotsIcon.Clear();
                for (int i = 0; i < m_slotsIcon.Count; i++)
                {
                    WILDAminSlotsIcon.Add(m_slotsIcon[i]);
                }
                CheckSpecAndShow2();
            }
            else
            {
                // Without icons, the reels are filled by stuffSlotsIcon2.
                stuffSlotsIcon2();
            }

            if (xmlResult.Attributes["isToCh"] != null)
            {
                // With an empty V_LoneIconIcon, the raw isToCh string goes to V_FreeSpinAniPos.
                // Otherwise the positions are filtered into stand-wild positions below.
                if (V_LoneIconIcon == string.Empty)
                {
                    V_FreeSpinAniPos = xmlResult.Attributes["isToCh"].Value;
                }
                else
                {
                    List<int> dicPoint = new List<int>();
                    List<string> dicRows = new List<string>();
                    string[] ss = xmlResult.Attributes["isToCh"].Value.Split(',');
                    int thisrownum = 0;
                    for (int i = 0; i < ss.Length; i++)
                    {
                        // F_GetRowNum gives the row of each position. Only the first listed
                        // position in each row whose icon value is above 20 is kept, and the kept
                        // positions are then sorted. If positions 8 and 3 share a row and both
                        // icons are above 20, "8,3" keeps only 8.
                        thisrownum = F_GetRowNum(int.Parse(ss[i]));
                        if (!dicRows.Contains(thisrownum.ToString()) && m_slotsIcon[int.Parse(ss[i])] > 20)
                        {
                            dicPoint.Add(int.Parse(ss[i]));
                            dicRows.Add(thisrownum.ToString());
                        }
                    }
                    dicPoint.Sort();
                    string standWildPos = string.Empty;
                    // The kept positions are joined with commas, so [3,8] becomes "3,8". When
                    // nothing is kept, the stand-wild positions stay as isExpWild or an earlier
                    // reply left them.
                    for (int i = 0; i < dicPoint.Count; i++)
                    {
                        standWildPos += dicPoint[i];
                        if (i < dicPoint.Count - 1)
                        {
                            standWildPos += ",";
                        }
                    }
                    if (standWildPos != string.Empty)
                    {
                        V_StandWildPos = standWildPos;
                        V_StartStandWildPos = V_StandWildPos;
                    }
                    Debug.Log(V_StandWildPos);
                }

            }

            if (xmlResult.Attributes["wildMultiply"] != null)
            {
                // wildMultiply defaults to 1 and wildMulIcon to 0 when absent.
                m_MutliWild = int.Parse(xmlResult.Attributes["wildMultiply"].Value);
            }
            else
            {
                m_MutliWild = 1;
            }

            if (xmlResult.Attributes["wildMulIcon"] != null)
            {
                m_MutliHighValue = int.Parse(xmlResult.Attributes["wildMulIcon"].Value);
            }
            else
            {
                m_MutliHighValue = 0;
            }


            if (xmlResult.Attributes["isReveal"] != null)
            {
                // isReveal has the form "positions_icon", so "4,9_6" gives m_RevealList [4,9] and
                // m_RevealIconIndex "6". A GloriousPlay entry in the play data runs later and can
                // replace all three reveal fields.
                string[] ss = xmlResult.Attributes["isReveal"].Value.Split('_');
                m_RevealList.Clear();
                string[] swap = ss[0].Split(',');
                for (int i = 0; i < swap.Length; i++)
                {
                    m_RevealList.Add(int.Parse(swap[i]));
                }
                m_RevealIconIndex = ss[1];
                m_IfReveal = true;
            }
            else
            {
                m_RevealList.Clear();
                m_RevealIconIndex = string.Empty;
                m_IfReveal = false;
            }


            if (xmlResult.Attributes["play"] != null)
            {
                // xmlResult1 names m_slotsDB.V_NowMission. Most cases write through it, while the
                // OneJackPot, OneJackPot2, IndiaAllJackPot and AllJackPotDia cases use
                // m_NowMission.
                MissionDB.MissionInfo xmlResult1 = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
                // play is a ';' list of "type:data" entries. Each type number is cast to
                // EM_NewPlayType; values that match no case do nothing. Most cases treat empty
                // data as off and reset their fields. Entries run in reply order, so a later entry
                // writing the same field wins. An entry without ':' makes pp[1] out of range.
                string[] pp1 = xmlResult.Attributes["play"].Value.Split(';');
                foreach (string p in pp1)
                {
                    string[] pp = p.Split(':');
                    int pptype = int.Parse(pp[0]);
                    EM_NewPlayType tempType = (EM_NewPlayType)pptype;
                    switch (tempType)
                    {
                        case EM_NewPlayType.BigAnim345:
                            if (pp[1] != string.Empty)
                            {
                                // The '_' fields of BigAnim345 are kept as they are. Empty data
                                // nulls the array.
                                xmlResult1.BigAnim345AllDate = pp[1].Split('_');
                            }
                            else
                            {
                                xmlResult1.BigAnim345AllDate = null;
                            }
                            break;
                        case EM_NewPlayType.CuddlyPlay:
                            if (pp[1] != string.Empty)
                            {
                                // In CuddlyPlay, the first '_' group holds three comma values
                                // stored as OnceMinor, OnceMajor and OnceGrand, so
                                // "100,500,2000_x" gives 100, 500 and 2000. Empty data nulls the
                                // array but keeps the three values.
                                xmlResult1.CuddlyPlayAllDate = pp[1].Split('_');
                                xmlResult1.OnceMinor = long.Parse(xmlResult1.CuddlyPlayAllDate[0].Split(',')[0]);
                                xmlResult1.OnceMajor = long.Parse(xmlResult1.CuddlyPlayAllDate[0].Split(',')[1]);
                                xmlResult1.OnceGrand = long.Parse(xmlResult1.CuddlyPlayAllDate[0].Split(',')[2]);
                            }
                            else
                            {
                                xmlResult1.CuddlyPlayAllDate = null;
                            }
                            break;
                        case EM_NewPlayType.AddMultOtherWild:
                            if (pp[1] != string.Empty)
                            {
                                // AddMultOtherWild and AddMultWild both have the form
                                // "positions_mult". Empty data nulls the positions and resets the
                                // mult to "1".
                                string[] swap = pp[1].Split('_');
                                xmlResult1.AddMultWildOtherPos = swap[0].Split(',');
                                xmlResult1.AddMultWildOtherMult = swap[1];
                            }
                            else
                            {
                                xmlResult1.AddMultWildOtherPos = null;
                                xmlResult1.AddMultWildOtherMult = "1";
                            }
                            break;
                        case EM_NewPlayType.AddMultWild:
                            if (pp[1] != string.Empty)
                            {
                                string[] swap = pp[1].Split('_');
                                xmlResult1.AddMultWildPos = swap[0].Split(',');
                                xmlResult1.AddMultWildMult = swap[1];
                            }
                            else
                            {
                                xmlResult1.AddMultWildPos = null;
                                xmlResult1.AddMultWildMult = "1";
                            }
                            break;
                        case EM_NewPlayType.GloriousPlay: //荣耀之战
                            {
                                if (pp[1] != string.Empty)
                                {
                                    #region 获取信息
                                    // GloriousPlay field 0 is a comma list that replaces
                                    // JackPotFourAdd. A non-empty field 1 holds reveal positions,
                                    // with field 2 as the reveal icon, and replaces what isReveal
                                    // set. Empty data resets the collect counts, the mini game,
                                    // JackPotFourAdd and the reveal state.
                                    string[] pstr = pp[1].Split('_');
                                    string[] pstra = pstr[0].Split(',');
                                    xmlResult1.JackPotFourAdd.Clear();
                                    for (int i = 0; i < pstra.Length; i++)
                                    {
                                        xmlResult1.JackPotFourAdd.Add(long.Parse(pstra[i]));
                                    }
                                    if (pstr[1] != string.Empty)
                                    {
                                        string[] aa = pstr[1].Split(',');
                                        string newInfo = pstr[2];
                                        m_RevealList.Clear();
                                        for (int i = 0; i < aa.Length; i++)
                                        {
                                            m_RevealList.Add(int.Parse(aa[i]));
                                        }
                                        m_RevealIconIndex = newInfo;
                                        m_IfReveal = true;
                                    }
                                    else
                                    {
                                        m_RevealList.Clear();
                                        m_RevealIconIndex = string.Empty;
                                        m_IfReveal = false;
                                    }
                                    // Data with exactly ten '_' fields starts the mini game. The
                                    // whole array is stored, StartRewardTopCollectNum becomes 1,
                                    // and StopAutoSpinOutSide halts auto spin.
                                    if (pstr.Length == 10)
                                    {
                                        xmlResult1.GloriousPlayMiniGameAll = pstr;
                                        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 1;
                                        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);
                                    }
                                    #endregion

                                }
                                else
                                {
                                    xmlResult1.GloriousPlayCollectTemp = 0;
                                    xmlResult1.GloriousPlayMiniGameAll = null;
                                    xmlResult1.GloriousPlayCollectNum = 0;
                                    xmlResult1.JackPotFourAdd.Clear();
                                    m_RevealList.Clear();
                                    m_RevealIconIndex = string.Empty;
                                    m_IfReveal = false;
                                }
                            }
                            break;
                        case EM_NewPlayType.CollectThreeChangeWild:
                            if (pp[1] != string.Empty)
                            {
                                // CollectThreeChangeWild has the form "num_positions_locks", so
                                // "2_4,9_1,3" gives num 2, positions ["4","9"] and locks
                                // ["1","3"]. An empty position field becomes null, because
                                // splitting "" yields one empty string.
                                string[] swap = pp[1].Split('_');
                                xmlResult1.CollectThreeWildNum = int.Parse(swap[0]);
                                xmlResult1.CollectThreeWildPos = swap[1].Split(',');
                                if (xmlResult1.CollectThreeWildPos[0] == string.Empty)
                                {
                                    xmlResult1.CollectThreeWildPos = null;
                                }
                                xmlResult1.CollectThreeWildLock = new List<string>(swap[2].Split(','));
                            }
                            else
                            {
                                xmlResult1.CollectThreeWildNum = 0;
                                xmlResult1.CollectThreeWildPos = null;
                                xmlResult1.CollectThreeWildLock.Clear();
                            }
                            break;
                        case EM_NewPlayType.JumpFreespinMult:
                            if (pp[1] != string.Empty)
                            {
                                // Only the first '_' field of JumpFreespinMult is read; empty data
                                // sets the mult to 0.
                                string[] swap = pp[1].Split('_');
                                xmlResult1.JumpFreespinMult = int.Parse(swap[0]);
                            }
                            else
                            {
                                xmlResult1.JumpFreespinMult = 0;
                            }
                            break;
                        case EM_NewPlayType.CollectWildSame:
                            if (pp[1] != string.Empty)
                            {
                                // CollectWildSame has the form "positions_mult". Empty data resets
                                // the mult to 1 but keeps the positions array.
                                string[] swap = pp[1].Split('_');
                                xmlResult1.CollectWildSameMultPos = swap[0].Split(',');
                                xmlResult1.CollectWildSameMult = int.Parse(swap[1]);
                            }
                            else
                            {
                                xmlResult1.CollectWildSameMult = 1;
                            }
                            break;
                        case EM_NewPlayType.OneJackPot2:
                            if (pp[1] != string.Empty)
                            {
                                // OneJackPot2 has the form
                                // "go_all_minor,major,grand[_collect][_type_value]".
                                // jackPotCollectFlag is raised when go changes. Before the three
                                // jackpot values are overwritten, the previous ones are copied
                                // into m_JackPotOld. Empty data changes nothing, since this case
                                // has no else.
                                string[] value = pp[1].Split('_');
                                if (m_NowMission.OneJackPotGo != int.Parse(value[0]))
                                {
                                    m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = true;
                                }

                                m_NowMission.OneJackPotGo = int.Parse(value[0]);

                                m_NowMission.OneJackPotAll = int.Parse(value[1]);

                                m_JackPotOld.Clear();
                                m_JackPotOld.Add(m_NowMission.OnceMinor);
                                m_JackPotOld.Add(m_NowMission.OnceMajor);
                                m_JackPotOld.Add(m_NowMission.OnceGrand);

                                string[] JackPotData = value[2].Split(',');
                                m_NowMission.OnceMinor = long.Parse(JackPotData[0]);
                                m_NowMission.OnceMajor = long.Parse(JackPotData[1]);
                                m_NowMission.OnceGrand = long.Parse(JackPotData[2]);

                                if (value.Length > 3 && value[3] != string.Empty)
                                {
                                    m_IfOneJackPotCollect = true;
                                    m_OneJackPotPos.Clear();
                                    // collect is a comma list of "pos-x" pairs, so "3-2,8-0" gives
                                    // {3:2, 8:0}. The same position twice in one reply throws,
                                    // because Dictionary.Add rejects a duplicate key.
                                    JackPotData = value[3].Split(',');
                                    for (int i = 0; i < JackPotData.Length; i++)
                                    {
                                        string[] t3 = JackPotData[i].Split('-');
                                        // The position map is cleared before filling, so only
                                        // this spin's positions are kept.
                                        m_OneJackPotPos.Add(int.Parse(t3[0]), int.Parse(t3[1]));
                                    }
                                }
                                else
                                {
                                    m_IfOneJackPotCollect = false;
                                    m_OneJackPotPos.Clear();
                                }

                                // A bonus needs both field 4 and field 5. Its type selects which
                                // saved value to replace: type 2 with value 900 sets
                                // m_JackPotOld[1] to 900, so the old list holds the previous minor
                                // and grand values and the won amount. Types outside 1–3 index out
                                // of range.
                                if (value.Length > 4)
                                {
                                    m_IfOneJackPotBonus = true;
                                    m_OneJackPotBonusType = int.Parse(value[4]);
                                    m_OneJackPotBonusValue = long.Parse(value[5]);
                                    m_JackPotOld[m_OneJackPotBonusType - 1] = m_OneJackPotBonusValue;
                                }
                                else
                                {
                                    m_IfOneJackPotBonus = false;
                                    m_OneJackPotBonusType = 0;
                                    m_OneJackPotBonusValue = 0;
                                }
                            }
                            break;
                        case EM_NewPlayType.ReSpinNew2:
                            if (pp[1] != string.Empty)
                            {
                                // ReSpinNew2 has the form "minor,major,grand_now_all_info_bonus".
                                // Field 1 is the current count and field 2 the total, so
                                // "10,50,200_2_3" gives Now 2, All 3 and m_IfNewRespin true. With
                                // fewer than three fields, both counts are 0. RespinNewInfo is
                                // replaced only when a fourth field exists.
                                string[] getPinInfo = pp[1].Split('_');
                                string[] jp2Info = getPinInfo[0].Split(',');
                                xmlResult1.OnceMinor = long.Parse(jp2Info[0]);
                                xmlResult1.OnceMajor = long.Parse(jp2Info[1]);
                                xmlResult1.OnceGrand = long.Parse(jp2Info[2]);
                                if (getPinInfo.Length >= 3)
                                {
                                    xmlResult1.RespinSpinNumAll = int.Parse(getPinInfo[2]);
                                    xmlResult1.RespinSpinNumNow = int.Parse(getPinInfo[1]);
                                }
                                else
                                {
                                    xmlResult1.RespinSpinNumAll = 0;
                                    xmlResult1.RespinSpinNumNow = 0;
                                }

                                if (xmlResult1.RespinSpinNumNow > 0)
                                {
                                    xmlResult1.m_IfNewRespin = true;
                                }
                                else
                                {
                                    xmlResult1.m_IfNewRespin = false;
                                }

                                if (getPinInfo.Length >= 4)
                                {
                                    xmlResult1.RespinNewInfo = getPinInfo[3].Split(',');
                                }
                                // A fifth field stops auto spin and stores the respin bonus. The
                                // bonus also overwrites m_lastWin, replacing the value taken from
                                // the win attribute.
                                if (getPinInfo.Length >= 5)
                                {

                                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);

                                    xmlResult1.RespinBonus = long.Parse(getPinInfo[4]);
                                    xmlResult1.RespinBonusStart = true;
                                    m_lastWin = xmlResult1.RespinBonus;
                                }
                                else
                                {
                                    xmlResult1.RespinBonusStart = false;
                                    xmlResult1.RespinBonus = 0;
                                }
                            }
                            else
                            {
                                xmlResult1.RespinBonusStart = false;
                                xmlResult1.m_IfNewRespin = false;
                                xmlResult1.RespinBonus = 0;
                                xmlResult1.RespinSpinNumAll = 0;
                                xmlResult1.RespinSpinNumNow = 0;
                                xmlResult1.OnceMinor = 0;
                                xmlResult1.OnceMajor = 0;
                                xmlResult1.OnceGrand = 0;
                                xmlResult1.RespinNewInfo = null;
                            }
                            break;
                        case EM_NewPlayType.UnicornMagicTurntable:
                            if (pp[1] != string.Empty)
                            {
                                // UnicornMagicTurntable types "0" to "3" store the parsed type and
                                // set StartRewardTopCollectNum to 1; type "3" also keeps all
                                // fields for the mini game. Any other first field keeps all fields
                                // in UnicornMagicFreeSpin. Empty data sets the type to -1 and
                                // nulls both arrays.
                                string[] pns = pp[1].Split('_');
                                //特殊处理转盘类型
                                switch (pns[0])
                                {
                                    case "0":
                                        xmlResult1.UnicornMagicType = int.Parse(pns[0]);
                                        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 1;
                                        break;
                                    case "1":
                                        xmlResult1.UnicornMagicType = int.Parse(pns[0]);
                                        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 1;
                                        break;
                                    case "2":
                                        xmlResult1.UnicornMagicType = int.Parse(pns[0]);
                                        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 1;
                                        break;
                                    case "3":
                                        xmlResult1.UnicornMagicType = int.Parse(pns[0]);
                                        xmlResult1.UnicornMagicMiniGame = pns;
                                        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 1;
                                        break;
                                    default:
                                        xmlResult1.UnicornMagicFreeSpin = pns;
                                        switch (xmlResult1.UnicornMagicFreeSpin[0])
                                        {
                                            case "f0":
                                                // For the "f0" free-spin form, field 2 is a comma
                                                // list appended to m_ChangeWildIndex and then
                                                // sorted. Unlike collectWildCh, it does not skip
                                                // positions already listed.
                                                List<string> allIntStr = new List<string>(xmlResult1.UnicornMagicFreeSpin[2].Split(','));
                                                for (int i = 0; i < allIntStr.Count; i++)
                                                {
                                                    m_IsChangeWild = true;
                                                    m_ChangeWildIndex.Add(int.Parse(allIntStr[i]));
                                                }
                                                m_ChangeWildIndex.Sort();
                                                break;
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                xmlResult1.UnicornMagicType = -1;
                                xmlResult1.UnicornMagicFreeSpin = null;
                                xmlResult1.UnicornMagicMiniGame = null;
                            }
                            break;
                        case EM_NewPlayType.MinersGoldTNT:
                            if (pp[1] != string.Empty)
                            {
                                // MinersGoldTNT is a '|' list of "x_positions" entries. The
                                // positions after the first '_' of each entry go into
                                // m_ChangeWildIndex, so "a_1,2|b_5" appends 1, 2 and 5 before
                                // sorting. An entry without '_' throws.
                                xmlResult1.MinersTNTPos = pp[1].Split('|');
                                for (int i = 0; i < xmlResult1.MinersTNTPos.Length; i++)
                                {
                                    List<string> allIntStr = new List<string>(xmlResult1.MinersTNTPos[i].Split('_')[1].Split(','));
                                    for (int j = 0; j < allIntStr.Count; j++)
                                    {
                                        m_IsChangeWild = true;
                                        m_ChangeWildIndex.Add(int.Parse(allIntStr[j]));
                                    }
                                }
                                m_ChangeWildIndex.Sort();

                            }
                            else
                            {
                                xmlResult1.MinersTNTPos = null;
                            }
                            break;
                        case EM_NewPlayType.MinersGoldTurntable:
                            if (pp[1] != string.Empty)
                            {
                                // MinersGoldTurntable needs eight '_' fields: jackpots, broken
                                // positions, broken count, total win, turntable values, positions,
                                // mult and count. MinersGoldBrokening is raised here and is not
                                // reset by empty data.
                                string[] pns = pp[1].Split('_');
                                string[] JackPotResult = pns[0].Split(',');

                                xmlResult1.OnceMinor = long.Parse(JackPotResult[0]);
                                xmlResult1.OnceMajor = long.Parse(JackPotResult[1]);
                                xmlResult1.OnceGrand = long.Parse(JackPotResult[2]);

                                xmlResult1.MinersBrokenPos = pns[1].Split(',');
                                m_ControlMgr.m_DBMgr.m_slotsDB.MinersGoldBrokening = true;
                                xmlResult1.MinersBrokenNum = pns[2];
                                xmlResult1.MinersTurntableAllWin = pns[3];
                                xmlResult1.MinersTurntableArr = pns[4].Split(',');
                                // More than one turntable value starts the turntable:
                                // StartRewardTopCollectNum becomes 1 and auto spin is stopped.
                                if (xmlResult1.MinersTurntableArr.Length > 1)
                                {
                                    m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 1;
                                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);
                                }
                                xmlResult1.MinersTurntablePos = new List<string>(pns[5].Split(','));
                                xmlResult1.MinersTurntableMult = pns[6];
                                xmlResult1.MinersTurntableNum = pns[7];
                            }
                            else
                            {
                                xmlResult1.MinersBrokenPos = null;
                                xmlResult1.MinersBrokenNum = "0";
                                xmlResult1.MinersTurntableAllWin = "0";
                                xmlResult1.MinersTurntableArr = null;
                                xmlResult1.MinersTurntablePos.Clear();
                                xmlResult1.MinersTurntableNum = "0";
                                xmlResult1.MinersTurntableMult = "0";
                                xmlResult1.OnceMinor = 0;
                                xmlResult1.OnceMajor = 0;
                                xmlResult1.OnceGrand = 0;
                            }
                            break;
                        case EM_NewPlayType.PoseidonMiniGame:
                            if (pp[1] != string.Empty)
                            {
                                // The PoseidonMiniGame fields are kept as they are, and auto spin
                                // is stopped whenever data is present.
                                xmlResult1.AllPoseidonMiniGame = pp[1].Split('_');
                                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);
                            }
                            else
                            {
                                xmlResult1.AllPoseidonMiniGame = null;
                            }
                            break;
                        case EM_NewPlayType.MedusaMiniGame:
                            if (pp[1] != string.Empty)
                            {
                                // MedusaMiniGame has the form "bonuses_bonus_clicks". Both lists
                                // are comma-split, and auto spin is stopped.
                                string[] pns = pp[1].Split('_');
                                xmlResult1.MedusaGameAllBouns = pns[0].Split(',');
                                xmlResult1.MedusaGameBouns = pns[1];
                                xmlResult1.MedusaGameClick = pns[2].Split(',');

                                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);


                            }
                            else
                            {
                                xmlResult1.MedusaGameAllBouns = null;
                                xmlResult1.MedusaGameBouns = null;
                                xmlResult1.MedusaGameClick = null;
                            }
                            break;
                        case EM_NewPlayType.MedusaRespin:
                            if (pp[1] != string.Empty)
                            {
                                // MedusaRespin has the form "flag_lockpositions_lockicon". Only
                                // the exact flag "true" enables the respin, with RespinSpinNumNow
                                // 1 and auto spin stopped. Any second field requires a third,
                                // parsed as an unsigned icon number.
                                string[] pns = pp[1].Split('_');
                                if (pns[0] == "true")
                                {
                                    xmlResult1.HasMedusaRespin = true;
                                    xmlResult1.RespinSpinNumNow = 1;
                                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);

                                }
                                else
                                {
                                    xmlResult1.RespinSpinNumNow = 0;
                                    xmlResult1.HasMedusaRespin = false;
                                }
                                if (pns.Length > 1)
                                {
                                    xmlResult1.MedusaRespinLockPos = pns[1].Split(',');
                                    xmlResult1.MedusaRespinLockIcon = uint.Parse(pns[2]);
                                }
                                else
                                {
                                    xmlResult1.MedusaRespinLockPos = null;
                                    xmlResult1.MedusaRespinLockIcon = 0;
                                }
                            }
                            else
                            {
                                xmlResult1.HasMedusaRespin = false;
                                xmlResult1.MedusaRespinLockPos = null;
                                xmlResult1.MedusaRespinLockIcon = 0;
                            }
                            break;
                        case EM_NewPlayType.PoseidonTreasure:
                            if (pp[1] != string.Empty)
                            {
                                // In PoseidonTreasure, field 0 holds run-row effects. Field 1
                                // fills ExpandingRowArr and MedusaRespinLockPos as two separate
                                // arrays and raises hasExpanding, which the other branches here do
                                // not reset.
                                string[] pns = pp[1].Split('_');
                                UnityEngine.Debug.LogError("海神玩法调试:" + pns[0]);
                                xmlResult1.runRowEffArr = pns[0].Split(',');
                                if (pns.Length > 1)
                                {
                                    xmlResult1.ExpandingRowArr = pns[1].Split(',');
                                    xmlResult1.MedusaRespinLockPos = pns[1].Split(',');
                                    xmlResult1.hasExpanding = true;
                                }
                                else
                                {
                                    xmlResult1.ExpandingRowArr = null;
                                }
                            }
                            else
                            {
                                xmlResult1.runRowEffArr = null;
                                xmlResult1.ExpandingRowArr = null;
                            }
                            break;
                        case EM_NewPlayType.ChangeMultWildFreePos:
                            if (pp[1] != string.Empty)
                            {
                                m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Clear();
                                // ChangeMultWildFreePos is a '|' list of "positions_key" entries,
                                // keyed by the part after '_'. So "3,8_2|5_4" gives {"2":
                                // ["3","8"], "4": ["5"]}. The same key twice throws on Add.
                                string[] singleinfos = pp[1].Split('|');
                                foreach (string oneinfo in singleinfos)
                                {
                                    string allinfo = oneinfo.Split('_')[1];
                                    string[] allinfoArr = oneinfo.Split('_')[0].Split(',');
                                    m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Add(allinfo, allinfoArr);
                                }
                            }
                            else
                            {

                                m_ControlMgr.m_DBMgr.m_slotsDB.ChangeMultWildFreePosDic.Clear();
                            }
                            break;
                        case EM_NewPlayType.SaveRespinBar:
                            if (pp[1] != string.Empty)
                            {
                                // The comma list of SaveRespinBar replaces SaveRespinBet; empty
                                // data empties it.
                                xmlResult1.SaveRespinBet.Clear();
                                string[] betSets = pp[1].Split(',');
                                foreach (string oneInfo in betSets)
                                {
                                    xmlResult1.SaveRespinBet.Add(oneInfo);
                                }
                            }
                            else
                            {
                                xmlResult1.SaveRespinBet.Clear();
                            }
                            break;
                        case EM_NewPlayType.SMFreeSpin:
                            if (pp[1] != string.Empty)
                            {
                                // SMFreeSpin has the form "count_left,right". The count is stored
                                // and also appended to the mission's m_SellectFreeSpinNumOne, and
                                // the two mults are stored. Empty data zeroes all three but leaves
                                // the list.
                                string[] allTotal = pp[1].Split('_');
                                xmlResult1.SmFreeSpinNum = int.Parse(allTotal[0]);
                                xmlResult1.m_SellectFreeSpinNumOne.Add(xmlResult1.SmFreeSpinNum);
                                string[] mults = allTotal[1].Split(',');
                                xmlResult1.SmFreeSpinMultL = int.Parse(mults[0]);
                                xmlResult1.SmFreeSpinMultR = int.Parse(mults[1]);
                            }
                            else
                            {
                                xmlResult1.SmFreeSpinNum = 0;
                                xmlResult1.SmFreeSpinMultL = 0;
                                xmlResult1.SmFreeSpinMultR = 0;
                            }
                            break;
                        case EM_NewPlayType.SoaringEagleMutil:
                            if (pp[1] != string.Empty)
                            {
                                // The SoaringEagleMutil data is one int stored in V_MutilNum,
                                // which defaults to 1 when empty.
                                m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum = int.Parse(pp[1]);
                            }
                            else
                            {
                                m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilNum = 1;
                            }
                            break;
                        case EM_NewPlayType.VampireMoneyJackPot:
                            if (pp[1] != string.Empty)
                            {
                                // VampireMoneyJackPot has the form "minor,major,grand[_x-t,y-t]".
                                // The number after each '-' picks a jackpot: "0" minor, "1" major,
                                // "2" grand. The reward for a pick is that value plus its base
                                // times V_PlayCost: minor 100 with OnceMinorBase 5 at V_PlayCost
                                // 20 gives 100 + 5 × 20 = 200.
                                string[] tempSplit = pp[1].Split('_');
                                string[] JackPotResult = tempSplit[0].Split(',');

                                xmlResult1.OnceMinor = long.Parse(JackPotResult[0]);
                                xmlResult1.OnceMajor = long.Parse(JackPotResult[1]);
                                xmlResult1.OnceGrand = long.Parse(JackPotResult[2]);
                                if (tempSplit.Length > 1)
                                {
                                    xmlResult1.SuperJackpot = tempSplit[1].Split(',');
                                    // With one pick, OnceRewardNum is set to that reward. With
                                    // several, each reward is added onto OnceRewardNum, which is
                                    // not zeroed first here, so it grows from whatever value it
                                    // held.
                                    if (xmlResult1.SuperJackpot.Length == 1)
                                    {
                                        string oneData = xmlResult1.SuperJackpot[0].Split('-')[1];
                                        switch (oneData)
                                        {
                                            case "0":
                                                xmlResult1.OnceRewardNum = xmlResult1.OnceMinor + xmlResult1.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                                break;
                                            case "1":
                                                xmlResult1.OnceRewardNum = xmlResult1.OnceMajor + xmlResult1.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                                break;
                                            case "2":
                                                xmlResult1.OnceRewardNum = xmlResult1.OnceGrand + xmlResult1.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        foreach (string value in xmlResult1.SuperJackpot)
                                        {
                                            string oneData = value.Split('-')[1];
                                            switch (oneData)
                                            {
                                                case "0":
                                                    xmlResult1.OnceRewardNum += xmlResult1.OnceMinor + xmlResult1.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                                    break;
                                                case "1":
                                                    xmlResult1.OnceRewardNum += xmlResult1.OnceMajor + xmlResult1.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                                    break;
                                                case "2":
                                                    xmlResult1.OnceRewardNum += xmlResult1.OnceGrand + xmlResult1.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                                    break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    xmlResult1.OnceRewardNum = 0;
                                    xmlResult1.SuperJackpot = null;
                                }
                            }
                            else
                            {
                                xmlResult1.OnceMinor = 0;
                                xmlResult1.OnceMajor = 0;
                                xmlResult1.OnceGrand = 0;
                                xmlResult1.SuperJackpot = null;
                                xmlResult1.OnceRewardNum = 0;
                            }
                            break;
                        case EM_NewPlayType.ScatterFreeMoney:
                            if (pp[1] != string.Empty)
                            {
                                // Non-empty ScatterFreeMoney data turns noReward into goldReward
                                // and SpecialReward into goldAndSpecial. Other styles are
                                // unchanged, and the data itself is not stored.
                                if (m_SlotsResult == EM_RewardStyle.noReward)
                                {
                                    m_SlotsResult = EM_RewardStyle.goldReward;
                                }
                                else if (m_SlotsResult == EM_RewardStyle.SpecialReward)
                                {
                                    m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                }
                            }
                            break;
                        case EM_NewPlayType.WildChangeIconAndAnim:
                            if (pp[1] != string.Empty)
                            {
                                // WildChangeIconAndAnim has the form "icon_anim". Empty data
                                // resets both to "1".
                                string[] pas = pp[1].Split('_');
                                xmlResult1.WildChangeIcon = pas[0];
                                xmlResult1.WildChangeAnim = pas[1];

                            }
                            else
                            {
                                xmlResult1.WildChangeIcon = "1";
                                xmlResult1.WildChangeAnim = "1";
                            }
                            break;
                        case EM_NewPlayType.WildRosePlayer:
                            if (pp[1] != string.Empty)
                            {
                                // WildRosePlayer has the form
                                // "minor,major,grand[_collect][_pick]". The pick uses the same
                                // 0/1/2 rule and value-plus-base formula as VampireMoneyJackPot,
                                // but always assigns OnceRewardNum instead of adding. A pick
                                // outside 0–2 leaves OnceRewardNum unchanged.
                                string[] pns = pp[1].Split('_');
                                string[] JackPotResult = pns[0].Split(',');
                                xmlResult1.OnceMinor = long.Parse(JackPotResult[0]);
                                xmlResult1.OnceMajor = long.Parse(JackPotResult[1]);
                                xmlResult1.OnceGrand = long.Parse(JackPotResult[2]);
                                if (pns.Length > 1)
                                {
                                    xmlResult1.WildRoseCollect = pns[1];
                                }
                                else
                                {
                                    xmlResult1.WildRoseCollect = string.Empty;
                                }

                                if (pns.Length > 2)
                                {
                                    switch (pns[2])
                                    {
                                        case "0":
                                            xmlResult1.OnceRewardNum = xmlResult1.OnceMinor + xmlResult1.OnceMinorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                            break;
                                        case "1":
                                            xmlResult1.OnceRewardNum = xmlResult1.OnceMajor + xmlResult1.OnceMajorBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                            break;
                                        case "2":
                                            xmlResult1.OnceRewardNum = xmlResult1.OnceGrand + xmlResult1.OnceGrandBase * m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost;
                                            break;
                                    }
                                }
                                else
                                {
                                    xmlResult1.OnceRewardNum = 0;
                                }
                            }
                            else
                            {
                                xmlResult1.OnceMinor = 0;
                                xmlResult1.OnceMajor = 0;
                                xmlResult1.OnceGrand = 0;
                                xmlResult1.WildRoseCollect = string.Empty;
                                xmlResult1.OnceRewardNum = 0;
                            }
                            break;
                        case EM_NewPlayType.GoldSelect:
                            if (pp[1] != string.Empty)
                            {
                                // GoldSelect and TwoScatterSelect each replace their list with a
                                // new one built from the comma data. Empty data clears the
                                // existing list.
                                GoldSelectIcon = new List<string>(pp[1].Split(','));
                            }
                            else
                            {
                                GoldSelectIcon.Clear();
                            }
                            break;
                        case EM_NewPlayType.TwoScatterSelect:
                            if (pp[1] != string.Empty)
                            {
                                ScatterSelectIcon = new List<string>(pp[1].Split(','));
                            }
                            else
                            {
                                ScatterSelectIcon.Clear();
                            }
                            break;
                        case EM_NewPlayType.Alight:
                            if (pp[1] != string.Empty)
                            {
                                m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
                                // Alight has the form "positions_extra". Each position becomes a
                                // key with value 0. A non-"0" extra count adds keys "100" followed
                                // by the loop index, each with value 1, so "4,9_2" gives {"4":0,
                                // "9":0, "1000":1, "1001":1}. A duplicate position throws on Add.
                                string[] parts = pp[1].Split('_');
                                string[] positions = parts[0].Split(',');
                                foreach (string p2 in positions)
                                {
                                    m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Add(p2, 0);
                                }

                                if (parts[1] != "0")
                                {
                                    int extraCount = int.Parse(parts[1]);
                                    for (int i = 0; i < extraCount; i++)
                                    {
                                        m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Add("100" + i, 1);
                                    }
                                }
                            }
                            else
                            {
                                m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
                            }
                            break;
                        case EM_NewPlayType.ReSpinNew:
                            if (pp[1] != string.Empty)
                            {
                                // ReSpinNew is parsed exactly like ReSpinNew2, including the
                                // overwrite of m_lastWin when a fifth field is present.
                                string[] getPinInfo = pp[1].Split('_');
                                string[] jp2Info = getPinInfo[0].Split(',');
                                xmlResult1.OnceMinor = long.Parse(jp2Info[0]);
                                xmlResult1.OnceMajor = long.Parse(jp2Info[1]);
                                xmlResult1.OnceGrand = long.Parse(jp2Info[2]);
                                if (getPinInfo.Length >= 3)
                                {
                                    xmlResult1.RespinSpinNumAll = int.Parse(getPinInfo[2]);
                                    xmlResult1.RespinSpinNumNow = int.Parse(getPinInfo[1]);
                                }
                                else
                                {
                                    xmlResult1.RespinSpinNumAll = 0;
                                    xmlResult1.RespinSpinNumNow = 0;
                                }

                                if (xmlResult1.RespinSpinNumNow > 0)
                                {
                                    xmlResult1.m_IfNewRespin = true;
                                }
                                else
                                {
                                    xmlResult1.m_IfNewRespin = false;
                                }

                                if (getPinInfo.Length >= 4)
                                {
                                    xmlResult1.RespinNewInfo = getPinInfo[3].Split(',');
                                }
                                if (getPinInfo.Length >= 5)
                                {

                                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.StopAutoSpinOutSide);

                                    xmlResult1.RespinBonus = long.Parse(getPinInfo[4]);
                                    xmlResult1.RespinBonusStart = true;
                                    m_lastWin = xmlResult1.RespinBonus;
                                }
                                else
                                {
                                    xmlResult1.RespinBonusStart = false;
                                    xmlResult1.RespinBonus = 0;
                                }
                            }
                            else
                            {
                                xmlResult1.RespinBonusStart = false;
                                xmlResult1.m_IfNewRespin = false;
                                xmlResult1.RespinBonus = 0;
                                xmlResult1.RespinSpinNumAll = 0;
                                xmlResult1.RespinSpinNumNow = 0;
                                xmlResult1.OnceMinor = 0;
                                xmlResult1.OnceMajor = 0;
                                xmlResult1.OnceGrand = 0;
                                xmlResult1.RespinNewInfo = null;
                            }
                            break;
                        case EM_NewPlayType.CollectIconJackPot:
                            if (pp[1] != string.Empty)
                            {
                                // CollectIconJackPot has the form
                                // "jackpots_bonuses_now_pos_chpos". Jackpot entries are split on
                                // '|' and bonuses on ','. More than two fields also requires field
                                // 3, an int, and raises HasCollectIconJackPot. Empty data nulls
                                // the fields and ChPos but leaves HasCollectIconJackPot.
                                string[] splitkk = pp[1].Split('_');
                                xmlResult1.CollectIconJackPot = splitkk[0].Split('|');
                                xmlResult1.CollectIconBonus = splitkk[1].Split(',');
                                if (splitkk.Length > 2)
                                {
                                    xmlResult1.CollectIconBonusNow = splitkk[2];
                                    xmlResult1.CollectIconBonusPos = int.Parse(splitkk[3]);
                                    m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectIconJackPot = true;
                                }
                                // Field 4 is read only when the length is over 4.
                                if (splitkk.Length > 4)
                                {
                                    m_ControlMgr.m_DBMgr.m_slotsDB.ChPos = splitkk[4].Split(',');
                                }
                                else
                                {
                                    m_ControlMgr.m_DBMgr.m_slotsDB.ChPos = null;
                                }
                            }
                            else
                            {
                                m_ControlMgr.m_DBMgr.m_slotsDB.ChPos = null;
                                xmlResult1.CollectIconBonusNow = null;
                                xmlResult1.CollectIconJackPot = null;
                                xmlResult1.CollectIconBonus = null;
                                xmlResult1.CollectIconBonusPos = 0;
                            }
                            break;
                        case EM_NewPlayType.OnceJackPot:
                            if (pp[1] != string.Empty)
                            {
                                // OnceJackPot has the form
                                // "minor,major,grand[_positions][_reward]". Positions set
                                // OnceCollectPos and a count of their length and raise
                                // m_hasOnceJackPotCollect. A third field goes to both
                                // OnceRewardNum and StartRewardTopCollectNum, so
                                // "10,50,200_3,7_1500" gives count 2 and 1500 in both. A reward
                                // past the int range throws on int.Parse.
                                string[] JackPotResult = pp[1].Split('_');
                                string[] JackPotResult1 = JackPotResult[0].Split(',');
                                xmlResult1.OnceMinor = long.Parse(JackPotResult1[0]);
                                xmlResult1.OnceMajor = long.Parse(JackPotResult1[1]);
                                xmlResult1.OnceGrand = long.Parse(JackPotResult1[2]);
                                if (JackPotResult.Length > 1)
                                {
                                    xmlResult1.OnceCollectPos = JackPotResult[1].Split(',');
                                    xmlResult1.OnceCollectNum = xmlResult1.OnceCollectPos.Length;
                                    m_hasOnceJackPotCollect = true;
                                    if (JackPotResult.Length > 2)
                                    {
                                        xmlResult1.OnceRewardNum = long.Parse(JackPotResult[2]);
                                        StartRewardTopCollectNum = int.Parse(JackPotResult[2]);
                                        UnityEngine.Debug.Log("一次性JackPot" + JackPotResult[0] + "第二组参数" + JackPotResult[1] + "第三组参数" + JackPotResult[2]);
                                    }
                                    else
                                    {
                                        xmlResult1.OnceRewardNum = 0;
                                    }
                                }
                                else
                                {
                                    xmlResult1.OnceCollectPos = null;
                                    xmlResult1.OnceRewardNum = 0;
                                }
                            }
                            else
                            {
                                xmlResult1.OnceMinor = 0;
                                xmlResult1.OnceMajor = 0;
                                xmlResult1.OnceGrand = 0;
                                xmlResult1.OnceCollectPos = null;
                                xmlResult1.OnceRewardNum = 0;
                            }
                            break;
                        case EM_NewPlayType.TopCollectMove:
                            if (pp[1] != string.Empty)
                            {
                                // TopCollectMove reads the total and current amounts as floats,
                                // field 2 as the reward count, and a non-empty field 3 as icon
                                // positions, which raises HasTopCollect. The number of fields then
                                // selects the extras: 6, 7 or 9. Counts of 4, 5 or 8 set none of
                                // them. Empty data sets StartRewardTopCollectNum to 0.
                                string[] WildRoseResult = pp[1].Split('_');
                                AllTopCollectNum = float.Parse(WildRoseResult[0]);
                                NowTopCollectNum = float.Parse(WildRoseResult[1]);
                                RewardTopCollectNum = int.Parse(WildRoseResult[2]);
                                if (WildRoseResult[3] != string.Empty)
                                {
                                    TopCollectIconPos = WildRoseResult[3].Split(',');
                                    HasTopCollect = true;
                                }

                                if (WildRoseResult.Length == 6)
                                {
                                    RewardCoins = long.Parse(WildRoseResult[5]);
                                    StartRewardTopCollectNum = int.Parse(WildRoseResult[4]);
                                }
                                // With seven fields, FreeSpinMult and FreeSpinNum are stored
                                // before costNeedUseInfo is called, so that call sees this reply's
                                // values.
                                if (WildRoseResult.Length == 7)
                                {
                                    FreeSpinMult = int.Parse(WildRoseResult[5]);
                                    FreeSpinNum = int.Parse(WildRoseResult[6]);
                                    costNeedUseInfo();
                                    StartRewardTopCollectNum = int.Parse(WildRoseResult[4]);
                                }
                                // With nine fields, RewardCoins is field 5 times field 6, so 500
                                // and 3 give 1500, while OnlyRewardCoins keeps 500. Field 7 is not
                                // read.
                                if (WildRoseResult.Length == 9)
                                {
                                    OnlyRewardCoins = long.Parse(WildRoseResult[5]);
                                    RewardCoins = (long.Parse(WildRoseResult[5]) * long.Parse(WildRoseResult[6]));
                                    TopCollectMinigame = WildRoseResult[8].Split(',');
                                    StartRewardTopCollectNum = int.Parse(WildRoseResult[4]);
                                }
                            }
                            else
                            {
                                StartRewardTopCollectNum = 0;
                            }
                            break;
                        case EM_NewPlayType.FreeBetNew:
                            if (pp[1] != string.Empty)
                            {
                                // FreeBetNew overwrites m_FreeBet from the freebet attribute;
                                // empty data sets it to 0.
                                m_FreeBet = int.Parse(pp[1]);
                            }
                            else
                            {
                                m_FreeBet = 0;
                            }
                            break;
                        case EM_NewPlayType.ChangeWildRom:
                            if (pp[1] != string.Empty)
                            {
                                // ChangeWildRom creates a wild object through CreatWildObj for
                                // each comma position in the first '_' field. This happens only
                                // when an active object named RewardPanel is found; otherwise the
                                // data has no effect, and empty data does nothing.
                                string[] key1 = pp[1].Split('_');
                                string[] key2 = key1[0].Split(',');
                                if (GameObject.Find("RewardPanel"))
                                {
                                    SlotsRewardMgr tempRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
                                    for (int i = 0; i < key2.Length; i++)
                                    {
                                        tempRewardMgr.CreatWildObj(int.Parse(key2[i]), tempRewardMgr.RewardAnim_pre, false);
                                    }
                                }
                            }
                            break;
                        case EM_NewPlayType.MiddleBigIcon:
                            if (pp[1] != string.Empty)
                            {
                                // MiddleBigIcon has the form "positions_event". The positions
                                // replace m_MiddleBigIconList, and an event value of exactly 1
                                // sets m_IfMiddleBigIconEvent.
                                string[] oneValue = pp[1].Split('_');
                                m_MiddleBigIconList.Clear();
                                string[] posArr = oneValue[0].Split(',');
                                for (int i = 0; i < posArr.Length; i++)
                                {
                                    m_MiddleBigIconList.Add(posArr[i]);
                                }

                                m_IfMiddleBigIconEvent = int.Parse(oneValue[1]) == 1;

                                m_IfMiddleBigIcon = true;
                            }
                            else
                            {
                                m_MiddleBigIconList.Clear();
                                m_IfMiddleBigIconEvent = false;
                                m_IfMiddleBigIcon = false;
                            }
                            break;
                        case EM_NewPlayType.FreeSpinAdd:
                            if (pp[1] != string.Empty)
                            {
                                // FreeSpinAdd has the form "positions_count". The positions are
                                // also turned into a special-win string fed to SplitSpecWinStr, so
                                // [4,11] becomes "0,13,4_11". The reward style is then upgraded
                                // and m_Speconce set, as for a special attribute.
                                string[] oneValue = pp[1].Split('_');
                                m_FreeSpinAddList.Clear();
                                string[] posArr = oneValue[0].Split(',');
                                for (int i = 0; i < posArr.Length; i++)
                                {
                                    m_FreeSpinAddList.Add(int.Parse(posArr[i]));
                                }
                                m_FreeSpinAddNum = int.Parse(oneValue[1]);
                                m_IfFreeSpinAdd = true;

                                string tempSpinOnce = "0,13,";
                                for (int i = 0; i < m_FreeSpinAddList.Count; i++)
                                {
                                    tempSpinOnce += m_FreeSpinAddList[i];
                                    if (i < m_FreeSpinAddList.Count - 1)
                                    {
                                        tempSpinOnce += "_";
                                    }
                                }
                                SplitSpecWinStr(tempSpinOnce);

                                if (m_SlotsResult == EM_RewardStyle.noReward)
                                {
                                    m_SlotsResult = EM_RewardStyle.SpecialReward;
                                }
                                else
                                {
                                    m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                }

                                m_Speconce = true;
                            }
                            else
                            {
                                m_FreeSpinAddList.Clear();
                                m_FreeSpinAddNum = 0;
                                m_IfFreeSpinAdd = false;
                            }
                            break;
                        case EM_NewPlayType.CompassWild:
                            if (pp[1] != string.Empty)
                            {
                                m_IfCompassWild = true;
                                m_CompassWildEndPos.Clear();
                                // CompassWild has the form "start_direction_ends". The ends
                                // replace m_CompassWildEndPos, and empty data resets all four
                                // fields.
                                string[] oneValue = pp[1].Split('_');
                                m_CompassWildStartPos = int.Parse(oneValue[0]);
                                m_CompassWildDir = int.Parse(oneValue[1]);
                                string[] posArr = oneValue[2].Split(',');
                                for (int i = 0; i < posArr.Length; i++)
                                {
                                    m_CompassWildEndPos.Add(int.Parse(posArr[i]));
                                }
                            }
                            else
                            {
                                m_IfCompassWild = false;
                                m_CompassWildStartPos = 0;
                                m_CompassWildDir = 0;
                                m_CompassWildEndPos.Clear();
                            }
                            break;
                        case EM_NewPlayType.TurntableScattar:
                            if (pp[1] != string.Empty)
                            {
                                m_TurntableScattarList.Clear();
                                string[] oneValue = pp[1].Split('_');
                                // TurntableScattar has the form "result_positions".
                                // m_TurntableType is parsed as an int on each call. A result of 3
                                // or more with a type below 3 raises m_IfTurntableScattar: "3_4,9"
                                // with type "1" does that. Every other case, including "2_4,9",
                                // takes the free-spin branch.
                                m_TurntableScattarResult = int.Parse(oneValue[0]);
                                if ((m_TurntableScattarResult >= 3) && (int.Parse(m_TurntableType) < 3))
                                {
                                    m_IfTurntableScattar = true;
                                }
                                else
                                {
                                    m_IfTurntableFreeSpin = true;
                                    m_IsNewFreeSpin = true;
                                    m_IsNewFreeSpin2 = true;

                                    // The free-spin branch collects every reel position whose icon
                                    // value is 9 into a special-win string, so icons of value 9 at
                                    // 2 and 14 give "0,13,2_14". It then upgrades the reward style
                                    // like a special win. This reads the m_slotsIcon values stored
                                    // by the icons step.
                                    string tempSpinOnce = "0,13,";
                                    List<int> tempScatter = new List<int>();
                                    for (int i = 0; i < m_slotsIcon.Count; i++)
                                    {
                                        if (m_slotsIcon[i] == 9)
                                        {
                                            tempScatter.Add(i);
                                        }
                                    }
                                    for (int i = 0; i < tempScatter.Count; i++)
                                    {
                                        tempSpinOnce += tempScatter[i];
                                        if (i < tempScatter.Count - 1)
                                        {
                                            tempSpinOnce += "_";
                                        }
                                    }
                                    SplitSpecWinStr(tempSpinOnce);

                                    if (m_SlotsResult == EM_RewardStyle.noReward)
                                    {
                                        m_SlotsResult = EM_RewardStyle.SpecialReward;
                                    }
                                    else
                                    {
                                        m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                    }

                                    m_Speconce = true;
                                }

                                // The positions field is always read, whichever branch ran, so
                                // data without an underscore throws here.
                                string[] posArr = oneValue[1].Split(',');
                                for (int i = 0; i < posArr.Length; i++)
                                {
                                    m_TurntableScattarList.Add(int.Parse(posArr[i]));
                                }
                            }
                            else
                            {
                                m_IfTurntableScattar = false;
                                m_IfTurntableFreeSpin = false;
                                m_TurntableScattarResult = 0;
                                m_TurntableScattarList.Clear();
                            }
                            break;
                        case EM_NewPlayType.TurntableScattar2:
                            if (pp[1] != string.Empty)
                            {
                                m_TurntableScattarList.Clear();
                                string[] oneValue = pp[1].Split('_');
                                // TurntableScattar2 uses the same result-and-type test, but only
                                // sets or clears m_IfTurntableScattar and stores the positions; it
                                // has no free-spin branch.
                                m_TurntableScattarResult = int.Parse(oneValue[0]);
                                if ((m_TurntableScattarResult >= 3) && (int.Parse(m_TurntableType) < 3))
                                {
                                    m_IfTurntableScattar = true;
                                }
                                else
                                {
                                    m_IfTurntableScattar = false;
                                }
                                string[] posArr = oneValue[1].Split(',');
                                for (int i = 0; i < posArr.Length; i++)
                                {
                                    m_TurntableScattarList.Add(int.Parse(posArr[i]));
                                }
                            }
                            else
                            {
                                m_IfTurntableScattar = false;
                                m_IfTurntableFreeSpin = false;
                                m_TurntableScattarResult = 0;
                                m_TurntableScattarList.Clear();
                            }
                            break;
                        case EM_NewPlayType.IconWild:
                            if (pp[1] != string.Empty)
                            {
                                // IconWild and IconWild2 append positions to m_ChangeWildIndex2,
                                // sort them, and store the icon from field 1. That list is not
                                // emptied at the start of the method; only empty data clears it.
                                m_IsChangeWild2 = true;
                                string[] allPosAndIcon = pp[1].Split('_');
                                string[] indexs = allPosAndIcon[0].Split(',');
                                for (int i = 0; i < indexs.Length; i++)
                                {
                                    m_ChangeWildIndex2.Add(Int32.Parse(indexs[i]));
                                }
                                m_ChangeWildIndex2.Sort();
                                m_ChangeWildIcon2 = Int32.Parse(allPosAndIcon[1]);
                            }
                            else
                            {
                                m_IsChangeWild2 = false;
                                m_ChangeWildIndex2.Clear();
                                m_ChangeWildIcon2 = 0;
                            }
                            break;
                        case EM_NewPlayType.IconWild2:
                            if (pp[1] != string.Empty)
                            {
                                m_IsChangeWild2 = true;
                                string[] allPosAndIcon = pp[1].Split('_');
                                string[] indexs = allPosAndIcon[0].Split(',');
                                for (int i = 0; i < indexs.Length; i++)
                                {
                                    m_ChangeWildIndex2.Add(Int32.Parse(indexs[i]));
                                }
                                m_ChangeWildIndex2.Sort();
                                m_ChangeWildIcon2 = Int32.Parse(allPosAndIcon[1]);
                            }
                            else
                            {
                                m_IsChangeWild2 = false;
                                m_ChangeWildIndex2.Clear();
                                m_ChangeWildIcon2 = 0;
                            }
                            break;
                        case EM_NewPlayType.IconWild3:
                            if (pp[1] != string.Empty)
                            {
                                // IconWild3 takes the first two comma values of field 0 as a new
                                // m_FlyRankNum; fewer than two throws.
                                string[] allPosAndIcon = pp[1].Split('_');
                                string[] indexs = allPosAndIcon[0].Split(',');
                                m_FlyRankNum = new List<int> { Int32.Parse(indexs[0]), Int32.Parse(indexs[1]) };
                            }
                            else
                            {
                                m_FlyRankNum.Clear();
                            }
                            break;
                        case EM_NewPlayType.BigRankWild:
                            if (pp[1] != string.Empty)
                            {
                                // BigRankWild has the IconWild layout, appending to
                                // m_BigRankWildIndex and storing m_BigRankWildIcon. Only empty
                                // data clears that list.
                                m_IsBigRankWild = true;
                                string[] allPosAndIcon = pp[1].Split('_');
                                string[] indexs = allPosAndIcon[0].Split(',');
                                for (int i = 0; i < indexs.Length; i++)
                                {
                                    m_BigRankWildIndex.Add(Int32.Parse(indexs[i]));
                                }
                                m_BigRankWildIndex.Sort();
                                m_BigRankWildIcon = Int32.Parse(allPosAndIcon[1]);
                            }
                            else
                            {
                                m_IsBigRankWild = false;
                                m_BigRankWildIndex.Clear();
                                m_BigRankWildIcon = 0;
                            }
                            break;
                        case EM_NewPlayType.HotSymBol:
                            if (pp[1] != string.Empty)
                            {
                                // HotSymBol has the form "time_icon_percent_positions_bonus".
                                // m_IfHotSymbol is set true first, so the values are stored and
                                // the HotSymbol event is sent on every non-empty entry. An empty
                                // positions field sets the bonus to 0 without reading field 4.
                                // Otherwise the positions replace m_HotSymbolPos and
                                // m_IfHotSymbolOnce is raised.
                                string[] allPosAndIcon = pp[1].Split('_');
                                if (!m_IfHotSymbol)
                                {
                                    m_IfHotSymbol = true;
                                }
                                if (m_IfHotSymbol)
                                {
                                    m_HotSymbolTime = Int32.Parse(allPosAndIcon[0]);
                                    m_HotSymbolIcon = Int32.Parse(allPosAndIcon[1]);
                                    m_HotSymbolPos.Clear();
                                    m_HotSymbolBonusPer = float.Parse(allPosAndIcon[2]);
                                    if (allPosAndIcon[3] == string.Empty)
                                    {
                                        m_HotSymbolBonus = 0f;
                                    }
                                    else
                                    {
                                        string[] indexs = allPosAndIcon[3].Split(',');
                                        for (int i = 0; i < indexs.Length; i++)
                                        {
                                            m_HotSymbolPos.Add(Int32.Parse(indexs[i]));
                                        }
                                        m_HotSymbolBonus = float.Parse(allPosAndIcon[4]);
                                        m_IfHotSymbolOnce = true;
                                    }
                                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.HotSymbol);
                                }
                                else
                                {
                                    m_IfHotSymbolOnce = false;
                                    m_HotSymbolTime = 0;
                                    m_HotSymbolBonusPer = 0f;
                                    m_HotSymbolIcon = 0;
                                    m_HotSymbolPos.Clear();
                                    m_HotSymbolBonus = 0f;
                                }
                            }
                            else
                            {
                                // Empty HotSymBol data resets the values but leaves m_IfHotSymbol
                                // and m_IfHotSymbolOnce as they were.
                                m_HotSymbolTime = 0;
                                m_HotSymbolBonusPer = 0f;
                                m_HotSymbolIcon = 0;
                                m_HotSymbolPos.Clear();
                                m_HotSymbolBonus = 0f;
                            }
                            break;
                        case EM_NewPlayType.SpinWin:
                            if (pp[1] != string.Empty)
                            {
                                // SpinWin and SpinWin2 also overwrite m_FreeBet, like FreeBetNew.
                                m_FreeBet = int.Parse(pp[1]);
                            }
                            else
                            {
                                m_FreeBet = 0;
                            }
                            break;
                        case EM_NewPlayType.SpinWin2:
                            if (pp[1] != string.Empty)
                            {
                                m_FreeBet = int.Parse(pp[1]);
                            }
                            else
                            {
                                m_FreeBet = 0;
                            }
                            break;
                        case EM_NewPlayType.ScattarExtra:
                            if (pp[1] != string.Empty)
                            {
                                // ScattarExtra has the form "positions_nums". Each num is paired
                                // with the position at the same index, so "3,8_2,5" gives
                                // {"3":"2", "8":"5"}. More nums than positions indexes past the
                                // position array.
                                string[] allPosAndIcon = pp[1].Split('_');
                                m_ScattarExtraNum.Clear();
                                m_ScattarExtraPos.Clear();
                                string[] indexs = allPosAndIcon[0].Split(',');
                                for (int i = 0; i < indexs.Length; i++)
                                {
                                    m_ScattarExtraPos.Add(indexs[i]);
                                }
                                string[] nums = allPosAndIcon[1].Split(',');
                                for (int i = 0; i < nums.Length; i++)
                                {
                                    m_ScattarExtraNum.Add(indexs[i], nums[i]);
                                }
                            }
                            else
                            {
                                m_ScattarExtraPos.Clear();
                                m_ScattarExtraNum.Clear();
                            }
                            break;
                        case EM_NewPlayType.PositionBonus:
                            if (pp[1] != string.Empty)
                            {
                                // PositionBonus has the form "positions_bonus". An empty position
                                // field turns the feature off for this spin. Otherwise
                                // m_PositionBonusBonusOne is the bonus divided by the number of
                                // positions, so 900 over 3 positions gives 300.
                                string[] allPosAndBonus = pp[1].Split('_');
                                m_PositionBonusPos.Clear();
                                if (allPosAndBonus[0] == string.Empty)
                                {
                                    m_IfPositionBonusOnce = false;
                                    m_PositionBonusBonus = 0;
                                    m_PositionBonusBonusOne = 0F;
                                }
                                else
                                {
                                    string[] indexs = allPosAndBonus[0].Split(',');
                                    for (int i = 0; i < indexs.Length; i++)
                                    {
                                        m_PositionBonusPos.Add(Int32.Parse(indexs[i]));
                                    }
                                    m_PositionBonusBonus = long.Parse(allPosAndBonus[1]);
                                    m_IfPositionBonusOnce = true;
                                    m_PositionBonusBonusOne = m_PositionBonusBonus / m_PositionBonusPos.Count;
                                }
                            }
                            else
                            {
                                m_IfPositionBonusOnce = false;
                                m_PositionBonusPos.Clear();
                                m_PositionBonusBonus = 0;
                                m_PositionBonusBonusOne = 0F;
                            }
                            break;
                        case EM_NewPlayType.Respin:
                            if (pp[1] != string.Empty)
                            {
                                m_RespinAnim.Clear();
                                // Respin has the form "num_all_animations". A num below 2 sends
                                // the Respin event with "2". The animation field is a '|' list of
                                // "anim-positions" entries, so "1_3_2-4,9|5-1" sends the event and
                                // gives {2:[4,9], 5:[1]}. Empty data sets m_RespinNum to -1.
                                string[] allPosAndBonus = pp[1].Split('_');
                                m_RespinNum = Int32.Parse(allPosAndBonus[0]);
                                m_RespinAll = Int32.Parse(allPosAndBonus[1]);
                                if (m_RespinNum < 2)
                                {
                                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.Respin, "2");
                                }
                                string[] animIndexAndPos = allPosAndBonus[2].Split('|');
                                for (int i = 0; i < animIndexAndPos.Length; i++)
                                {
                                    int animIndex = 0;
                                    List<int> lockPositions = new List<int>();
                                    string[] AnimAndPos = animIndexAndPos[i].Split('-');
                                    animIndex = Int32.Parse(AnimAndPos[0]);
                                    string[] positions = AnimAndPos[1].Split(',');
                                    for (int j = 0; j < positions.Length; j++)
                                    {
                                        lockPositions.Add(Int32.Parse(positions[j]));
                                    }
                                    m_RespinAnim.Add(animIndex, lockPositions);
                                }
                                m_IfRespin = true;
                            }
                            else
                            {
                                m_IfRespin = false;
                                m_RespinNum = -1;
                                m_RespinAll = 0;
                                m_RespinAnim.Clear();
                            }
                            break;
                        case EM_NewPlayType.GeniesCollect:
                            if (pp[1] != string.Empty)
                            {
                                // GeniesCollect has the form "positions_count_full_flag". The
                                // count is parsed as a float and cut to an int. Only a flag of
                                // exactly "1" enters the mini game branch. Empty data changes
                                // nothing, since this case has no else.
                                string[] value = pp[1].Split('_');
                                string[] value1 = value[0].Split(',');
                                int num1 = (int)float.Parse(value[1]);
                                m_IconFullNum = int.Parse(value[2]);

                                m_IfGetMiniGame = value[3] == "1";
                                if (m_IfGetMiniGame)
                                {
                                    if (value[0] != string.Empty)
                                    {
                                        // The diamond bonus fires when the held count plus the new
                                        // positions reaches the full count: 7 held, 3 new and a
                                        // full count of 10 gives 10 ≥ 10. Fewer, or an empty
                                        // position field, sets the second bonus flag instead. In
                                        // both cases the reward style is upgraded.
                                        if (m_IconNowNum + value1.Length >= m_IconFullNum)
                                        {
                                            m_IfGetDiamondBonus = true;
                                            m_IfGetDiamondBonus2 = false;
                                        }
                                        else
                                        {
                                            m_IfGetDiamondBonus = false;
                                            m_IfGetDiamondBonus2 = true;
                                        }
                                    }
                                    else
                                    {
                                        m_IfGetDiamondBonus = false;
                                        m_IfGetDiamondBonus2 = true;
                                    }

                                    if (m_SlotsResult == EM_RewardStyle.noReward)
                                    {
                                        m_SlotsResult = EM_RewardStyle.SpecialReward;
                                    }
                                    else
                                    {
                                        m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                    }
                                }
                                else
                                {
                                    m_IfGetDiamondBonus = false;
                                    m_IfGetDiamondBonus2 = false;
                                }

                                // New positions are taken only when the reply's count differs from
                                // the held count. The held count then advances by the number of
                                // positions and wraps once it reaches the full count: 7 + 3 = 10
                                // wraps to 0.
                                if (m_IconNowNum != num1)
                                {
                                    if (value[0] != string.Empty)
                                    {
                                        m_DiamondList.Clear();
                                        for (int i = 0; i < value1.Length; i++)
                                        {
                                            m_DiamondList.Add(Int32.Parse(value1[i]));
                                        }
                                        m_IfGetDiamond = true;

                                        m_IconNowNum += value1.Length;
                                        if (m_IconNowNum >= m_IconFullNum)
                                        {
                                            m_IconNowNum -= m_IconFullNum;
                                        }
                                    }
                                    else
                                    {
                                        m_IfGetDiamond = false;
                                    }
                                }
                                else
                                {
                                    m_IfGetDiamond = false;
                                }

                                // m_IconFullNumOld keeps the last non-zero full count, so a reply
                                // that reports 0 does not erase it.
                                if (m_IconFullNum != 0)
                                {
                                    m_IconFullNumOld = m_IconFullNum;
                                }

                                m_IconBonus = 0f;
                                m_IconColl = 0;
                            }
                            break;
                        case EM_NewPlayType.WalletBar:
                            if (pp[1] != string.Empty)
                            {
                                // WalletBar has the form
                                // "icon_positions_bonus_count_full_value_collect" and needs all
                                // seven fields. Unlike GeniesCollect, it sets the held count
                                // directly to the reply's count. The positions are replaced when
                                // the count changed or a collect value above 0 raised the diamond
                                // bonus.
                                string[] values = pp[1].Split('_');
                                m_WalletIcon = Int32.Parse(values[0]);
                                m_WalletIconBonus = values[2];

                                int num1 = (int)float.Parse(values[3]);
                                int num2 = (int)float.Parse(values[6]);

                                if (num2 > 0)
                                {
                                    m_IconColl = num2;
                                    m_IfGetDiamondBonus = true;
                                }
                                else
                                {
                                    m_IconColl = 0;
                                    m_IfGetDiamondBonus = false;
                                }

                                if (m_IconNowNum != num1)
                                {
                                    m_DiamondList.Clear();
                                    string[] value1 = values[1].Split(',');

                                    for (int i = 0; i < value1.Length; i++)
                                    {
                                        m_DiamondList.Add(Int32.Parse(value1[i]));
                                    }
                                    m_IfGetDiamond = true;
                                    m_IconNowNum = num1;
                                }
                                else if (m_IfGetDiamondBonus == true)
                                {
                                    m_DiamondList.Clear();
                                    string[] value1 = values[1].Split(',');

                                    for (int i = 0; i < value1.Length; i++)
                                    {
                                        m_DiamondList.Add(Int32.Parse(value1[i]));
                                    }
                                    m_IfGetDiamond = true;
                                    m_IconNowNum = num1;
                                }
                                else
                                {
                                    m_IfGetDiamond = false;
                                }

                                m_IconFullNum = Int32.Parse(values[4]);

                                if (m_IconFullNum != 0)
                                {
                                    m_IconFullNumOld = m_IconFullNum;
                                }

                                m_IconBonus = float.Parse(values[5]);
                            }
                            break;
                        case EM_NewPlayType.NtoNWild:
                            if (pp[1] != string.Empty)
                            {
                                // NtoNWild has the form "starts_ends". The two comma lists replace
                                // the start and end position lists.
                                m_IfNtoNWild = true;
                                m_NtoNWildStartPos.Clear();
                                m_NtoNWildEndPos.Clear();
                                string[] startEnd = pp[1].Split('_');
                                string[] indexs = startEnd[0].Split(',');
                                for (int i = 0; i < indexs.Length; i++)
                                {
                                    m_NtoNWildStartPos.Add(Int32.Parse(indexs[i]));
                                }
                                indexs = startEnd[1].Split(',');
                                for (int i = 0; i < indexs.Length; i++)
                                {
                                    m_NtoNWildEndPos.Add(Int32.Parse(indexs[i]));
                                }
                            }
                            else
                            {
                                m_IfNtoNWild = false;
                                m_NtoNWildStartPos.Clear();
                                m_NtoNWildEndPos.Clear();
                            }
                            break;
                        case EM_NewPlayType.OneJackPot:
                            if (pp[1] != string.Empty)
                            {
                                // OneJackPot is parsed exactly like OneJackPot2. This includes the
                                // save of the previous jackpot values into m_JackPotOld and the
                                // replacement of the won one by the bonus value.
                                string[] value = pp[1].Split('_');

                                if (m_NowMission.OneJackPotGo != int.Parse(value[0]))
                                {
                                    m_ControlMgr.m_DBMgr.m_slotsDB.jackPotCollectFlag = true;
                                }

                                m_NowMission.OneJackPotGo = int.Parse(value[0]);

                                m_NowMission.OneJackPotAll = int.Parse(value[1]);

                                m_JackPotOld.Clear();
                                m_JackPotOld.Add(m_NowMission.OnceMinor);
                                m_JackPotOld.Add(m_NowMission.OnceMajor);
                                m_JackPotOld.Add(m_NowMission.OnceGrand);

                                string[] JackPotData = value[2].Split(',');
                                m_NowMission.OnceMinor = long.Parse(JackPotData[0]);
                                m_NowMission.OnceMajor = long.Parse(JackPotData[1]);
                                m_NowMission.OnceGrand = long.Parse(JackPotData[2]);

                                if (value.Length > 3 && value[3] != string.Empty)
                                {
                                    m_IfOneJackPotCollect = true;
                                    m_OneJackPotPos.Clear();
                                    JackPotData = value[3].Split(',');
                                    for (int i = 0; i < JackPotData.Length; i++)
                                    {
                                        string[] t3 = JackPotData[i].Split('-');
                                        m_OneJackPotPos.Add(Int32.Parse(t3[0]), Int32.Parse(t3[1]));
                                    }
                                }
                                else
                                {
                                    m_IfOneJackPotCollect = false;
                                    m_OneJackPotPos.Clear();
                                }

                                if (value.Length > 4)
                                {
                                    m_IfOneJackPotBonus = true;
                                    m_OneJackPotBonusType = Int32.Parse(value[4]);
                                    m_OneJackPotBonusValue = long.Parse(value[5]);
                                    m_JackPotOld[m_OneJackPotBonusType - 1] = m_OneJackPotBonusValue;
                                }
                                else
                                {
                                    m_IfOneJackPotBonus = false;
                                    m_OneJackPotBonusType = 0;
                                    m_OneJackPotBonusValue = 0;
                                }
                            }
                            break;
                        case EM_NewPlayType.DragonsBar:
                            if (pp[1] != string.Empty)
                            {
                                // DragonsBar is four '|' parts: entries, positions, shown bonus
                                // and bonus. Each comma entry "index_all_go_bet" becomes a
                                // DragonsData keyed by index. So "1_10_3_2.5|4,9|150|300" gives
                                // one entry, positions [4,9] with m_IsDragons set, 150 and 300. A
                                // repeated index throws on Add.
                                m_DragonsData.Clear();
                                m_DragonsPosList.Clear();
                                m_IsDragons = false;
                                m_DragonsBonus = 0;
                                m_DragonsShowBonus = 0;

                                string[] allPosAndIcon = pp[1].Split('|');
                                string[] oneValue = allPosAndIcon[0].Split(',');
                                foreach (string o in oneValue)
                                {
                                    DragonsData d = new DragonsData();
                                    string[] o1 = o.Split('_');
                                    d.DragonsIndex = int.Parse(o1[0]);
                                    d.DragonsAll = int.Parse(o1[1]);
                                    d.DragonsGo = int.Parse(o1[2]);
                                    d.DragonsBet = float.Parse(o1[3]);
                                    m_DragonsData.Add(int.Parse(o1[0]), d);
                                }
                                if (allPosAndIcon[1] != string.Empty)
                                {
                                    oneValue = allPosAndIcon[1].Split(',');
                                    for (int i = 0; i < oneValue.Length; i++)
                                    {
                                        m_DragonsPosList.Add(int.Parse(oneValue[i]));
                                    }
                                    if (m_DragonsPosList.Count > 0)
                                    {
                                        m_IsDragons = true;
                                    }
                                }
                                m_DragonsShowBonus = float.Parse(allPosAndIcon[2]);
                                m_DragonsBonus = float.Parse(allPosAndIcon[3]);
                            }
                            else
                            {
                                m_DragonsData.Clear();
                                m_DragonsPosList.Clear();
                                m_IsDragons = false;
                                m_DragonsBonus = 0;
                                m_DragonsShowBonus = 0;
                            }
                            break;
                        case EM_NewPlayType.IndiaAllJackPot:
                            if (pp[1] != string.Empty)
                            {
                                // IndiaAllJackPot has the form "values_type_bonus" or just
                                // "values". With a type, the previous values are saved in
                                // m_JackPotOld, the new ones go into AllJackPot, and the saved
                                // value at type - 1 is replaced by the bonus. The bonus has its
                                // commas stripped first, so "100,500,2000_2_1,500" stores 1500 at
                                // index 1.
                                string[] allPosAndIcon = pp[1].Split('_');
                                if (allPosAndIcon.Length > 1)
                                {
                                    string[] oneValue = allPosAndIcon[0].Split(',');
                                    m_JackPotOld.Clear();
                                    // With a single value, only index 0 is saved, so only type 1
                                    // fits m_JackPotOld; a higher type indexes past it.
                                    if (oneValue.Length == 1)
                                    {
                                        m_JackPotOld.Add(m_NowMission.AllJackPot[0]);
                                        m_NowMission.AllJackPot[0] = long.Parse(oneValue[0]);
                                        m_NowMission.AllJackPotType = int.Parse(allPosAndIcon[1]);
                                        m_NowMission.AllJackPotBonus = long.Parse(allPosAndIcon[2].Replace(",", string.Empty));
                                        m_JackPotOld[m_NowMission.AllJackPotType - 1] = m_NowMission.AllJackPotBonus;
                                    }
                                    else
                                    {
                                        for (int i = 0; i < oneValue.Length; i++)
                                        {
                                            m_JackPotOld.Add(m_NowMission.AllJackPot[i]);
                                            m_NowMission.AllJackPot[i] = long.Parse(oneValue[i]);
                                        }

                                        m_NowMission.AllJackPotType = int.Parse(allPosAndIcon[1]);
                                        m_NowMission.AllJackPotBonus = long.Parse(allPosAndIcon[2].Replace(",", string.Empty));
                                        m_JackPotOld[m_NowMission.AllJackPotType - 1] = m_NowMission.AllJackPotBonus;
                                    }
                                }
                                else
                                {
                                    // Without a type, the values are updated, type and bonus
                                    // become 0, and m_JackPotOld keeps its contents. AllJackPot
                                    // must already hold at least as many entries as the reply
                                    // gives.
                                    string[] oneValue = allPosAndIcon[0].Split(',');
                                    for (int i = 0; i < oneValue.Length; i++)
                                    {
                                        m_NowMission.AllJackPot[i] = long.Parse(oneValue[i]);
                                    }
                                    m_NowMission.AllJackPotType = 0;
                                    m_NowMission.AllJackPotBonus = 0;
                                }
                            }
                            break;
                        case EM_NewPlayType.AllJackPotDia:
                            if (pp[1] != string.Empty)
                            {
                                // The comma list of AllJackPotDia replaces
                                // m_NowMission.AllJackPotDia; empty data leaves it.
                                m_NowMission.AllJackPotDia.Clear();
                                string[] allPosAndIcon = pp[1].Split(',');
                                for (int i = 0; i < allPosAndIcon.Length; i++)
                                {
                                    m_NowMission.AllJackPotDia.Add(Int32.Parse(allPosAndIcon[i]));
                                }
                            }
                            break;
                        case EM_NewPlayType.TimeBar:
                            if (pp[1] != string.Empty)
                            {
                                // TimeBar has the form "time_type_go_all[_bonusAll_x_bonusT]".
                                // When more than four fields are present, all seven are needed.
                                // m_TimeBarBonusC is field 4 minus field 5, so 10 and 4 give 6.
                                string[] value = pp[1].Split('_');

                                m_TimeBarTime = Int32.Parse(value[0]);
                                m_TimeBarType = Int32.Parse(value[1]);
                                m_TimeBarGo = Int32.Parse(value[2]);
                                m_TimeBarAll = Int32.Parse(value[3]);
                                if (value.Length > 4)
                                {
                                    m_TimeBarBonusC = Int32.Parse(value[4]) - Int32.Parse(value[5]);
                                    m_TimeBarBonusT = Int32.Parse(value[6]);
                                    m_TimeBarBonusAll = Int32.Parse(value[4]);
                                }
                                else
                                {
                                    m_TimeBarBonusC = 0;
                                    m_TimeBarBonusT = 0;
                                    m_TimeBarBonusAll = 0;
                                }
                            }
                            break;
                        case EM_NewPlayType.FreeSpinTurn:
                            if (pp[1] != string.Empty)
                            {
                                m_FreeSpinTurnReSult.Clear();
                                m_FreeSpinTurnTimes.Clear();
                                m_IfFreeSpinTurn = true;

                                // FreeSpinTurn has the form "time_counts_offset_targets". The
                                // target at the offset is moved to the front of
                                // m_FreeSpinTurnReSult, and the rest follow in order: targets
                                // "3,7,9" with offset 1 give [7,3,9]. An offset past the list
                                // throws.
                                string[] allPosAndIcon = pp[1].Split('_');
                                //提前时间
                                m_FreeSpinTurnTime = Int32.Parse(allPosAndIcon[0]);
                                //次数列表
                                string[] allTimes = allPosAndIcon[1].Split(',');
                                for (int i = 0; i < allTimes.Length; i++)
                                {
                                    m_FreeSpinTurnTimes.Add(Int32.Parse(allTimes[i]));
                                }
                                //获取中奖整体偏移
                                int tempRight = Int32.Parse(allPosAndIcon[2]);
                                //获取目标编号列表
                                List<string> tempResult = new List<string>();
                                allTimes = allPosAndIcon[3].Split(',');
                                for (int i = 0; i < allTimes.Length; i++)
                                {
                                    tempResult.Add(allTimes[i]);
                                }

                                m_FreeSpinTurnReSult.Add(Int32.Parse(tempResult[tempRight]));
                                tempResult.RemoveAt(tempRight);

                                for (int i = 0; i < tempResult.Count; i++)
                                {
                                    m_FreeSpinTurnReSult.Add(Int32.Parse(tempResult[i]));
                                }

                                m_IsNewFreeSpin = true;
                                m_IsNewFreeSpin2 = true;

                                // As with FreeSpinAdd, the reel positions holding icon value 13
                                // are built into a "0,13,…" special-win string and passed to
                                // SplitSpecWinStr. The reward style is upgraded and m_Speconce
                                // set.
                                string tempSpinOnce = "0,13,";
                                List<int> tempScatter = new List<int>();
                                for (int i = 0; i < m_slotsIcon.Count; i++)
                                {
                                    if (m_slotsIcon[i] == 13)
                                    {
                                        tempScatter.Add(i);
                                    }
                                }
                                for (int i = 0; i < tempScatter.Count; i++)
                                {
                                    tempSpinOnce += tempScatter[i];
                                    if (i < tempScatter.Count - 1)
                                    {
                                        tempSpinOnce += "_";
                                    }
                                }
                                SplitSpecWinStr(tempSpinOnce);

                                if (m_SlotsResult == EM_RewardStyle.noReward)
                                {
                                    m_SlotsResult = EM_RewardStyle.SpecialReward;
                                }
                                else
                                {
                                    m_SlotsResult = EM_RewardStyle.goldAndSpecial;
                                }

                                m_Speconce = true;
                            }
                            break;
                    }
                }
            }

            if (xmlResult.Attributes["littlebonus"] != null)
            {
                m_SpinBonusNum = 0;
                m_SpinBonus.Clear();
                // littlebonus has the form "key|values|num". When num is not 1, every value is
                // stored under a long key and m_SpinBonusNum takes num. When num is 1, exactly
                // three values are stored, so "5|100,200,300|1" gives {5:[100,200,300]}, and
                // m_SpinBonusNum stays 0. Any other value count leaves the map empty. bonusGame10
                // is posted whenever the attribute exists.
                string[] ss = xmlResult.Attributes["littlebonus"].Value.Split('|');
                string[] swap = ss[1].Split(',');
                List<long> bonusValues = new List<long>();

                if (int.Parse(ss[2]) != 1)
                {
                    for (int i = 0; i < swap.Length; i++)
                    {
                        bonusValues.Add(long.Parse(swap[i]));
                    }
                    m_SpinBonus.Add(long.Parse(ss[0]), bonusValues);
                    m_SpinBonusNum = int.Parse(ss[2]);
                }
                else if (swap.Length == 3)
                {
                    bonusValues.Add(int.Parse(swap[0]));
                    bonusValues.Add(int.Parse(swap[1]));
                    bonusValues.Add(int.Parse(swap[2]));
                    m_SpinBonus.Add(int.Parse(ss[0]), bonusValues);
                }
                else
                {
                    m_SpinBonus.Clear();
                }
                m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.bonusGame10);
            }
            else
            {
                m_SpinBonus.Clear();
            }

            if (xmlResult.Attributes["isJackpot"] != null)
            {
                // isJackpot has the form "positions|id_go_all_value_bonus,…". A non-empty position
                // part sets m_IsJackPot and the positions. The data entries are parsed even when
                // the position part is empty. So "3,8|1_4_10_2.5_500" gives positions [3,8] and
                // entry 1 with go 4, all 10, value 2.5 and bonus 500.
                string[] ss = xmlResult.Attributes["isJackpot"].Value.Split('|');
                string[] swap = ss[0].Split(',');
                m_JackPotPosData.Clear();
                m_IsJackPot = false;
                if (swap.Length > 0 && swap[0] != string.Empty)
                {
                    m_IsJackPot = true;
                    for (int i = 0; i < swap.Length; i++)
                    {
                        m_JackPotPosData.Add(Int32.Parse(swap[i]));
                    }
                }

                m_JackPotData.Clear();

                swap = ss[1].Split(',');
                for (int i = 0; i < swap.Length; i++)
                {
                    JackPotData tempA = new JackPotData();
                    string[] value = swap[i].Split('_');
                    tempA.JackPotGo = Int32.Parse(value[1]);
                    tempA.JackPotAll = Int32.Parse(value[2]);
                    tempA.JackPotValue = float.Parse(value[3]);
                    tempA.JackPotBonus = float.Parse(value[4]);
                    m_JackPotData.Add(int.Parse(value[0]), tempA);
                }
            }
            else
            {
                m_IsJackPot = false;
                m_JackPotPosData.Clear();
                m_JackPotData.Clear();
            }

            if (xmlResult.Attributes["isVampire"] != null)
            {
                m_ChangeIconList.Clear();
                // isVampire is a comma list of "position_icon" pairs, so "4_12,9_3" gives {4:12,
                // 9:3}. A repeated position throws on Add.
                string[] swap = xmlResult.Attributes["isVampire"].Value.Split(',');
                for (int i = 0; i < swap.Length; i++)
                {
                    string[] IconInfo = swap[i].Split('_');
                    m_ChangeIconList.Add(int.Parse(IconInfo[0]), int.Parse(IconInfo[1]));
                }
            }
            else
            {
                m_ChangeIconList.Clear();
            }

            if (xmlResult.Attributes["ic_nums"] != null)
            {
                // The previous non-zero full count is saved in m_IconFullNumOld before ic_nums
                // overwrites m_IconFullNum.
                if (m_IconFullNum != 0)
                {
                    m_IconFullNumOld = m_IconFullNum;
                }

                m_IconFullNum = int.Parse(xmlResult.Attributes["ic_nums"].Value);
            }

            if (xmlResult.Attributes["ic_bonus"] != null)
            {
                // ic_bonus overwrites m_IconBonus only when present. Otherwise the value from
                // GeniesCollect, WalletBar or an earlier reply stays.
                m_IconBonus = float.Parse(xmlResult.Attributes["ic_bonus"].Value);
            }

            if (xmlResult.Attributes["ic_coll"] != null)
            {
                // An ic_coll above 0 sets the collect count and raises the diamond bonus. It is
                // parsed before ic_num, so its flag feeds the test below.
                int tc_coll = int.Parse(xmlResult.Attributes["ic_coll"].Value);
                if (tc_coll > 0)
                {
                    m_IconColl = tc_coll;
                    m_IfGetDiamondBonus = true;
                }
                else
                {
                    m_IconColl = 0;
                    m_IfGetDiamondBonus = false;
                }
            }

            if (xmlResult.Attributes["ic_num"] != null)
            {
                int num1 = int.Parse(xmlResult.Attributes["ic_num"].Value);

                // When ic_num differs from the held count, or the diamond bonus flag is set,
                // m_DiamondList is rebuilt from every reel position whose icon value is 16, and
                // the held count takes the reply's value. This reads the icons stored by the icons
                // step above.
                if (m_IconNowNum != num1)
                {
                    m_DiamondList.Clear();
                    for (int i = 0; i < m_slotsIcon.Count; i++)
                    {
                        if (m_slotsIcon[i] == 16)
                        {
                            m_DiamondList.Add(i);
                        }
                    }
                    m_IfGetDiamond = true;
                    m_IconNowNum = num1;
                }
                else if (m_IfGetDiamondBonus == true)
                {
                    m_DiamondList.Clear();
                    for (int i = 0; i < m_slotsIcon.Count; i++)
                    {
                        if (m_slotsIcon[i] == 16)
                        {
                            m_DiamondList.Add(i);
                        }
                    }
                    m_IfGetDiamond = true;
                    m_IconNowNum = num1;
                }
                else
                {
                    m_IfGetDiamond = false;
                }
            }

            // Spin100 is posted on every parsed result, and m_IsMoneyNotCanSpin is cleared so the
            // next spin is not blocked by an earlier failed one.
            m_ControlMgr.m_GoogleServerHelper.F_AddAchievement(GoogleServerHelper.EM_AchievementsId.Spin100);

            m_IsMoneyNotCanSpin = false;
        }
        else
        {
            // Without a result element, GetBuyPropResult is sent with "0". F_ChangePlayerPoint is
            // called with V_PlayCost only when the points exceed the cost and V_FreeSpinNum is 0.
            // The reels are refilled through stuffSlotsIcon2, and m_IsMoneyNotCanSpin is raised.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.GetBuyPropResult, "0");
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_GetNowPoint > V_PlayCost && V_FreeSpinNum == 0)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_ChangePlayerPoint(V_PlayCost);
            }
            stuffSlotsIcon2();
            m_IsMoneyNotCanSpin = true;
        }

        // root/ract with a type attribute sets M_RandomActivityType on both paths. Without it, the
        // previous value stays.
        XmlNode xmlRact = m_xmlDoc.SelectSingleNode("root/ract");
        if (xmlRact != null && xmlRact.Attributes["type"] != null)
        {
            M_RandomActivityType = xmlRact.Attributes["type"].Value;
        }
        // StopSpinLate and the Spin100 achievement for the Amazon platform type run on both paths.
        // The other platform cases do nothing.
        m_ControlMgr.m_PhoneHelper.StopSpinLate();
        switch (m_ControlMgr.PlatformType)
        {
            case EM_PlatformType.Amazon:
                m_ControlMgr.m_AmazonHelper.F_AddAchievement(AmazonHelper.EM_AchievementsId.Spin100);
                break;
            case EM_PlatformType.Android:
                break;
            case EM_PlatformType.IOS:
                break;
            case EM_PlatformType.Windows:
                break;
        }

        // These four handlers also receive the raw reply on both paths. Unlike the handlers at the
        // top, they run only for a reply that passed the m_IfSpinOnce gate, after all state above
        // has been updated.
        m_ControlMgr.m_DBMgr.m_SettingDB.PreferentialInfo_CallBack2(xml);
        m_ControlMgr.m_DBMgr.m_RaceDB.RaceInfo_CallBack3(xml);
        m_ControlMgr.m_DBMgr.m_RaceDB.RaceReward_CallBack(xml);
        m_ControlMgr.m_DBMgr.m_LvDB.Video777_CallBack(xml);
    }
}
