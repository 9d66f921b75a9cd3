/*
 * Reads the per-machine XML settings text for the current mission and copies it, section by
 * section, into fields of SlotsMachineDB. ReadSlotsConfig loads the text into the shared m_xmlDoc.
 * For each section name it then runs an XPath query under the root element and overwrites the
 * matching fields, so the sections are handled in a fixed top-to-bottom order. Within a section,
 * single-value fields end up with the last matching node's value. List fields either collect every
 * node or keep only the last one, depending on where they are cleared. A missing section resets
 * its fields to a default, and when no settings text exists the method calls ResetSpecRuleVal
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using UnityEngine;

public partial class SlotsMachineDB
{
   
    /// <summary>
    /// Rebuilds the machine's feature settings from the mission's SlotsSet resource as one long run
    /// of independent sections, none of which returns early. Any exception stops the run part way:
    /// malformed XML, a required attribute that is missing, or a number that int.Parse rejects.
    /// Sections already handled are then updated, while every later section keeps the values it had
    /// from an earlier call. After a complete run, the fields reflect the last mission read.
    /// </summary>
    private void ReadSlotsConfig()
    {
        // These two are cleared before the resource is fetched, so they start empty on every call,
        // including the branch at the end that finds no settings text.
        m_CanShowLongIcon.Clear();
        V_SpecShowImg = string.Empty;
        // The current mission's name selects which resource pack the SlotsSet text is read from.
        string _slotsMachineName = m_NowMission.name;
        // A null result means the pack has no SlotsSet text; every section below is skipped and
        // control reaches ResetSpecRuleVal at the end of the method.
        string _XmlStr = m_ControlMgr.m_ResHelper.F_GetStringInResPack(_slotsMachineName, "SlotsSet");
        // Logs the raw text before parsing; when it is null the string concatenation yields just
        // the prefix, so the log still records that a lookup happened.
        Debuger.Log("SlotsSet:" + _XmlStr);
        if (_XmlStr != null)
        {
            // LoadXml replaces whatever the shared m_xmlDoc held from an earlier call, so every
            // query below sees only this mission's text. Text that is not well-formed XML makes
            // LoadXml throw an XmlException before any section runs.
            m_xmlDoc.LoadXml(_XmlStr);
            // The path selects elements named LongIcon that are direct children of a top-level
            // element named root. Every later query uses the same root/Name form, and nodes come
            // back in document order, which is what makes the last node win in the single-value
            // sections.
            XmlNodeList _xmlNodeList = m_xmlDoc.SelectNodes("root/LongIcon");
            if (_xmlNodeList != null)
            {
                // With at least one LongIcon node the dictionary is filled from the nodes; with
                // none, the else branch empties it and clears the icon flag.
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // A new LongIcon object is created for each node, so each dictionary entry
                        // is its own instance rather than one reused object.
                        LongIcon _longIconAnim = new LongIcon();
                        // The id, active and show attributes are required: a missing one makes the
                        // indexer return null and the .Value access throw. An id that is not an
                        // integer in the current culture makes int.Parse throw a FormatException.
                        _longIconAnim.id = int.Parse(_xmlNodeList[i].Attributes["id"].Value);
                        _longIconAnim.active = _xmlNodeList[i].Attributes["active"].Value;
                        // Splits on commas with no trimming and no removal of empties, so
                        // show="a,,b" yields three entries: "a", an empty string and "b". A value
                        // with no comma yields a one-entry list.
                        _longIconAnim.show = new List<string>(_xmlNodeList[i].Attributes["show"].Value.Split(','));
                        // This shared field is overwritten for every LongIcon node, so after the
                        // loop it holds the last node's active value, even when that node's id was
                        // a duplicate and never entered the dictionary.
                        V_LongIconAniName = _xmlNodeList[i].Attributes["active"].Value;
                        // freeSpinAct is optional; without it, both the entry and the shared field
                        // get an empty string rather than keeping an earlier node's value.
                        if (_xmlNodeList[i].Attributes["freeSpinAct"] != null)
                        {
                            _longIconAnim.freeSpinAct = _xmlNodeList[i].Attributes["freeSpinAct"].Value;
                            V_LongIconFreeSpinAniName = _xmlNodeList[i].Attributes["freeSpinAct"].Value;
                        }
                        else
                        {
                            _longIconAnim.freeSpinAct = string.Empty;
                            V_LongIconFreeSpinAniName = string.Empty;
                        }
                        // The shared flag records only whether the icon attribute existed: it
                        // becomes the string "1" when present, while the icon value itself goes
                        // only into the entry. As with the other shared fields, the last node
                        // decides, so a node with icon followed by one without leaves the flag
                        // empty.
                        if (_xmlNodeList[i].Attributes["icon"] != null)
                        {
                            _longIconAnim.icon = _xmlNodeList[i].Attributes["icon"].Value;
                            V_LoneIconIcon = "1";
                        }
                        else
                        {
                            _longIconAnim.icon = string.Empty;
                            V_LoneIconIcon = string.Empty;
                        }
                        // For a duplicate id the first node is kept and later ones are dropped
                        // without notice. For example, two nodes with id 4 leave the first one's
                        // show list in the dictionary, while V_LongIconAniName still ends up with
                        // the second one's active value.
                        if (!m_CanShowLongIcon.ContainsKey(_longIconAnim.id))
                        {
                            m_CanShowLongIcon.Add(_longIconAnim.id, _longIconAnim);
                        }
                    }
                }
                else
                {
                    // Zero LongIcon nodes empty the dictionary and the icon flag; the two
                    // animation-name fields keep their previous values.
                    m_CanShowLongIcon.Clear();
                    V_LoneIconIcon = string.Empty;
                }
            }
            else
            {
                // When the query gives no list, only the icon flag is reset here. The dictionary
                // is already empty from the start of the method, and the animation-name fields
                // keep their previous values.
                V_LoneIconIcon = string.Empty;
            }

            // Single-value section: each matching node overwrites m_LockWildSound. With two
            // LockWildSound nodes carrying "a" and "b", the field ends as "b"; with no node it
            // becomes an empty string.
            _xmlNodeList = m_xmlDoc.SelectNodes("root/LockWildSound");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // lockWildSound is required on every LockWildSound node; a node without it
                        // throws before later nodes are read.
                        m_LockWildSound = _xmlNodeList[i].Attributes["lockWildSound"].Value;
                    }
                }
                else
                {
                    // A list with no LockWildSound nodes and a null list both give an empty
                    // string, so a missing section and an empty attribute value look the same to
                    // readers of the field.
                    m_LockWildSound = string.Empty;
                }
            }
            else
            {
                m_LockWildSound = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeSpinBigWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Parsed with int.Parse in the current culture. The default when the
                        // section is absent is 0, so a configured 0 and a missing section look the
                        // same.
                        m_FreeSpinBigWild = int.Parse(_xmlNodeList[i].Attributes["freeSpinBigWild"].Value);
                    }
                }
                else
                {
                    m_FreeSpinBigWild = 0;
                }
            }
            else
            {
                m_FreeSpinBigWild = 0;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BgTitle");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Both bgTitle and bgTitleList are required and are read in the same
                        // iteration, so the pair comes from one node, the last one.
                        m_BgTitle = _xmlNodeList[i].Attributes["bgTitle"].Value;
                        m_BgTitleList = _xmlNodeList[i].Attributes["bgTitleList"].Value;
                    }
                }
                else
                {
                    m_BgTitle = string.Empty;
                    m_BgTitleList = string.Empty;
                }
            }
            else
            {
                m_BgTitle = string.Empty;
                m_BgTitleList = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/WildSound");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The XML attribute wildSound fills the field m_FreeSpinWildSound; the
                        // last WildSound node wins, and absence gives an empty string.
                        m_FreeSpinWildSound = _xmlNodeList[i].Attributes["wildSound"].Value;
                    }
                }
                else
                {
                    m_FreeSpinWildSound = string.Empty;
                }
            }
            else
            {
                m_FreeSpinWildSound = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/HighIcon");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // HighIcon, HighIcon6 and several later sections use the same pattern: the
                        // last node wins and absence gives an empty string. Only the attribute
                        // names differ (high here, high6 next).
                        m_HighIcon = _xmlNodeList[i].Attributes["high"].Value;
                    }
                }
                else
                {
                    m_HighIcon = string.Empty;
                }
            }else
            {
                m_HighIcon = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/HighIcon6");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_HighIcon6 = _xmlNodeList[i].Attributes["high6"].Value;
                    }
                }
                else
                {
                    m_HighIcon6 = string.Empty;
                }
            }
            else
            {
                m_HighIcon6 = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/HighIconX");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    // Unlike the single-value sections, this list collects one string per
                    // HighIconX node. It is cleared once before the loop, so three nodes with
                    // highIconNum 2, 4 and 6 give ["2", "4", "6"] in document order. The values
                    // stay strings and are not parsed.
                    m_HighIconX.Clear();

                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_HighIconX.Add(_xmlNodeList[i].Attributes["highIconNum"].Value);
                    }
                }
                else
                {
                    m_HighIconX.Clear();
                }
            }
            else
            {
                m_HighIconX.Clear();
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BigAnim");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // bigAnim is required on each BigAnim node, and the last node's value is
                        // kept.
                        m_BigAnim = _xmlNodeList[i].Attributes["bigAnim"].Value;
                    }
                }
                else
                {
                    m_BigAnim = string.Empty;
                }
            }
            else
            {
                m_BigAnim = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/LongIconNew");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // LongIconNew and LongIconNew256 are separate sections with their own
                        // attribute names and feed separate fields; setting one does not affect
                        // the other.
                        m_LongAnimNew = _xmlNodeList[i].Attributes["longIconNew"].Value;
                    }
                }
                else
                {
                    m_LongAnimNew = string.Empty;
                }
            }
            else
            {
                m_LongAnimNew = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/LongIconNew256");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_LongAnimNew256 = _xmlNodeList[i].Attributes["longIconNew256"].Value;
                    }
                }
                else
                {
                    m_LongAnimNew256 = string.Empty;
                }
            }
            else
            {
                m_LongAnimNew256 = string.Empty;
            }

            // AddIcon fills two integer lists and an optional background name, all from the same
            // node.
            _xmlNodeList = m_xmlDoc.SelectNodes("root/AddIcon");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Both lists are cleared inside the loop, not before it, so only the last
                        // AddIcon node's values survive. A first node with addIconLow="1,2"
                        // followed by one with "7" leaves m_SlotsIconNumLow as [7].
                        m_SlotsIconNumLow.Clear();
                        m_SlotsIconNumHigh.Clear();

                        // RemoveEmptyEntries drops empty pieces, so "1,,3," gives [1, 3]. Each
                        // remaining piece must parse as an integer, and addIconLow and addIconHigh
                        // must both be present or the .Value access throws.
                        string[] _lowStr = _xmlNodeList[i].Attributes["addIconLow"].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        for (int j = 0; j < _lowStr.Length; j++)
                        {
                            m_SlotsIconNumLow.Add(int.Parse(_lowStr[j]));
                        }

                        string[] _highStr = _xmlNodeList[i].Attributes["addIconHigh"].Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        for (int j = 0; j < _highStr.Length; j++)
                        {
                            m_SlotsIconNumHigh.Add(int.Parse(_highStr[j]));
                        }

                        // addIconBgDown is optional; when a node lacks it, the name becomes empty
                        // instead of keeping a previous node's value.
                        if (_xmlNodeList[i].Attributes["addIconBgDown"] != null)
                        {
                            m_addIconBgDown = _xmlNodeList[i].Attributes["addIconBgDown"].Value;
                        }
                        else
                        {
                            m_addIconBgDown = string.Empty;
                        }
                    }
                }
                else
                {
                    m_SlotsIconNumLow.Clear();
                    m_SlotsIconNumHigh.Clear();
                    m_addIconBgDown = string.Empty;
                }
            }
            else
            {
                m_SlotsIconNumLow.Clear();
                m_SlotsIconNumHigh.Clear();
                m_addIconBgDown = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/SlotPanel");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The parsed integer is cast straight to EM_SlotPanelType. A C# enum cast
                        // accepts any int, including values with no named member, so the value is
                        // not range-checked here. ThreeToFive is the default when no SlotPanel
                        // node exists.
                        m_SlotPanel = (EM_SlotPanelType)int.Parse(_xmlNodeList[i].Attributes["slotPanel"].Value);
                    }
                }
                else
                {
                    m_SlotPanel = EM_SlotPanelType.ThreeToFive;
                }
            }
            else
            {
                m_SlotPanel = EM_SlotPanelType.ThreeToFive;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/SlotIcon");
            // The list is cleared before the null check, so a missing list simply leaves it empty
            // without a separate else branch.
            m_SlotIcon.Clear();
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Every SlotIcon node's comma-separated values are appended in order
                        // without removing empties. Nodes with "1,2" and "5" give ["1", "2", "5"],
                        // and a trailing comma adds an empty string.
                        string[] _iconStr = _xmlNodeList[i].Attributes["slotIcon"].Value.Split(',');

                        for (int j = 0; j < _iconStr.Length; j++)
                        {
                            m_SlotIcon.Add(_iconStr[j]);
                        }
                    }
                }
                // This check runs whenever the query returns a list, even one with zero nodes. It
                // looks up a texture named slots3 in the pack named by
                // m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission. When found, it appends "1" after
                // the configured entries without checking for a duplicate, so ["1", "2"] becomes
                // ["1", "2", "1"].
                if (m_ControlMgr.m_ResHelper.F_GetTextureInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "slots3") != null)
                {//单圈的时候有小人，需要添加下
                    m_SlotIcon.Add("1");
                }
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BGAndSpinSound");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The sound attribute of the last BGAndSpinSound node is kept in
                        // m_BGAndSpinMusic.
                        m_BGAndSpinMusic = _xmlNodeList[i].Attributes["sound"].Value;
                    }
                }
                else
                {
                    m_BGAndSpinMusic = string.Empty;
                }
            }
            else
            {
                m_BGAndSpinMusic = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/MultiWild");
            if (_xmlNodeList != null)
            {
                // Cleared once when the query returns a list, so every MultiWild node's values are
                // added to the same list in node order.
                m_MultiWild.Clear();
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {                        
                        // Attributes are checked in the fixed order Wild_1, Wild_2, Wild_3,
                        // Wild_5, Wild_7, whatever their order in the XML, and missing ones are
                        // skipped, so positions shift. A node with only Wild_1="a" and Wild_5="b"
                        // gives ["a", "b"], with "b" at index 1. Other names, such as Wild_4, are
                        // not read.
                        if (_xmlNodeList[i].Attributes["Wild_1"] != null)
                        {
                            m_MultiWild.Add(_xmlNodeList[i].Attributes["Wild_1"].Value);
                        }
                        if (_xmlNodeList[i].Attributes["Wild_2"] != null)
                        {
                            m_MultiWild.Add(_xmlNodeList[i].Attributes["Wild_2"].Value);
                        }
                        if (_xmlNodeList[i].Attributes["Wild_3"] != null)
                        {
                            m_MultiWild.Add(_xmlNodeList[i].Attributes["Wild_3"].Value);
                        }
                        if (_xmlNodeList[i].Attributes["Wild_5"] != null)
                        {
                            m_MultiWild.Add(_xmlNodeList[i].Attributes["Wild_5"].Value);
                        }
                        if (_xmlNodeList[i].Attributes["Wild_7"] != null)
                        {
                            m_MultiWild.Add(_xmlNodeList[i].Attributes["Wild_7"].Value);
                        }
                    }
                }
                else
                {
                    m_MultiWild.Clear();
                }
            }
            else
            {
                m_MultiWild.Clear();
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/WildFreeSpin");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The comparison is an ordinal, case-sensitive match on the exact text
                        // "true", so "True", "1" or " true" all give false; the last WildFreeSpin
                        // node decides.
                        if (_xmlNodeList[i].Attributes["wildFreeSpin"].Value == "true")
                        {
                            m_WildFreeSpin = true;
                        }
                        else
                        {
                            m_WildFreeSpin = false;
                        }
                    }
                }
                else
                {
                    m_WildFreeSpin = false;
                }
            }
            else
            {
                m_WildFreeSpin = false;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/MultiHigh");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The multiHigh attribute goes to m_MutilHigh, and the next section's
                        // bonus attribute goes to m_NoBonus. Both keep the last node's value and
                        // become empty when their section is absent.
                        m_MutilHigh = _xmlNodeList[i].Attributes["multiHigh"].Value;
                    }
                }
                else
                {
                    m_MutilHigh = string.Empty;
                }
            }
            else
            {
                m_MutilHigh = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Bonus");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_NoBonus = _xmlNodeList[i].Attributes["bonus"].Value;
                    }
                }
                else
                {
                    m_NoBonus = string.Empty;
                }
            }
            else
            {
                m_NoBonus = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/NewWildAnim");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // newWildAnim is required on each NewWildAnim node; the last node wins.
                        m_NewWildAnim = _xmlNodeList[i].Attributes["newWildAnim"].Value;
                    }
                }
                else
                {
                    m_NewWildAnim = string.Empty;
                }
            }
            else
            {
                m_NewWildAnim = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BeforeBigWinEff");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Parsed as an integer. The default here is -1, not 0, so a missing
                        // BeforeBigWinEff section is distinguishable from a configured 0.
                        m_BeforeBigWinEff = int.Parse(_xmlNodeList[i].Attributes["BeforeBigWinEff"].Value);
                    }
                }
                else
                {
                    m_BeforeBigWinEff = -1;
                }
            }
            else
            {
                m_BeforeBigWinEff = -1;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Diamonds");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // bar and point are required on a Diamonds node, while collectBonus is
                        // optional and falls back to an empty string; all three come from the last
                        // node.
                        m_DiamondBarName = _xmlNodeList[i].Attributes["bar"].Value;
                        m_DiamondPointName = _xmlNodeList[i].Attributes["point"].Value;
                        if (_xmlNodeList[i].Attributes["collectBonus"] != null)
                        {
                            m_DiamondBonusName = _xmlNodeList[i].Attributes["collectBonus"].Value;
                        }
                        else
                        {
                            m_DiamondBonusName = string.Empty;
                        }
                    }
                }
                else
                {
                    m_DiamondBarName = string.Empty;
                    m_DiamondPointName = string.Empty;
                    m_DiamondBonusName = string.Empty;
                }
            }
            else
            {
                m_DiamondBarName = string.Empty;
                m_DiamondPointName = string.Empty;
                m_DiamondBonusName = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/TurntableType");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The TurntableType value is kept as text without parsing; the last node
                        // wins.
                        m_TurntableType = _xmlNodeList[i].Attributes["TurntableType"].Value;
                    }
                }
                else
                {
                    m_TurntableType = string.Empty;
                }
            }
            else
            {
                m_TurntableType = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/WildScattar");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // WildScattar follows the same pattern: the last node's text is kept, and
                        // absence gives an empty string.
                        m_WildScattar = _xmlNodeList[i].Attributes["WildScattar"].Value;
                    }
                }
                else
                {
                    m_WildScattar = string.Empty;
                }
            }
            else
            {
                m_WildScattar = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Respin");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // respin is required and respinLab optional; both reset to empty when no
                        // Respin node exists.
                        m_Respin = _xmlNodeList[i].Attributes["respin"].Value;
                        if (_xmlNodeList[i].Attributes["respinLab"] != null)
                        {
                            m_RespinLab = _xmlNodeList[i].Attributes["respinLab"].Value;
                        }
                        else
                        {
                            m_RespinLab = string.Empty;
                        }
                    }
                }
                else
                {
                    m_Respin = string.Empty;
                    m_RespinLab = string.Empty;
                }
            }
            else
            {
                m_Respin = string.Empty;
                m_RespinLab = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/NewAnim");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The newAnim attribute of a NewAnim node fills m_New256.
                        m_New256 = _xmlNodeList[i].Attributes["newAnim"].Value;
                    }
                }
                else
                {
                    m_New256 = string.Empty;
                }
            }
            else
            {
                m_New256 = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Reveal");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The last Reveal node's reveal attribute is kept.
                        m_Reveal = _xmlNodeList[i].Attributes["reveal"].Value;
                    }
                }
                else
                {
                    m_Reveal = string.Empty;
                }
            }
            else
            {
                m_Reveal = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/CollectThreeWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // HasCollectThreePlay holds text, and its default is the string "0" rather
                        // than an empty string, so a missing CollectThreeWild section reads as
                        // "0".
                        HasCollectThreePlay = _xmlNodeList[i].Attributes["collectThreeWild"].Value;
                    }
                }
                else
                {
                    HasCollectThreePlay = "0";
                }
            }
            else
            {
                HasCollectThreePlay = "0";
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/CompassWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Both compassWild and compassNorth are required on each CompassWild node
                        // and are read from the same node.
                        m_CompassWild = _xmlNodeList[i].Attributes["compassWild"].Value;
                        m_CompassWildNorth = _xmlNodeList[i].Attributes["compassNorth"].Value;
                    }
                }
                else
                {
                    m_CompassWild = string.Empty;
                    m_CompassWildNorth = string.Empty;
                }
            }
            else
            {
                m_CompassWild = string.Empty;
                m_CompassWildNorth = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeSpinEff");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // freeSpinType and freeSpinEff are required integers, while pandaSpc and
                        // changeWild are optional strings. With no FreeSpinEff node, the two
                        // integers fall back to 0 and the strings to empty.
                        m_FreeSpinSelectType = int.Parse(_xmlNodeList[i].Attributes["freeSpinType"].Value);
                        m_FreeSpinSelectEffType = int.Parse(_xmlNodeList[i].Attributes["freeSpinEff"].Value);


                        if (_xmlNodeList[i].Attributes["pandaSpc"] != null)
                        {
                            m_pandaSpcType = _xmlNodeList[i].Attributes["pandaSpc"].Value;
                        }
                        else
                        {
                            m_pandaSpcType = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["changeWild"] != null)
                        {
                            m_FreeSpinChangeWild = _xmlNodeList[i].Attributes["changeWild"].Value;
                        }
                        else
                        {
                            m_FreeSpinChangeWild = string.Empty;

                        }




                    }
                }
                else
                {
                    m_FreeSpinSelectType = 0;
                    m_FreeSpinSelectEffType = 0;
                    m_pandaSpcType =string.Empty;
                    m_FreeSpinChangeWild = string.Empty;
                    // Logged after the reset, so the field is empty at this point and the line
                    // reads just _88.
                    Debuger.Log(m_pandaSpcType + "_88");


                }
            }
            else
            {
                m_FreeSpinSelectType = 0;
                m_FreeSpinSelectEffType = 0;
                m_pandaSpcType = string.Empty;
                m_FreeSpinChangeWild = string.Empty;
                Debuger.Log(m_pandaSpcType + "_88");


            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/NtoNWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The NtoNWild value is kept as text; the last node wins.
                        m_NtoNWild = _xmlNodeList[i].Attributes["NtoNWild"].Value;
                    }
                }
                else
                {
                    m_NtoNWild = string.Empty;
                }
            }
            else
            {
                m_NtoNWild = string.Empty;
            }
            _xmlNodeList = m_xmlDoc.SelectNodes("root/LineMultiple");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Each node's LineMultiple value is logged as it is read, so with several
                        // nodes the log shows all of them, while the field keeps only the last.
                        m_LineMultipe = _xmlNodeList[i].Attributes["LineMultiple"].Value;
                        Debuger.Log(m_LineMultipe + "lineM");

                    }
                }
                else
                {
                    m_LineMultipe = string.Empty;
                }
            }
            else
            {
                m_LineMultipe = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/MiddleBigIcon");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    // The animation list is cleared once and then receives the comma-separated
                    // pieces of every MiddleBigIcon node, while m_MiddleBigIcon keeps only the
                    // last node's raw string. Nodes "a,b" and "c" give the list ["a", "b", "c"]
                    // and the field "c".
                    m_MiddleBigIconAnimList.Clear();
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_MiddleBigIcon = _xmlNodeList[i].Attributes["middleBigIcon"].Value;
                        string[] _Str = m_MiddleBigIcon.Split(',');
                        for (int j = 0; j < _Str.Length; j++)
                        {
                            m_MiddleBigIconAnimList.Add(_Str[j]);
                        }
                    }
                }
                else
                {
                    m_MiddleBigIcon = string.Empty;
                    m_MiddleBigIconAnimList.Clear();
                }
            }
            else
            {
                m_MiddleBigIcon = string.Empty;
                m_MiddleBigIconAnimList.Clear();
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/WildAnim");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // wildAnim is required; the last WildAnim node wins.
                        m_WildAnim = _xmlNodeList[i].Attributes["wildAnim"].Value;
                    }
                }
                else
                {
                    m_WildAnim = string.Empty;
                }
            }
            else
            {
                m_WildAnim = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/JackPot");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The jackPot attribute fills m_JackPotBarName.
                        m_JackPotBarName = _xmlNodeList[i].Attributes["jackPot"].Value;
                    }
                }
                else
                {
                    m_JackPotBarName = string.Empty;
                }
            }
            else
            {
                m_JackPotBarName = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BigIcon");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // FlyEffNum is read only when bigIconName is present. A node without
                        // bigIconName resets both fields, the name to empty and the count to the
                        // string "0", even if it carries FlyEffNum.
                        if (_xmlNodeList[i].Attributes["bigIconName"] != null)
                        {
                            m_BigIconFlyName = _xmlNodeList[i].Attributes["bigIconName"].Value;
                            if (_xmlNodeList[i].Attributes["FlyEffNum"] != null)
                            {
                                m_BigIconFlyEffNum = _xmlNodeList[i].Attributes["FlyEffNum"].Value;
                            }
                            else
                            {
                                m_BigIconFlyEffNum = "0";
                            }
                        }
                        else
                        {
                            m_BigIconFlyName = string.Empty;
                            m_BigIconFlyEffNum = "0";
                        }
                    }
                }
                else
                {
                    m_BigIconFlyName = string.Empty;
                    m_BigIconFlyEffNum = "0";
                }
            }
            else
            {
                m_BigIconFlyName = string.Empty;
                m_BigIconFlyEffNum = "0";
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Alight");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Alight mirrors BigIcon: the alight attribute gates the read of
                        // FlyEffNum, and both fields reset together, with "0" kept as text.
                        if (_xmlNodeList[i].Attributes["alight"] != null)
                        {
                            m_AlightName = _xmlNodeList[i].Attributes["alight"].Value;
                            if (_xmlNodeList[i].Attributes["FlyEffNum"] != null)
                            {
                                m_AlightEffNum = _xmlNodeList[i].Attributes["FlyEffNum"].Value;
                            }
                            else
                            {
                                m_AlightEffNum = "0";
                            }
                        }
                        else
                        {
                            m_AlightName = string.Empty;
                            m_AlightEffNum = "0";
                        }
                    }
                }
                else
                {
                    m_AlightName = string.Empty;
                    m_AlightEffNum = "0";
                }
            }
            else
            {
                m_AlightName = string.Empty;
                m_AlightEffNum = "0";
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/JumpWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The effect number set to 0 in the else branch is decided again by the
                        // jumpWildEffNum check that follows, so that attribute alone determines
                        // the final number.
                        if (_xmlNodeList[i].Attributes["jumpWild"] != null)
                        {
                            m_JumpWild = _xmlNodeList[i].Attributes["jumpWild"].Value;
                        }
                        else
                        {
                            m_JumpWild = string.Empty;
                            m_JumpWildEffNum = 0;
                        }

                        if (_xmlNodeList[i].Attributes["jumpWildEffNum"] != null)
                        {
                            m_JumpWildEffNum = int.Parse(_xmlNodeList[i].Attributes["jumpWildEffNum"].Value);
                        }
                        else
                        {
                            m_JumpWildEffNum = 0;
                        }
                        // jumpWildFreeSpinMult is optional and parsed as an integer, defaulting to
                        // 0 when absent.
                        if (_xmlNodeList[i].Attributes["jumpWildFreeSpinMult"] != null)
                        {
                            V_JumpWildFreeSpinMult = int.Parse(_xmlNodeList[i].Attributes["jumpWildFreeSpinMult"].Value);
                        }
                        else
                        {
                            V_JumpWildFreeSpinMult = 0;
                        }
                    }
                }
                else
                {
                    m_JumpWild = string.Empty;
                    m_JumpWildEffNum = 0;
                    V_JumpWildFreeSpinMult = 0;
                }
            }
            else
            {
                m_JumpWild = string.Empty;
                m_JumpWildEffNum = 0;
                V_JumpWildFreeSpinMult = 0;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/FlyWildRank");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // flyWildRank is optional; a node without it sets the number back to 0.
                        if (_xmlNodeList[i].Attributes["flyWildRank"] != null)
                        {
                            m_FlyWildRankNum = int.Parse(_xmlNodeList[i].Attributes["flyWildRank"].Value);
                        }
                        else
                        {
                            m_FlyWildRankNum = 0;
                        }

                    }
                }
                else
                {                    
                    m_FlyWildRankNum = 0;
                }
            }
            else
            {                
                m_FlyWildRankNum = 0;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/OnlySpinPlaySound");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The setting is stored as text, and its default is the string "false",
                        // not an empty string.
                        if (_xmlNodeList[i].Attributes["onlySpinPlaySound"] != null)
                        {
                            OnlySpinPlaySound = _xmlNodeList[i].Attributes["onlySpinPlaySound"].Value;
                        }
                        else
                        {
                            OnlySpinPlaySound = "false";
                        }

                    }
                }
                else
                {
                    OnlySpinPlaySound = "false";
                }
            }
            else
            {
                OnlySpinPlaySound = "false";
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/FullScreen");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // height is parsed as an integer and defaults to 1280 when the attribute,
                        // the node or the whole FullScreen section is missing.
                        if (_xmlNodeList[i].Attributes["height"] != null)
                        {
                            FullScreenHeight = int.Parse(_xmlNodeList[i].Attributes["height"].Value);
                        }
                        else
                        {
                            FullScreenHeight = 1280;
                        }
                    }
                }
                else
                {
                    FullScreenHeight = 1280;
                }
            }
            else
            {
                FullScreenHeight = 1280;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ALLTopCollect");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // allTopCollect has no else branch, so a node without it leaves
                        // m_ALLTopCollectName with the value from an earlier node or an earlier
                        // call. It becomes empty only when no ALLTopCollect node exists.
                        if (_xmlNodeList[i].Attributes["allTopCollect"] != null)
                        {
                            m_ALLTopCollectName = _xmlNodeList[i].Attributes["allTopCollect"].Value;
                        }
                        // RespinJackPotEffNum is optional and defaults to 0.
                        if (_xmlNodeList[i].Attributes["RespinJackPotEffNum"] != null)
                        {
                            JackPotEffNum = int.Parse(_xmlNodeList[i].Attributes["RespinJackPotEffNum"].Value);
                        }
                        else
                        {
                            JackPotEffNum = 0;
                        }
                        if (_xmlNodeList[i].Attributes["allTopCollectMiniPos"] != null)
                        {
                            // The position list is split on commas, and each piece is converted to
                            // a short through StrToShort, giving one array element per piece, so
                            // "10,20" gives a two-element array. A missing attribute sets the
                            // array to null, not to an empty array.
                            string[] positionStrArr = _xmlNodeList[i].Attributes["allTopCollectMiniPos"].Value.Split(',');
                             V_MiniPosArr = Array.ConvertAll<string, short>(positionStrArr, StrToShort);
                        }
                        else
                        {
                            V_MiniPosArr = null;
                        }
                        if (_xmlNodeList[i].Attributes["allTopCollectMajorPos"] != null)
                        {
                            string[] positionStrArr = _xmlNodeList[i].Attributes["allTopCollectMajorPos"].Value.Split(',');
                            V_MajorPosArr = Array.ConvertAll<string, short>(positionStrArr, StrToShort);
                        }
                        else
                        {
                            V_MajorPosArr = null;
                        }
                        if (_xmlNodeList[i].Attributes["allTopCollectGrandPos"] != null)
                        {
                            string[] positionStrArr = _xmlNodeList[i].Attributes["allTopCollectGrandPos"].Value.Split(',');
                            V_GrandPosArr = Array.ConvertAll<string, short>(positionStrArr, StrToShort);
                        }
                        else
                        {
                            V_GrandPosArr = null;
                        }

                        // CollectEff is assigned only when CollectEffNum is present and gets no
                        // default here. The OnceJackPotBar and CollectChangeWild sections further
                        // down assign it the same way, so the last of the three sections to carry
                        // the attribute decides. If none does, it keeps its value from before the
                        // call.
                        if (_xmlNodeList[i].Attributes["CollectEffNum"]!=null)
                        {
                            CollectEff = int.Parse(_xmlNodeList[i].Attributes["CollectEffNum"].Value);
                        }
                        if (_xmlNodeList[i].Attributes["ChWildEffNum"]!=null)
                        {
                            // ChWildEffNum is optional and defaults to 0.
                            ChWildEff = int.Parse(_xmlNodeList[i].Attributes["ChWildEffNum"].Value);
                        }
                        else
                        {
                            ChWildEff = 0;
                        }
                    }
                }
                else
                {
                    // Without ALLTopCollect nodes, only the name and the two effect numbers are
                    // reset; the three position arrays and CollectEff keep their previous values.
                    m_ALLTopCollectName = string.Empty;
                    ChWildEff = 0;
                    JackPotEffNum = 0;
                }
            }
            else
            {
                m_ALLTopCollectName = string.Empty;
                ChWildEff = 0;
                JackPotEffNum = 0;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ALLJackPot");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Both attributes of ALLJackPot are optional. The name goes to
                        // m_AllJackPotNmae and the type to m_AllJackPotBonusType, each defaulting
                        // to empty.
                        if (_xmlNodeList[i].Attributes["alljackPot"] != null)
                        {
                            m_AllJackPotNmae = _xmlNodeList[i].Attributes["alljackPot"].Value;
                        }
                        else
                        {
                            m_AllJackPotNmae = string.Empty;
                        }

                        if (_xmlNodeList[i].Attributes["alljackPotType"] != null)
                        {
                            m_AllJackPotBonusType = _xmlNodeList[i].Attributes["alljackPotType"].Value;
                        }
                        else
                        {
                            m_AllJackPotBonusType = string.Empty;
                        }
                    }
                }
                else
                {
                    m_AllJackPotNmae = string.Empty;
                    m_AllJackPotBonusType = string.Empty;
                }
            }
            else
            {
                m_AllJackPotNmae = string.Empty;
                m_AllJackPotBonusType = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/OneJackPot");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // oneJackPot is required; JackPotType is an optional integer with 0 as its
                        // default.
                        m_OneJackPotName = _xmlNodeList[i].Attributes["oneJackPot"].Value;
                        if (_xmlNodeList[i].Attributes["JackPotType"] != null)
                        {
                            m_OneJackPotType = int.Parse(_xmlNodeList[i].Attributes["JackPotType"].Value);
                        }
                        else
                        {
                            m_OneJackPotType = 0;
                        }
                        // Only the presence of jackPotAnim is tested and its value is not read, so
                        // jackPotAnim="false" also sets the flag to true.
                        if (_xmlNodeList[i].Attributes["jackPotAnim"] != null)
                        {
                            m_OneJackPotAnim = true;
                        }
                        else
                        {
                            m_OneJackPotAnim = false;
                        }
                        //doubleJackPot="1,2,3"
                        if (_xmlNodeList[i].Attributes["doubleJackPot"] != null)
                        {
                            // The icon list is cleared per node, so only the last OneJackPot
                            // node's list remains. Every comma-separated piece must parse as an
                            // integer, so the empty piece in "1,,2" throws a FormatException.
                            m_DoubleJackPotIconList.Clear();
                            string[] _Str = _xmlNodeList[i].Attributes["doubleJackPot"].Value.Split(',');
                            for (int j = 0; j < _Str.Length; j++)
                            {
                                m_DoubleJackPotIconList.Add(int.Parse(_Str[j]));
                            }
                        }
                        else
                        {
                            m_DoubleJackPotIconList.Clear();
                        }
                    }
                }
                else
                {
                    m_OneJackPotAnim = false;
                    m_OneJackPotType = 0;
                    m_OneJackPotName = string.Empty;
                    m_DoubleJackPotIconList.Clear();
                }
            }
            else
            {
                m_OneJackPotAnim = false;
                m_OneJackPotType = 0;
                m_OneJackPotName = string.Empty;
                m_DoubleJackPotIconList.Clear();
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/TimeBar");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // timeBar is required on each TimeBar node; the last one wins.
                        m_TimeBarPlay = _xmlNodeList[i].Attributes["timeBar"].Value;
                    }
                }
                else {
                    m_TimeBarPlay = string.Empty;
                }
            }
            else
            {
                m_TimeBarPlay = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Dragons");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // dragons and dragonsAnim are both required and are read from the same
                        // node.
                        m_DragonsBarName = _xmlNodeList[i].Attributes["dragons"].Value;
                        m_DragonsAnimName = _xmlNodeList[i].Attributes["dragonsAnim"].Value;
                    }
                }
                else
                {
                    m_DragonsBarName = string.Empty;
                    m_DragonsAnimName = string.Empty;
                }
            }
            else
            {
                m_DragonsBarName = string.Empty;
                m_DragonsAnimName = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeSpinTurn");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // FreeSpinTurn, HotSymbol and PositionBonus each keep the last node's
                        // attribute as text and become empty when their section is absent.
                        m_FreeSpinTurn = _xmlNodeList[i].Attributes["freeSpinTurn"].Value;
                    }
                }
                else
                {
                    m_FreeSpinTurn = string.Empty;
                }
            }
            else
            {
                m_FreeSpinTurn = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/HotSymbol");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_HotSymbol = _xmlNodeList[i].Attributes["hotSymbol"].Value;
                    }
                }
                else
                {
                    m_HotSymbol = string.Empty;
                }
            }
            else
            {
                m_HotSymbol = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/PositionBonus");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_PositionBonus = _xmlNodeList[i].Attributes["positionBonus"].Value;
                    }
                }
                else
                {
                    m_PositionBonus = string.Empty;
                }
            }
            else
            {
                m_PositionBonus = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BounsScatterSpeedUp");
            if (_xmlNodeList != null)
            {
                // NoSpeedUp is cleared when the query returns a list and then gets one
                // NoSpeedUpRow string per node, so zero nodes leave it empty. Values are not split
                // on commas or parsed.
                NoSpeedUp.Clear();
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        NoSpeedUp.Add(_xmlNodeList[i].Attributes["NoSpeedUpRow"].Value);
                    }
                }
            }
            else
            {
                NoSpeedUp.Clear();
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/RowSpeedAll");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Each speed attribute is optional and parsed as an integer, and any
                        // missing one becomes 0 on its own. A node with only Speed="5" gives
                        // RowSpeed 5 and the other speeds 0.
                        if (_xmlNodeList[i].Attributes["Speed"] != null)
                        {
                            RowSpeed = int.Parse(_xmlNodeList[i].Attributes["Speed"].Value);
                        }
                        else
                        {
                            RowSpeed = 0;
                        }
                        if (_xmlNodeList[i].Attributes["FreeSpeed"] != null)
                        {
                            RowFreeSpeed = int.Parse(_xmlNodeList[i].Attributes["FreeSpeed"].Value);
                        }
                        else
                        {
                            RowFreeSpeed = 0;
                        }
                        if (_xmlNodeList[i].Attributes["SlowSpeed"] != null)
                        {
                            RowSlowSpeed = int.Parse(_xmlNodeList[i].Attributes["SlowSpeed"].Value);
                        }
                        else
                        {
                            RowSlowSpeed = 0;
                        }
                        if (_xmlNodeList[i].Attributes["UpSpeed"] != null)
                        {
                            RowUpSpeed = int.Parse(_xmlNodeList[i].Attributes["UpSpeed"].Value);
                        }
                        else
                        {
                            RowUpSpeed = 0;
                        }
                        if (_xmlNodeList[i].Attributes["StopDelayTime"] != null)
                        {
                            // Parsed with the invariant culture, so '.' is the decimal separator.
                            RowStopDelayTime = float.Parse(_xmlNodeList[i].Attributes["StopDelayTime"].Value, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // A missing StopDelayTime gives 0.
                            RowStopDelayTime = 0;
                        }
                    }
                }
                else
                {
                    RowSpeed = 0;
                    RowFreeSpeed = 0;
                    RowSlowSpeed = 0;
                    RowStopDelayTime = 0;
                    RowUpSpeed = 0;
                }
            }
            else
            {
                RowSpeed = 0;
                RowFreeSpeed = 0;
                RowSlowSpeed = 0;
                RowStopDelayTime = 0;
                RowUpSpeed = 0;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ChangeWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // id is required on every ChangeWild node. The fields of m_ChangeWildInfo
                        // are assigned one by one on every iteration, so after the loop they all
                        // come from the last node.
                        m_ChangeWildInfo.id = int.Parse(_xmlNodeList[i].Attributes["id"].Value);
                        if (_xmlNodeList[i].Attributes["active"] != null)
                        {
                            m_ChangeWildInfo.active = _xmlNodeList[i].Attributes["active"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.active = string.Empty;
                        }
                        // shootOffset is read only when shoot is present, and then it is required;
                        // without shoot, both are set to empty.
                        if (_xmlNodeList[i].Attributes["shoot"] != null)
                        {
                            m_ChangeWildInfo.shoot = _xmlNodeList[i].Attributes["shoot"].Value;
                            m_ChangeWildInfo.shootOffset = _xmlNodeList[i].Attributes["shootOffset"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shoot = string.Empty;
                            m_ChangeWildInfo.shootOffset = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["shootBoom"] != null)
                        {
                            m_ChangeWildInfo.shootBoom = _xmlNodeList[i].Attributes["shootBoom"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shootBoom = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["shootThree"] != null)
                        {
                            m_ChangeWildInfo.shootThree = _xmlNodeList[i].Attributes["shootThree"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.shootThree = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["wonderlandSpc"] != null)
                        {
                            m_ChangeWildInfo.WonderlandSpc = _xmlNodeList[i].Attributes["wonderlandSpc"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.WonderlandSpc = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["freeSpinWild"] != null)
                        {
                            m_ChangeWildInfo.FreeSpinWild = _xmlNodeList[i].Attributes["freeSpinWild"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.FreeSpinWild = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["play"] != null)
                        {
                            m_ChangeWildInfo.Play = _xmlNodeList[i].Attributes["play"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.Play = string.Empty;
                        }
                        // The XML attribute ChangeWildEffNum fills the CollectEffNum field, and
                        // FristChangeWildEffNum fills FristCollectEffNum; both stay strings.
                        if (_xmlNodeList[i].Attributes["ChangeWildEffNum"] != null)
                        {
                            m_ChangeWildInfo.CollectEffNum = _xmlNodeList[i].Attributes["ChangeWildEffNum"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.CollectEffNum = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["FristChangeWildEffNum"] != null)
                        {
                            m_ChangeWildInfo.FristCollectEffNum = _xmlNodeList[i].Attributes["FristChangeWildEffNum"].Value;
                        }
                        else
                        {
                            m_ChangeWildInfo.FristCollectEffNum = string.Empty;
                        }
                    }
                }
                else
                {
                    m_ChangeWildInfo.id = 0;
                    m_ChangeWildInfo.active = string.Empty;
                    m_ChangeWildInfo.shoot = string.Empty;
                    m_ChangeWildInfo.shootOffset = string.Empty;
                    m_ChangeWildInfo.shootBoom = string.Empty;
                    m_ChangeWildInfo.shootThree = string.Empty;
                    m_ChangeWildInfo.WonderlandSpc = string.Empty;
                    m_ChangeWildInfo.FreeSpinWild = string.Empty;
                    m_ChangeWildInfo.Play = string.Empty;
                    m_ChangeWildInfo.FristCollectEffNum = string.Empty;
                }
            }
            else
            {
                m_ChangeWildInfo.id = 0;
                m_ChangeWildInfo.active = string.Empty;
                m_ChangeWildInfo.shoot = string.Empty;
                m_ChangeWildInfo.shootOffset = string.Empty;
                m_ChangeWildInfo.shootBoom = string.Empty;
                m_ChangeWildInfo.shootThree = string.Empty;
                m_ChangeWildInfo.WonderlandSpc = string.Empty;
                m_ChangeWildInfo.FreeSpinWild = string.Empty;
                m_ChangeWildInfo.Play = string.Empty;
                m_ChangeWildInfo.FristCollectEffNum = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/RankWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        if (_xmlNodeList[i].Attributes["id"] != null)
                        {
                            // RankWild attributes are all optional. id defaults to 0, while the
                            // two effect values default to -1, so a parsed 0 is distinct from a
                            // missing attribute.
                            m_ChangeWildInfo2.id = int.Parse(_xmlNodeList[i].Attributes["id"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.id = 0;
                        }
                        if (_xmlNodeList[i].Attributes["RankWildType"] != null)
                        {
                            // RankWildType fills ChangeWildEff and RankWildFree fills
                            // ChangeWildFree, both parsed as integers in the current culture.
                            m_ChangeWildInfo2.ChangeWildEff = int.Parse(_xmlNodeList[i].Attributes["RankWildType"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.ChangeWildEff = -1;
                        }
                        if (_xmlNodeList[i].Attributes["RankWildFree"] != null)
                        {
                            m_ChangeWildInfo2.ChangeWildFree = int.Parse(_xmlNodeList[i].Attributes["RankWildFree"].Value);
                        }
                        else
                        {
                            m_ChangeWildInfo2.ChangeWildFree = -1;
                        }
                    }
                }
                else
                {
                    m_ChangeWildInfo2.id = 0;
                    m_ChangeWildInfo2.ChangeWildEff = -1;
                    m_ChangeWildInfo2.ChangeWildFree = -1;
                }
            }
            else
            {
                m_ChangeWildInfo2.id = 0;
                m_ChangeWildInfo2.ChangeWildEff = -1;
                m_ChangeWildInfo2.ChangeWildFree = -1;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BigRankWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // BigRankWild is kept as text; the last node wins.
                        V_BigRankWild = _xmlNodeList[i].Attributes["BigRankWild"].Value;
                    }
                }
                else
                {
                    V_BigRankWild = string.Empty;
                }
            }
            else
            {
                V_BigRankWild = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ShowSpec");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // img is required on each ShowSpec node, and the last one wins.
                        V_SpecShowImg = _xmlNodeList[i].Attributes["img"].Value;
                        if (_xmlNodeList[i].Attributes["transparent"] != null)
                        {
                            // Parsed with the invariant culture. For example, "0.5" is read as half.
                            V_SpecShowTransparent = float.Parse(_xmlNodeList[i].Attributes["transparent"].Value, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // Without a transparent attribute the value is 1, the same default
                            // used when no ShowSpec node exists.
                            V_SpecShowTransparent = 1;
                        }
                       
                    }
                }
                else
                {
                    V_SpecShowImg = string.Empty;
                    V_SpecShowTransparent = 1;
                }
            }
            else
            {
                V_SpecShowImg = string.Empty;
                V_SpecShowTransparent = 1;
            }


            _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeSpinAlert");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // start, startPos1, startPos2, end, endPos1, endPos2 and endPos3 are
                        // required; only startPos3 is optional. Positions are stored as the raw
                        // attribute text without parsing.
                        V_FreeSpinStartBg = _xmlNodeList[i].Attributes["start"].Value;
                        V_FreeSpinStartPosNum = _xmlNodeList[i].Attributes["startPos1"].Value;
                        V_FreeSpinStartPosButton = _xmlNodeList[i].Attributes["startPos2"].Value;
                        if (_xmlNodeList[i].Attributes["startPos3"] != null)
                        {
                            V_FreeSpinStartPosLab = _xmlNodeList[i].Attributes["startPos3"].Value;
                        }
                        else
                        {
                            V_FreeSpinStartPosLab = string.Empty;
                        }  
                        V_FreeSpinEndBg = _xmlNodeList[i].Attributes["end"].Value;
                        V_FreeSpinEndPosNum = _xmlNodeList[i].Attributes["endPos1"].Value;
                        V_FreeSpinEndPosCoin = _xmlNodeList[i].Attributes["endPos2"].Value;
                        V_FreeSpinEndPosButton = _xmlNodeList[i].Attributes["endPos3"].Value;
                    }
                }
                else
                {
                    V_FreeSpinStartBg = string.Empty;
                    V_FreeSpinStartPosNum = string.Empty;
                    V_FreeSpinStartPosButton = string.Empty;
                    V_FreeSpinStartPosLab = string.Empty;
                    V_FreeSpinEndBg = string.Empty;
                    V_FreeSpinEndPosNum = string.Empty;
                    V_FreeSpinEndPosCoin = string.Empty;
                    V_FreeSpinEndPosButton = string.Empty;
                }
            }
            else
            {
                V_FreeSpinStartBg = string.Empty;
                V_FreeSpinStartPosNum = string.Empty;
                V_FreeSpinStartPosButton = string.Empty;
                V_FreeSpinStartPosLab = string.Empty;
                V_FreeSpinEndBg = string.Empty;
                V_FreeSpinEndPosNum = string.Empty;
                V_FreeSpinEndPosCoin = string.Empty;
                V_FreeSpinEndPosButton = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeSpinRetrigger");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // FreeSpinRetrigger reuses the attribute names start and startPos1 from
                        // FreeSpinAlert but feeds its own fields; closeRetrigger is optional.
                        V_FreeSpinRetrigger = _xmlNodeList[i].Attributes["start"].Value;
                        V_FreeSpinRetriggerNum = _xmlNodeList[i].Attributes["startPos1"].Value;
                        if (_xmlNodeList[i].Attributes["closeRetrigger"] != null)
                        {
                            V_FreeSpinRetriggerClose = _xmlNodeList[i].Attributes["closeRetrigger"].Value;
                        }
                        else
                        {
                            V_FreeSpinRetriggerClose = string.Empty;
                        }
                    }
                }
                else
                {
                    V_FreeSpinRetrigger = string.Empty;
                    V_FreeSpinRetriggerNum = string.Empty;
                    V_FreeSpinRetriggerClose = string.Empty;
                }
            }
            else
            {
                V_FreeSpinRetrigger = string.Empty;
                V_FreeSpinRetriggerNum = string.Empty;
                V_FreeSpinRetriggerClose = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Comb2x2");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Comb2x2 and Comb3x3 both read an attribute named Anim and fill the two
                        // fields of m_CombAnimInfo separately.
                        m_CombAnimInfo.Same2x2 = _xmlNodeList[i].Attributes["Anim"].Value;
                    }
                }
                else
                {
                    m_CombAnimInfo.Same2x2 = string.Empty;
                }
            }
            else
            {
                m_CombAnimInfo.Same2x2 = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Comb3x3");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        m_CombAnimInfo.Same3x3 = _xmlNodeList[i].Attributes["Anim"].Value;
                    }
                }
                else
                {
                    m_CombAnimInfo.Same3x3 = string.Empty;
                }
            }
            else
            {
                m_CombAnimInfo.Same3x3 = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BigAdmin3_3");
            // Both key lists are cleared before the query, so a missing section leaves them empty.
            // bigAdminId is required and bigEffId optional, so the lists can differ in length:
            // nodes (1, 10), (2, none), (3, 30) give [1, 2, 3] and [10, 30].
            m_BigIconAdminInfoKeys.Clear();
            m_BigIconAdminIndexKeys.Clear();
            if (_xmlNodeList != null && _xmlNodeList.Count > 0)
            {
                for (int i = 0; i < _xmlNodeList.Count; i++)
                {
                    m_BigIconAdminInfoKeys.Add(int.Parse(_xmlNodeList[i].Attributes["bigAdminId"].Value));
                    if (_xmlNodeList[i].Attributes["bigEffId"]!=null)
                    {
                        m_BigIconAdminIndexKeys.Add(int.Parse(_xmlNodeList[i].Attributes["bigEffId"].Value));
                    }
                }
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BigAdmin3_3Type");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // bigAdmin3_3Type is kept as text; the last node wins.
                        m_BigIconAdminEffType = _xmlNodeList[i].Attributes["bigAdmin3_3Type"].Value;
                    }
                }
                else
                {
                    m_BigIconAdminEffType = string.Empty;
                }
            }
            else
            {
                m_BigIconAdminEffType = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/CombMovie");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // Movie, rim and Audio are all required and are read from the same node.
                        V_CombMovie = _xmlNodeList[i].Attributes["Movie"].Value;
                        V_CombMovieRim = _xmlNodeList[i].Attributes["rim"].Value;
                        V_AudioMovie = _xmlNodeList[i].Attributes["Audio"].Value;
                    }
                }
                else
                {
                    V_CombMovie = string.Empty;
                    V_CombMovieRim = string.Empty;
                    V_AudioMovie = string.Empty;
                }
            }
            else
            {
                V_CombMovie = string.Empty;
                V_CombMovieRim = string.Empty;
                V_AudioMovie = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/GameBack");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // movie fills V_SlotsBackMovie.
                        V_SlotsBackMovie = _xmlNodeList[i].Attributes["movie"].Value;
                    }
                }
                else
                {
                    V_SlotsBackMovie = string.Empty;
                }
            }
            else
            {
                V_SlotsBackMovie = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/LockWild");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // As with SlotPanel, the integer is cast to EM_LockWildType without a
                        // range check; None is the default.
                        V_LockWildType = (EM_LockWildType)int.Parse(_xmlNodeList[i].Attributes["wildStyle"].Value);
                    }
                }
                else
                {
                    V_LockWildType = EM_LockWildType.None;
                }
            }
            else
            {
                V_LockWildType = EM_LockWildType.None;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BGMusic");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // music and freeSpin are both required.
                        V_BGSound = _xmlNodeList[i].Attributes["music"].Value;
                        V_BGFreeSound = _xmlNodeList[i].Attributes["freeSpin"].Value;
                    }
                }
                else
                {
                    V_BGSound = string.Empty;
                    V_BGFreeSound = string.Empty;
                }
            }
            else
            {
                V_BGSound = string.Empty;
                V_BGFreeSound = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/WinMusic");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // The win attribute fills V_NoWin.
                        V_NoWin = _xmlNodeList[i].Attributes["win"].Value;
                    }
                }
                else
                {
                    V_NoWin = string.Empty;
                }
            }
            else
            {
                V_NoWin = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeNotLongIcon");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // freeNotLongIcon fills V_FreeNotLongIcon.
                        V_FreeNotLongIcon = _xmlNodeList[i].Attributes["freeNotLongIcon"].Value;
                    }
                }
                else
                {
                    V_FreeNotLongIcon = string.Empty;
                }
            }
            else
            {
                V_FreeNotLongIcon = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/SpinBonus");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // spinbonus is required, but spinbonusSound, Main, Anim and Btn have no
                        // else branch, so a node lacking one leaves that field with its earlier
                        // value. All five are emptied only when no SpinBonus node exists.
                        V_SpinBonus = _xmlNodeList[i].Attributes["spinbonus"].Value;
                        if (_xmlNodeList[i].Attributes["spinbonusSound"] != null)
                        {
                            V_SpinBonus2 = _xmlNodeList[i].Attributes["spinbonusSound"].Value;
                        }
                        if (_xmlNodeList[i].Attributes["Main"] != null)
                        {
                            V_SpinBonusMain = _xmlNodeList[i].Attributes["Main"].Value;
                        }
                        if (_xmlNodeList[i].Attributes["Anim"] != null)
                        {
                            V_SpinBonusAnim = _xmlNodeList[i].Attributes["Anim"].Value;
                        }
                        if (_xmlNodeList[i].Attributes["Btn"] != null)
                        {
                            V_SpinBonusBtn = _xmlNodeList[i].Attributes["Btn"].Value;
                        }
                    }
                }
                else
                {
                    V_SpinBonus = string.Empty;
                    V_SpinBonus2 = string.Empty;
                    V_SpinBonusMain = string.Empty;
                    V_SpinBonusAnim = string.Empty;
                    V_SpinBonusBtn = string.Empty;
                }
            }
            else
            {
                V_SpinBonus = string.Empty;
                V_SpinBonus2 = string.Empty;
                V_SpinBonusMain = string.Empty;
                V_SpinBonusAnim = string.Empty;
                V_SpinBonusBtn = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/EnterSound");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // enterSound is required on each EnterSound node.
                        V_EnterSound = _xmlNodeList[i].Attributes["enterSound"].Value;
                    }
                }
                else
                {
                    V_EnterSound = string.Empty;
                }
            }
            else
            {
                V_EnterSound = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/MiniGameType");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // MiniGameType is kept as text; the last node wins.
                        V_MiniGameType = _xmlNodeList[i].Attributes["MiniGameType"].Value;
                    }
                }
                else
                {
                    V_MiniGameType = string.Empty;
                }
            }
            else
            {
                V_MiniGameType = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Mulitiply");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // mulitiply is required on each Mulitiply node and is kept as text.
                        V_Mulitiply = _xmlNodeList[i].Attributes["mulitiply"].Value;
                    }
                }
                else
                {
                    V_Mulitiply = string.Empty;
                }
            }
            else
            {
                V_Mulitiply = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/Clone");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        V_Clone = _xmlNodeList[i].Attributes["clone"].Value;
                    }
                }
                else
                {
                    V_Clone = string.Empty;
                }
            }
            else
            {
                V_Clone = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ChangeIcon");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // changeIcon fills V_FreeSpinIconName.
                        V_FreeSpinIconName = _xmlNodeList[i].Attributes["changeIcon"].Value;
                    }
                }
                else
                {
                    V_FreeSpinIconName = string.Empty;
                }
            }
            else
            {
                V_FreeSpinIconName = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ScattarExtra");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        V_ScattarExtra = _xmlNodeList[i].Attributes["scattarExtra"].Value;
                    }
                }
                else
                {
                    V_ScattarExtra = string.Empty;
                }
            }
            else
            {
                V_ScattarExtra = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ChangeBG");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // freeSpin fills V_FreeSpinResName, and the next section's freeSpinEff
                        // fills V_FreeSpinResNameEff.
                        V_FreeSpinResName = _xmlNodeList[i].Attributes["freeSpin"].Value;
                    }
                }
                else
                {
                    V_FreeSpinResName = string.Empty;
                }
            }
            else
            {
                V_FreeSpinResName = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ChangeBGEff");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        V_FreeSpinResNameEff = _xmlNodeList[i].Attributes["freeSpinEff"].Value;
                    }
                }
                else
                {
                    V_FreeSpinResNameEff = string.Empty;
                }
            }
            else
            {
                V_FreeSpinResNameEff = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/ChangeBGEffOnce");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        // All four attributes are optional, and each falls back to empty on its
                        // own. The Once and After values are written to the log through LogError
                        // with a label when present.
                        if (_xmlNodeList[i].Attributes["freeSpinEffOnce"] != null)
                        {
                            V_FreeSpinResNameEffOnce = _xmlNodeList[i].Attributes["freeSpinEffOnce"].Value;
                            Debuger.LogError("FreeSpin动画序号："+V_FreeSpinResNameEffOnce);
                        }
                        else
                        {
                            V_FreeSpinResNameEffOnce = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["freeSpinEffAfter"] != null)
                        {
                            V_FreeSpinResNameEffAfter = _xmlNodeList[i].Attributes["freeSpinEffAfter"].Value;
                            Debuger.LogError("FreeSpinAfter动画序号："+V_FreeSpinResNameEffAfter);
                        }
                        else
                        {
                            V_FreeSpinResNameEffAfter = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["freeSpinEffOnceOld"] != null)
                        {
                            V_FreeSpinResNameEffOnceOld = _xmlNodeList[i].Attributes["freeSpinEffOnceOld"].Value;
                        }
                        else
                        {
                            V_FreeSpinResNameEffOnceOld = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["miniGameEffOnce"] != null)
                        {
                            V_MiniGameNameEffOnce = _xmlNodeList[i].Attributes["miniGameEffOnce"].Value;
                        }
                        else
                        {
                            V_MiniGameNameEffOnce = string.Empty;
                        }
                    }
                }
                else
                {
                    V_FreeSpinResNameEffOnce = string.Empty;
                    V_MiniGameNameEffOnce = string.Empty;
                    V_FreeSpinResNameEffOnceOld = string.Empty;
                    V_FreeSpinResNameEffAfter = string.Empty;

                }
            }
            else
            {
                V_FreeSpinResNameEffOnce = string.Empty;
                V_MiniGameNameEffOnce = string.Empty;
                V_FreeSpinResNameEffOnceOld = string.Empty;
                V_FreeSpinResNameEffAfter = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/BoxAnim");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        if (_xmlNodeList[i].Attributes["boxAnim"] != null)
                        {
                            // boxAnim is parsed as an integer with 0 as its default, and the
                            // parsed value is logged; boxAnimNew stays text.
                            V_BoxAnimType = int.Parse(_xmlNodeList[i].Attributes["boxAnim"].Value);
                            Debuger.Log("V_BoxAnimType" + V_BoxAnimType);
                        }
                        else
                        {
                            V_BoxAnimType = 0;
                        }

                        if (_xmlNodeList[i].Attributes["boxAnimNew"] != null)
                        {
                            V_BoxAnimTypeNew = _xmlNodeList[i].Attributes["boxAnimNew"].Value;
                        }
                        else
                        {
                            V_BoxAnimTypeNew = string.Empty;
                        }
                    }
                }
                else
                {
                    V_BoxAnimType = 0;
                    V_BoxAnimTypeNew = string.Empty;
                }
            }
            else
            {
                V_BoxAnimType = 0;
                V_BoxAnimTypeNew = string.Empty;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/StandWildLock");
            if (_xmlNodeList != null)
            {
                // The flag is preset to false whenever the query returns a list, then set only
                // from nodes that carry standWildLock. It is true exactly when the number parses
                // to 0: "0" gives true, while "1" or "2" gives false.
                V_StandWildLock = false;
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        if (_xmlNodeList[i].Attributes["standWildLock"] != null)
                        {
                            V_StandWildLock = int.Parse(_xmlNodeList[i].Attributes["standWildLock"].Value) == 0;
                        }
                    }
                }
            }
            else
            {
                V_StandWildLock = false;
            }

            _xmlNodeList = m_xmlDoc.SelectNodes("root/StandWild");
            if (_xmlNodeList != null)
            {
                // All eight names are cleared first, so with one node the second set stays empty.
                V_ZeroResName = string.Empty;
                V_OneResName = string.Empty;
                V_TwoResName = string.Empty;
                V_LoopResName = string.Empty;
                V_ZeroResName1 = string.Empty;
                V_OneResName1 = string.Empty;
                V_TwoResName1 = string.Empty;
                V_LoopResName1 = string.Empty;

                if (_xmlNodeList.Count > 0)
                {
                    // A single StandWild node fills only the first set; its active0, active1,
                    // active2 and loop attributes are required.
                    if (_xmlNodeList.Count == 1)
                    {
                        V_ZeroResName = _xmlNodeList[0].Attributes["active0"].Value;
                        V_OneResName = _xmlNodeList[0].Attributes["active1"].Value;
                        V_TwoResName = _xmlNodeList[0].Attributes["active2"].Value;
                        V_LoopResName = _xmlNodeList[0].Attributes["loop"].Value;
                    }
                    else 
                    {
                        // With two or more nodes, the first two fill the two sets in document
                        // order, and any further nodes are ignored.
                        V_ZeroResName = _xmlNodeList[0].Attributes["active0"].Value;
                        V_OneResName = _xmlNodeList[0].Attributes["active1"].Value;
                        V_TwoResName = _xmlNodeList[0].Attributes["active2"].Value;
                        V_LoopResName = _xmlNodeList[0].Attributes["loop"].Value;

                        V_ZeroResName1 = _xmlNodeList[1].Attributes["active0"].Value;
                        V_OneResName1 = _xmlNodeList[1].Attributes["active1"].Value;
                        V_TwoResName1 = _xmlNodeList[1].Attributes["active2"].Value;
                        V_LoopResName1 = _xmlNodeList[1].Attributes["loop"].Value;
                    }
                }
                else
                {
                    V_ZeroResName = string.Empty;
                    V_OneResName = string.Empty;
                    V_TwoResName = string.Empty;
                    V_LoopResName = string.Empty;
                    V_ZeroResName1 = string.Empty;
                    V_OneResName1 = string.Empty;
                    V_TwoResName1 = string.Empty;
                    V_LoopResName1 = string.Empty;
                }
            }
            else
            {
                V_ZeroResName = string.Empty;
                V_OneResName = string.Empty;
                V_TwoResName = string.Empty;
                V_LoopResName = string.Empty;
                V_ZeroResName1 = string.Empty;
                V_OneResName1 = string.Empty;
                V_TwoResName1 = string.Empty;
                V_LoopResName1 = string.Empty;
            }
            // The block opened by this null check also contains every section from NoBonusSpeed
            // down to KillTBbiankuang, so those sections run only when this query returns a list.
            // There is no else branch for a null list here. In that case the speed-up fields and
            // all those later fields keep their previous values.
            _xmlNodeList = m_xmlDoc.SelectNodes("root/SpeedUp");
            if (_xmlNodeList != null)
            {
                if (_xmlNodeList.Count > 0)
                {
                    for (int i = 0; i < _xmlNodeList.Count; i++)
                    {
                        if (_xmlNodeList[i].Attributes["speedUp"] != null)
                        {
                            V_SpeedUpAnimName = _xmlNodeList[i].Attributes["speedUp"].Value;
                        }
                        else
                        {
                            V_SpeedUpAnimName = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["speedSound"] != null)
                        {
                            V_SpeedUpSoundName=_xmlNodeList[i].Attributes["speedSound"].Value;
                        }
                        else
                        {
                            V_SpeedUpSoundName = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["speedFiveSound"] != null)
                        {
                            V_SpeedFiveSoundName = _xmlNodeList[i].Attributes["speedFiveSound"].Value;
                        }
                        else
                        {
                            V_SpeedFiveSoundName = string.Empty;
                        }
                        // ScattarNum is kept as text, with the string "0" as its default.
                        if (_xmlNodeList[i].Attributes["ScattarNum"]!=null)
                        {
                            V_SpeedScattarNum = _xmlNodeList[i].Attributes["ScattarNum"].Value;
                         }
                        else
                        {
                            V_SpeedScattarNum = "0";
                        }
                        if (_xmlNodeList[i].Attributes["speedUpType"] != null)
                        {
                            V_SpeedUpType= _xmlNodeList[i].Attributes["speedUpType"].Value;
                        }
                        else
                        {
                            V_SpeedUpType = string.Empty;
                        }
                        // firstSpeedUp, firstSpeedUp2 and firstSpeedUpNew are separate optional
                        // attributes, each defaulting to empty on its own.
                        if (_xmlNodeList[i].Attributes["firstSpeedUp"]!=null)
                        {
                            V_FirstSpeedUpAnimName = _xmlNodeList[i].Attributes["firstSpeedUp"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimName = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["firstSpeedUp2"] != null)
                        {
                            V_FirstSpeedUpAnimName2 = _xmlNodeList[i].Attributes["firstSpeedUp2"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimName2 = string.Empty;
                        }
                        if (_xmlNodeList[i].Attributes["firstSpeedUpNew"] != null)
                        {
                            V_FirstSpeedUpAnimNameNew = _xmlNodeList[i].Attributes["firstSpeedUpNew"].Value;
                        }
                        else
                        {
                            V_FirstSpeedUpAnimNameNew = string.Empty;
                        }
                    }
                }
                else
                {
                    V_SpeedUpAnimName = string.Empty;
                    V_SpeedUpSoundName = string.Empty;
                    V_SpeedFiveSoundName = string.Empty;
                    V_SpeedScattarNum = "0";
                    V_SpeedUpType = string.Empty;
                    V_FirstSpeedUpAnimName = string.Empty;
                    V_FirstSpeedUpAnimName2 = string.Empty;
                    V_FirstSpeedUpAnimNameNew = string.Empty;
                }
                // NoBonusSpeed has no else branch for a null list, so the field keeps its previous
                // value then; zero nodes still empty it.
                _xmlNodeList = m_xmlDoc.SelectNodes("root/NoBonusSpeed");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            if (_xmlNodeList[i].Attributes["noBonusSpeed"] != null)
                            {
                                V_NoBonusSpeed = _xmlNodeList[i].Attributes["noBonusSpeed"].Value;
                            }
                            else
                            {
                                V_NoBonusSpeed = string.Empty;
                            }
                        }
                    }
                    else
                    {
                        V_NoBonusSpeed = string.Empty;
                    }
                }

                _xmlNodeList = m_xmlDoc.SelectNodes("root/OnceJackPotBar");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            if (_xmlNodeList[i].Attributes["onceJackPotBar"]!=null)
                            {
                                // onceJackPotBar is optional and parsed as an integer, with 0 as
                                // its default.
                                OnceJackPotBarOpen = int.Parse(_xmlNodeList[i].Attributes["onceJackPotBar"].Value);
                            }
                            else
                            {
                                OnceJackPotBarOpen = 0;
                            }
                            // CollectEffNum here overwrites any CollectEff set by ALLTopCollect
                            // above, and CollectChangeWild below can overwrite it again.
                            if (_xmlNodeList[i].Attributes["CollectEffNum"] != null)
                            {
                                CollectEff = int.Parse(_xmlNodeList[i].Attributes["CollectEffNum"].Value);
                            }
                        }
                    }
                    else
                    {
                        OnceJackPotBarOpen = 0;
                    }
                }
                else
                {
                    OnceJackPotBarOpen = 0;
                }

                _xmlNodeList = m_xmlDoc.SelectNodes("root/CollectChangeWild");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            if (_xmlNodeList[i].Attributes["CollectTitleNum"] != null)
                            {
                                // CollectTitleNum is optional, with 0 as its default.
                                CollectTitle = int.Parse(_xmlNodeList[i].Attributes["CollectTitleNum"].Value);
                            }
                            else
                            {
                                CollectTitle = 0;
                            }
                            // This is the last of the three places in the method that assign
                            // CollectEff, so a CollectEffNum here has the final say.
                            if (_xmlNodeList[i].Attributes["CollectEffNum"] != null)
                            {
                                CollectEff = int.Parse(_xmlNodeList[i].Attributes["CollectEffNum"].Value);
                            }
                        }
                    }
                    else
                    {
                        CollectTitle = 0;
                    }
                }
                else
                {
                    CollectTitle = 0;
                }

                _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeSpinChange");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            if (_xmlNodeList[i].Attributes["FreeSpinChangeNum"] != null)
                            {
                                // FreeSpinChangeNum fills FreeSpinChangeTitle and defaults to 0.
                                FreeSpinChangeTitle = int.Parse(_xmlNodeList[i].Attributes["FreeSpinChangeNum"].Value);
                            }
                            else
                            {
                                FreeSpinChangeTitle = 0;
                            }
                        }
                    }
                    else
                    {
                        FreeSpinChangeTitle = 0;
                    }
                }
                else
                {
                    FreeSpinChangeTitle = 0;
                }

                _xmlNodeList = m_xmlDoc.SelectNodes("root/FreeSpinPos");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            if (_xmlNodeList[i].Attributes["FreeSpinPosX"] != null)
                            {
                                // X and Y are parsed independently, each 0 when missing, so a node
                                // with only FreeSpinPosY="40" gives (0, 40).
                                FreeSpinPosX = int.Parse(_xmlNodeList[i].Attributes["FreeSpinPosX"].Value);
                            }
                            else
                            {
                                FreeSpinPosX = 0;
                            }
                            if (_xmlNodeList[i].Attributes["FreeSpinPosY"] != null)
                            {
                                FreeSpinPosY = int.Parse(_xmlNodeList[i].Attributes["FreeSpinPosY"].Value);
                            }
                            else
                            {
                                FreeSpinPosY = 0;
                            }
                        }
                    }
                    else
                    {
                        FreeSpinPosX = 0;
                        FreeSpinPosY = 0;
                    }
                }
                else
                {
                    FreeSpinPosX = 0;
                    FreeSpinPosY = 0;
                }

                _xmlNodeList = m_xmlDoc.SelectNodes("root/WildCircleAnim");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            if (_xmlNodeList[i].Attributes["CircleAnim"] != null)
                            {
                                // CircleAnim is an optional integer with 0 as its default.
                                CircleAnim = int.Parse(_xmlNodeList[i].Attributes["CircleAnim"].Value);
                            }
                            else
                            {
                                CircleAnim = 0;
                            }
                            
                        }
                    }
                    else
                    {
                        CircleAnim = 0;
                    }
                }
                else
                {
                    CircleAnim = 0;
                }

                _xmlNodeList = m_xmlDoc.SelectNodes("root/OnceSingleWILDAmin");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            // onceSingleWILDAmin is required, and, as with wildFreeSpin, only the
                            // exact text "true" sets the flag.
                            if (_xmlNodeList[i].Attributes["onceSingleWILDAmin"].Value == "true")
                            {
                                m_OnceSingleWILD = true;
                            }
                            else
                            {
                                m_OnceSingleWILD = false;
                            }
                        }
                    }
                    else
                    {
                        m_OnceSingleWILD = false;
                    }
                }
                else
                {
                    m_OnceSingleWILD = false;
                }

                _xmlNodeList = m_xmlDoc.SelectNodes("root/KillTBbiankuang");
                if (_xmlNodeList != null)
                {
                    if (_xmlNodeList.Count > 0)
                    {
                        for (int i = 0; i < _xmlNodeList.Count; i++)
                        {
                            // killTBbiankuang is required on each node and uses the same exact
                            // "true" test.
                            if (_xmlNodeList[i].Attributes["killTBbiankuang"].Value == "true")
                            {
                                m_KillTBbiankuang = true;
                            }
                            else
                            {
                                m_KillTBbiankuang = false;
                            }
                        }
                    }
                    else
                    {
                        m_KillTBbiankuang = false;
                    }
                }
                else
                {
                    m_KillTBbiankuang = false;
                }
            }
        }
        else
        {
            // Reached only when the pack returned no SlotsSet text. Every section above is
            // skipped, so apart from the two fields cleared at the start, the values left behind
            // depend on ResetSpecRuleVal.
            ResetSpecRuleVal();
        }
    }
}
