#define RELEASE
using System;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;


public class RaceDB:DataBase
{
    public Dictionary<int, RankInfo> m_AllGetRewardInfo = new Dictionary<int, RankInfo>();

    private Dictionary<int, RankInfo> m_nearPopInfo = new Dictionary<int, RankInfo>();

    private Dictionary<int, HistoryInfo> m_HistoryInfo = new Dictionary<int, HistoryInfo>();

    private RaceInfo m_raceInfo = new RaceInfo();

    private List<RaceEndInfo> m_raceEndInfo = new List<RaceEndInfo>();

    private string m_RaceLevel = string.Empty;

    private XmlDocument m_xmlDoc = new XmlDocument();

    private bool m_isOpenRace;

    private bool m_isJustEndRace;

    private int m_RaceRankNum = 9999999;

    private GameObject LoadForSpinObj;

    private bool m_IfSendMeResule;

    public string M_RandomActivityType = string.Empty;

    public RaceDB()
    {
        m_xmlDoc.XmlResolver = null;
        return;
    }

    public override void F_InitData()
    {
        return;
    }

    protected override void CheckAllDataReal()
    {
        return;
    }

    public override void F_GetGameDataFromServer()
    {
        return;
    }

    public override void F_ReSetData()
    {
        return;
    }

    public int V_RaceRankNum
    {
        get
        {
            return m_RaceRankNum;
        }
        set
        {
            m_RaceRankNum = value;
            return;
        }
    }

    public bool V_IfSendMeResule
    {
        get
        {
            return m_IfSendMeResule;
        }
        set
        {
            m_IfSendMeResule = value;
            return;
        }
    }

    public bool V_IsOpenRace
    {
        get
        {
            return m_isOpenRace;
        }
        set
        {
            m_isOpenRace = value;
            return;
        }
    }

    public int V_GetHistoryNum
    {
        get
        {
            return m_HistoryInfo.Count;
        }
    }

    public int V_GetReawardNum
    {
        get
        {
            return m_AllGetRewardInfo.Count;
        }
    }

    public int V_GetRankRewardNum
    {
        get
        {
            if (m_raceEndInfo.Count > 0)
            {
                return m_raceEndInfo[0].AllGetRank.Count;
            }
            return 0;
        }
    }

    public string V_RaceLevel
    {
        get
        {
            return this.m_RaceLevel;
        }
    }

    public RaceInfo V_GetRaceInfo
    {
        get
        {
            return m_raceInfo;
        }
    }

    public RaceEndInfo V_GetRaceEndInfo
    {
        get
        {
            if (m_raceEndInfo.Count > 0)
            {
                return m_raceEndInfo[0];
            }
            else
                return null;
        }
    }

    public bool V_JustEndRace
    {
        get
        {
            if (m_isJustEndRace)
            {
                m_isJustEndRace = false;
                return true;
            }
            return false;
        }
        set
        {
            m_isJustEndRace = value;
            return;
        }
    }

    public bool V_HasRankBonus()
    {
        if (m_raceEndInfo.Count > 0 && m_raceEndInfo[0].m_isHaveRankBonus)
        {
            return true;
        }

        return false;
    }

    public void DeleteOneRace()
    {
        if (m_raceEndInfo.Count > 0)
        {
            m_raceEndInfo.RemoveAt(0);
        }

        return;
    }

    public bool V_isOnlyRank
    {
        get
        {
            if (m_raceEndInfo.Count > 0 && m_raceEndInfo[0].m_isOnlyRank)
            {
                return true;
            }
            return false;
        }
    }

    public bool V_GetRankBonus
    {
        get
        {
            if (m_raceEndInfo.Count > 0 && m_raceEndInfo[0].m_getRankBonus)
            {
                return true;
            }
            return false;
        }
        set
        {
            if (m_raceEndInfo.Count > 0)
            {

                m_raceEndInfo[0].m_getRankBonus = value;
            }
            return;
        }
    }

    public void F_GetRaceInfoStart()
    {
    }

    private void RaceInfo_CallBack2(string xml)
    {
        if (xml == "<root></root>")
        {
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }

            return;
        }
#if RELEASE
        Debuger.Log("比赛结果：" + xml);
#endif
        this.m_xmlDoc.LoadXml(xml);
        XmlNode _tmpNode = m_xmlDoc.SelectSingleNode("result");
        if (_tmpNode != null)
        {
            this.m_raceInfo.m_RaceId = _tmpNode.Attributes["tid"].Value;
            if (m_raceInfo.m_RaceId != "0")
            {
                this.m_raceInfo.m_raceLenth = int.Parse(_tmpNode.Attributes["times"].Value);
                this.m_raceInfo.m_endLenth = int.Parse(_tmpNode.Attributes["time"].Value);
                this.m_raceInfo.m_PopNum = int.Parse(_tmpNode.Attributes["players"].Value);
                this.m_raceInfo.m_poolNum = _tmpNode.Attributes["pool"].Value;

                int vipBonusMul = 0;
                if (_tmpNode.Attributes["vipbonus"] != null)
                {
                    vipBonusMul = int.Parse(_tmpNode.Attributes["vipbonus"].Value);
                }
                else
                {
                    vipBonusMul = 0;
                }
                this.m_nearPopInfo.Clear();
                if (_tmpNode.Attributes["rank"] != null)
                {
                    if (string.IsNullOrEmpty(_tmpNode.Attributes["rank"].Value))
                    {
                        Debug.LogError("比赛排名信息为空");
                    }
                    else
                    {
                        string[] _tmpPopInfos = _tmpNode.Attributes["rank"].Value.Split('|');

                        for (int i = 0; i < _tmpPopInfos.Length; i++)
                        {
                            string[] _tmpPopInfo = _tmpPopInfos[i].Split(',');

                            RankInfo _NewInfo = new RankInfo();
                            _NewInfo.FBID = _tmpPopInfo[0];
                            _NewInfo.rank = _tmpPopInfo[1];
                            _NewInfo.pts = _tmpPopInfo[2];
                            _NewInfo.Nick = _tmpPopInfo[3];
                            _NewInfo.UserId = _tmpPopInfo[4];
                            _NewInfo.Multiply = vipBonusMul;
                            _NewInfo.VipLv = int.Parse(_tmpPopInfo[5]);
                            if (_tmpPopInfo.Length > 6)
                                _NewInfo.avatar = _tmpPopInfo[6];
                            else
                                _NewInfo.avatar = "0";
                            this.m_nearPopInfo.Add(i, _NewInfo);
                        }
                    }


                }

                if (_tmpNode.Attributes["winplayers"] != null)
                {
                    if (_tmpNode.Attributes["winplayers"].Value != string.Empty)
                    {
                        this.m_AllGetRewardInfo.Clear();
                        string[] _tmpGetRewardStrings = _tmpNode.Attributes["winplayers"].Value.Split('|');
                        foreach (string _s in _tmpGetRewardStrings)
                        {
                            string[] _tmpGetRewardString = _s.Split(',');

                            RankInfo _NewInfo = new RankInfo();
                            _NewInfo.FBID = _tmpGetRewardString[0];
                            _NewInfo.rank = _tmpGetRewardString[1];
                            _NewInfo.pts = _tmpGetRewardString[2];
                            _NewInfo.reward = _tmpGetRewardString[3];
                            _NewInfo.Nick = _tmpGetRewardString[4];
                            _NewInfo.UserId = _tmpGetRewardString[5];
                            _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                            if (_tmpGetRewardString.Length > 7)
                                _NewInfo.avatar = _tmpGetRewardString[7];
                            else
                                _NewInfo.avatar = "0";
                            //已经根据有名次排名顺序了
                            m_AllGetRewardInfo.Add(int.Parse(_NewInfo.rank), _NewInfo);

                        }
                    }
                }

                if (_tmpNode.Attributes["history"] != null)
                {
                    if (_tmpNode.Attributes["history"].Value != string.Empty)
                    {
                        this.m_HistoryInfo.Clear();
                        string[] _tmpHistryInfos = _tmpNode.Attributes["history"].Value.Split('|');
                        foreach (string _s in _tmpHistryInfos)
                        {
                            string[] _tmpHistryInfo = _s.Split(',');
                            HistoryInfo _NewInfo = new HistoryInfo();
                            _NewInfo.index = int.Parse(_tmpHistryInfo[0]);
                            _NewInfo.missionName = _tmpHistryInfo[1];
                            _NewInfo.rank = _tmpHistryInfo[2];
                            _NewInfo.reward = _tmpHistryInfo[3];
                            _NewInfo.WinTime = _tmpHistryInfo[4];

                            m_HistoryInfo.Add(_NewInfo.index, _NewInfo);

                        }
                    }
                }

                if (_tmpNode.Attributes["range"] != null)
                {
                    if (_tmpNode.Attributes["range"].Value != null)
                    {
                        this.m_RaceLevel = _tmpNode.Attributes["range"].Value;
                    }
                }
                else
                {
                    this.m_RaceLevel = string.Empty;
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);
            }
            else
            {
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);

            }
        }
        else
        {
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }
        }
        _tmpNode = m_xmlDoc.SelectSingleNode("win");
        if (_tmpNode != null)
        {
            RaceEndInfo _NewEndInfo = new RaceEndInfo();
            if (_tmpNode.Attributes["rank"] != null)
            {
                _NewEndInfo.Rank = int.Parse(_tmpNode.Attributes["rank"].Value);
                _NewEndInfo.Pts = _tmpNode.Attributes["score"].Value;
                _NewEndInfo.Reward = _tmpNode.Attributes["bonus"].Value;
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                _NewEndInfo.VipMore = _tmpNode.Attributes["vipbonus"].Value;

                long _curPlg = long.Parse(_tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(_curPlg);
                }

                _NewEndInfo.m_isHaveRankBonus = true;
                _NewEndInfo.m_getRankBonus = true;
                if (_tmpNode.Attributes["product"] != null)
                {

                    string[] _tmpStrs = _tmpNode.Attributes["product"].Value.Split('_');
                    _NewEndInfo.TurntablePrice = _tmpStrs[0];
                    _NewEndInfo.TurntablePid = _tmpStrs[1];
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableId = _tmpNode.Attributes["tourId"].Value;
                }

            }
            else
            {
                _NewEndInfo.m_isHaveRankBonus = false;
            }
            if (_tmpNode.Attributes["topRank"] != null)
            {
                _NewEndInfo.AllGetRank.Clear();
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                string[] _tmpGetRewardStrings = _tmpNode.Attributes["topRank"].Value.Split('|');
                foreach (string s in _tmpGetRewardStrings)
                {
                    string[] _tmpGetRewardString = s.Split(',');

                    RankInfo _NewInfo = new RankInfo();
                    _NewInfo.FBID = _tmpGetRewardString[0];
                    _NewInfo.rank = _tmpGetRewardString[1];
                    _NewInfo.pts = _tmpGetRewardString[2];
                    _NewInfo.reward = _tmpGetRewardString[3];
                    _NewInfo.Nick = _tmpGetRewardString[4];
                    _NewInfo.UserId = _tmpGetRewardString[5];

                    _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                    //已经根据有名次排名顺序了
                    _NewEndInfo.AllGetRank.Add(int.Parse(_NewInfo.rank), _NewInfo);

                }
                //只发排名 

                if (_NewEndInfo.m_isHaveRankBonus == false && m_IfSendMeResule)
                {
                    _NewEndInfo.m_isHaveRankBonus = true;
                    _NewEndInfo.m_isOnlyRank = true;
                }
                else if (_NewEndInfo.m_isHaveRankBonus == false && !m_IfSendMeResule)
                {
                    _NewEndInfo.m_isOnlyRank = false;
                    return;
                }
                else
                {
                    _NewEndInfo.m_isOnlyRank = false;
                }
            }


            m_raceEndInfo.Add(_NewEndInfo);
        }

    }


    public void RaceInfo_CallBack3(string xml)
    {

        if (xml == "<root></root>")
        {
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }

            return;
        }

        this.m_xmlDoc.LoadXml(xml);
        XmlNode _tmpNode = m_xmlDoc.SelectSingleNode("root/tournament");
        if (_tmpNode != null)
        {
            this.m_raceInfo.m_RaceId = _tmpNode.Attributes["tid"].Value;
            if (m_raceInfo.m_RaceId != "0")
            {
                m_isOpenRace = true;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);
                this.m_raceInfo.m_raceLenth = int.Parse(_tmpNode.Attributes["times"].Value);
                this.m_raceInfo.m_endLenth = int.Parse(_tmpNode.Attributes["time"].Value);
                this.m_raceInfo.m_PopNum = int.Parse(_tmpNode.Attributes["players"].Value);
                this.m_raceInfo.m_poolNum = _tmpNode.Attributes["pool"].Value;

                int vipBonusMul = 0;
                if (_tmpNode.Attributes["vipbonus"] != null)
                {
                    vipBonusMul = int.Parse(_tmpNode.Attributes["vipbonus"].Value);
                }
                else
                {
                    vipBonusMul = 0;
                }
                this.m_nearPopInfo.Clear();
                if (_tmpNode.Attributes["rank"] != null)
                {
                    if (string.IsNullOrEmpty(_tmpNode.Attributes["rank"].Value))
                    {
                        Debug.LogError("比赛排名信息为空");
                    }
                    else
                    {
                        string[] _tmpPopInfos = _tmpNode.Attributes["rank"].Value.Split('|');

                        for (int i = 0; i < _tmpPopInfos.Length; i++)
                        {
                            string[] _tmpPopInfo = _tmpPopInfos[i].Split(',');

                            RankInfo _NewInfo = new RankInfo();
                            _NewInfo.FBID = _tmpPopInfo[0];
                            _NewInfo.rank = _tmpPopInfo[1];
                            _NewInfo.pts = _tmpPopInfo[2];
                            _NewInfo.Nick = _tmpPopInfo[3];
                            _NewInfo.UserId = _tmpPopInfo[4];
                            _NewInfo.Multiply = vipBonusMul;
                            _NewInfo.VipLv = int.Parse(_tmpPopInfo[5]);
                            if (_tmpPopInfo.Length > 6)
                                _NewInfo.avatar = _tmpPopInfo[6];
                            else
                                _NewInfo.avatar = "0";
                            this.m_nearPopInfo.Add(i, _NewInfo);
                        }
                    }
                }

                if (_tmpNode.Attributes["winplayers"] != null)
                {
                    if (_tmpNode.Attributes["winplayers"].Value != string.Empty)
                    {
                        this.m_AllGetRewardInfo.Clear();
                        string[] _tmpGetRewardStrings = _tmpNode.Attributes["winplayers"].Value.Split('|');
                        foreach (string _s in _tmpGetRewardStrings)
                        {
                            string[] _tmpGetRewardString = _s.Split(',');

                            RankInfo _NewInfo = new RankInfo();
                            _NewInfo.FBID = _tmpGetRewardString[0];
                            _NewInfo.rank = _tmpGetRewardString[1];
                            _NewInfo.pts = _tmpGetRewardString[2];
                            _NewInfo.reward = _tmpGetRewardString[3];
                            _NewInfo.Nick = _tmpGetRewardString[4];
                            _NewInfo.UserId = _tmpGetRewardString[5];
                            _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                            if (_tmpGetRewardString.Length > 7)
                                _NewInfo.avatar = _tmpGetRewardString[7];
                            else
                                _NewInfo.avatar = "0";
                            //已经根据有名次排名顺序了
                            m_AllGetRewardInfo.Add(int.Parse(_NewInfo.rank), _NewInfo);

                        }
                    }
                }

                if (_tmpNode.Attributes["history"] != null)
                {
                    if (_tmpNode.Attributes["history"].Value != string.Empty)
                    {
                        this.m_HistoryInfo.Clear();
                        string[] _tmpHistryInfos = _tmpNode.Attributes["history"].Value.Split('|');
                        foreach (string _s in _tmpHistryInfos)
                        {
                            string[] _tmpHistryInfo = _s.Split(',');
                            HistoryInfo _NewInfo = new HistoryInfo();
                            _NewInfo.index = int.Parse(_tmpHistryInfo[0]);
                            _NewInfo.missionName = _tmpHistryInfo[1];
                            _NewInfo.rank = _tmpHistryInfo[2];
                            _NewInfo.reward = _tmpHistryInfo[3];
                            _NewInfo.WinTime = _tmpHistryInfo[4];

                            m_HistoryInfo.Add(_NewInfo.index, _NewInfo);

                        }
                    }
                }


                if (_tmpNode.Attributes["range"] != null)
                {
                    if (_tmpNode.Attributes["range"].Value != null)
                    {
                        this.m_RaceLevel = _tmpNode.Attributes["range"].Value;
                    }
                }
                else
                {
                    this.m_RaceLevel = string.Empty;
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);

            }
            else
            {
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);

            }
        }
        else
        {
            if (m_isOpenRace)
            {
                F_GetRaceInfoStart();
            }

        }
        _tmpNode = m_xmlDoc.SelectSingleNode("root/win");
        if (_tmpNode != null)
        {
            RaceEndInfo _NewEndInfo = new RaceEndInfo();
            if (_tmpNode.Attributes["rank"] != null)
            {
                _NewEndInfo.Rank = int.Parse(_tmpNode.Attributes["rank"].Value);
                _NewEndInfo.Pts = _tmpNode.Attributes["score"].Value;
                _NewEndInfo.Reward = _tmpNode.Attributes["bonus"].Value;
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                _NewEndInfo.VipMore = _tmpNode.Attributes["vipbonus"].Value;
                long _curPlg = long.Parse(_tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(_curPlg);
                }

                _NewEndInfo.m_isHaveRankBonus = true;
                _NewEndInfo.m_getRankBonus = true;
                if (_tmpNode.Attributes["product"] != null)
                {

                    string[] _tmpStrs = _tmpNode.Attributes["product"].Value.Split('_');
                    _NewEndInfo.TurntablePrice = _tmpStrs[0];
                    _NewEndInfo.TurntablePid = _tmpStrs[1];
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableId = _tmpNode.Attributes["tourId"].Value;
                }

            }
            else
            {
                _NewEndInfo.m_isHaveRankBonus = false;
            }
            if (_tmpNode.Attributes["topRank"] != null)
            {
                _NewEndInfo.AllGetRank.Clear();
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                string[] _tmpGetRewardStrings = _tmpNode.Attributes["topRank"].Value.Split('|');
                foreach (string s in _tmpGetRewardStrings)
                {
                    string[] _tmpGetRewardString = s.Split(',');

                    RankInfo _NewInfo = new RankInfo();
                    _NewInfo.FBID = _tmpGetRewardString[0];
                    _NewInfo.rank = _tmpGetRewardString[1];
                    _NewInfo.pts = _tmpGetRewardString[2];
                    _NewInfo.reward = _tmpGetRewardString[3];
                    _NewInfo.Nick = _tmpGetRewardString[4];
                    _NewInfo.UserId = _tmpGetRewardString[5];
                    _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                    if (_tmpGetRewardString.Length > 7)
                        _NewInfo.avatar = _tmpGetRewardString[7];
                    else
                        _NewInfo.avatar = "0";
                    //已经根据有名次排名顺序了
                    _NewEndInfo.AllGetRank.Add(int.Parse(_NewInfo.rank), _NewInfo);

                }
                //只发排名

                if (_NewEndInfo.m_isHaveRankBonus == false && m_IfSendMeResule)
                {
                    _NewEndInfo.m_isHaveRankBonus = true;
                    _NewEndInfo.m_isOnlyRank = true;
                }
                else if (_NewEndInfo.m_isHaveRankBonus == false && !m_IfSendMeResule)
                {
                    _NewEndInfo.m_isOnlyRank = false;
                    // no prize and no results asked for: the race's end is told alone (OnlyEndRace_pre), where they can be asked for
                    m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.RaceEndOnly);
                    return;
                }
                else
                {
                    _NewEndInfo.m_isOnlyRank = false;
                }
            }


            m_raceEndInfo.Add(_NewEndInfo);
        }




    }

    public void F_GetRaceInfo()
    {
    }

    private void RaceInfo_CallBack(string xml)
    {
#if RELEASE
        Debuger.Log("比赛结果：" + xml);
#endif
        this.m_xmlDoc.LoadXml(xml);
        XmlNode _tmpNode = m_xmlDoc.SelectSingleNode("result");
        if (_tmpNode != null)
        {
            this.m_raceInfo.m_RaceId = _tmpNode.Attributes["tid"].Value;

            if (m_raceInfo.m_RaceId != "0")
            {
                this.m_raceInfo.m_raceLenth = int.Parse(_tmpNode.Attributes["times"].Value);
                this.m_raceInfo.m_endLenth = int.Parse(_tmpNode.Attributes["time"].Value);
                this.m_raceInfo.m_PopNum = int.Parse(_tmpNode.Attributes["players"].Value);
                this.m_raceInfo.m_poolNum = _tmpNode.Attributes["pool"].Value;

                int vipBonusMul = 0;
                if (_tmpNode.Attributes["vipbonus"] != null)
                {
                    vipBonusMul = int.Parse(_tmpNode.Attributes["vipbonus"].Value);
                }
                else
                {
                    vipBonusMul = 0;
                }
                this.m_nearPopInfo.Clear();
                if (_tmpNode.Attributes["rank"] != null)
                {
                    if (string.IsNullOrEmpty(_tmpNode.Attributes["rank"].Value))
                    {
                        Debug.LogError("比赛排名信息为空");
                    }
                    else
                    {
                        string[] _tmpPopInfos = _tmpNode.Attributes["rank"].Value.Split('|');

                        for (int i = 0; i < _tmpPopInfos.Length; i++)
                        {
                            string[] _tmpPopInfo = _tmpPopInfos[i].Split(',');

                            RankInfo _NewInfo = new RankInfo();
                            _NewInfo.FBID = _tmpPopInfo[0];
                            _NewInfo.rank = _tmpPopInfo[1];
                            _NewInfo.pts = _tmpPopInfo[2];
                            _NewInfo.Nick = _tmpPopInfo[3];
                            _NewInfo.UserId = _tmpPopInfo[4];
                            _NewInfo.Multiply = vipBonusMul;
                            _NewInfo.VipLv = int.Parse(_tmpPopInfo[5]);

                            this.m_nearPopInfo.Add(i, _NewInfo);
                        }
                    }


                }

                if (_tmpNode.Attributes["winplayers"] != null)
                {
                    if (_tmpNode.Attributes["winplayers"].Value != string.Empty)
                    {
                        this.m_AllGetRewardInfo.Clear();
                        string[] _tmpGetRewardStrings = _tmpNode.Attributes["winplayers"].Value.Split('|');
                        foreach (string _s in _tmpGetRewardStrings)
                        {
                            string[] _tmpGetRewardString = _s.Split(',');

                            RankInfo _NewInfo = new RankInfo();
                            _NewInfo.FBID = _tmpGetRewardString[0];
                            _NewInfo.rank = _tmpGetRewardString[1];
                            _NewInfo.pts = _tmpGetRewardString[2];
                            _NewInfo.reward = _tmpGetRewardString[3];
                            _NewInfo.Nick = _tmpGetRewardString[4];
                            _NewInfo.UserId = _tmpGetRewardString[5];

                            _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                            //已经根据有名次排名顺序了
                            m_AllGetRewardInfo.Add(int.Parse(_NewInfo.rank), _NewInfo);

                        }
                    }
                }

                if (_tmpNode.Attributes["history"] != null)
                {
                    if (_tmpNode.Attributes["history"].Value != string.Empty)
                    {
                        this.m_HistoryInfo.Clear();
                        string[] _tmpHistryInfos = _tmpNode.Attributes["history"].Value.Split('|');
                        foreach (string _s in _tmpHistryInfos)
                        {
                            string[] _tmpHistryInfo = _s.Split(',');
                            HistoryInfo _NewInfo = new HistoryInfo();
                            _NewInfo.index = int.Parse(_tmpHistryInfo[0]);
                            _NewInfo.missionName = _tmpHistryInfo[1];
                            _NewInfo.rank = _tmpHistryInfo[2];
                            _NewInfo.reward = _tmpHistryInfo[3];
                            _NewInfo.WinTime = _tmpHistryInfo[4];

                            m_HistoryInfo.Add(_NewInfo.index, _NewInfo);

                        }
                    }
                }


                if (_tmpNode.Attributes["range"] != null)
                {
                    if (_tmpNode.Attributes["range"].Value != null)
                    {
                        this.m_RaceLevel = _tmpNode.Attributes["range"].Value;
                    }
                }
                else
                {
                    this.m_RaceLevel = string.Empty;
                }
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);

            }
            else
            {
                m_isOpenRace = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);

            }
        }
        _tmpNode = m_xmlDoc.SelectSingleNode("win");
        if (_tmpNode != null)
        {
            RaceEndInfo _NewEndInfo = new RaceEndInfo();
            if (_tmpNode.Attributes["rank"] != null)
            {
                _NewEndInfo.Rank = int.Parse(_tmpNode.Attributes["rank"].Value);
                _NewEndInfo.Pts = _tmpNode.Attributes["score"].Value;
                _NewEndInfo.Reward = _tmpNode.Attributes["bonus"].Value;
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                _NewEndInfo.VipMore = _tmpNode.Attributes["vipbonus"].Value;
                long _curPlg = long.Parse(_tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(_curPlg);
                }

                _NewEndInfo.m_isHaveRankBonus = true;
                _NewEndInfo.m_getRankBonus = true;
                if (_tmpNode.Attributes["product"] != null)
                {

                    string[] _tmpStrs = _tmpNode.Attributes["product"].Value.Split('_');
                    _NewEndInfo.TurntablePrice = _tmpStrs[0];
                    _NewEndInfo.TurntablePid = _tmpStrs[1];
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableId = _tmpNode.Attributes["tourId"].Value;
                }

            }
            else
            {
                _NewEndInfo.m_isHaveRankBonus = false;
            }
            if (_tmpNode.Attributes["topRank"] != null)
            {
                _NewEndInfo.AllGetRank.Clear();
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                string[] _tmpGetRewardStrings = _tmpNode.Attributes["topRank"].Value.Split('|');
                foreach (string s in _tmpGetRewardStrings)
                {
                    string[] _tmpGetRewardString = s.Split(',');

                    RankInfo _NewInfo = new RankInfo();
                    _NewInfo.FBID = _tmpGetRewardString[0];
                    _NewInfo.rank = _tmpGetRewardString[1];
                    _NewInfo.pts = _tmpGetRewardString[2];
                    _NewInfo.reward = _tmpGetRewardString[3];
                    _NewInfo.Nick = _tmpGetRewardString[4];
                    _NewInfo.UserId = _tmpGetRewardString[5];
                    _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                    //已经根据有名次排名顺序了
                    _NewEndInfo.AllGetRank.Add(int.Parse(_NewInfo.rank), _NewInfo);

                }
                //只发排名 

                if (_NewEndInfo.m_isHaveRankBonus == false && m_IfSendMeResule)
                {
                    _NewEndInfo.m_isHaveRankBonus = true;
                    _NewEndInfo.m_isOnlyRank = true;
                }
                else if (_NewEndInfo.m_isHaveRankBonus == false && !m_IfSendMeResule)
                {
                    _NewEndInfo.m_isOnlyRank = false;
                    return;
                }
                else
                {
                    _NewEndInfo.m_isOnlyRank = false;
                }
            }


            m_raceEndInfo.Add(_NewEndInfo);
        }
    }
    public void F_GetRaceMoreStart()
    {
        m_AllGetRewardInfo.Clear();
        m_HistoryInfo.Clear();

    }
    public void F_GetRaceMore()
    {
        NetManager.RequestCallbackStringTable _tmpCallBack = new NetManager.RequestCallbackStringTable(RaceMore_CallBack);
        Hashtable _tmpPostParams = new Hashtable();

        _tmpPostParams.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);


        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament_more", _tmpPostParams, _tmpCallBack, false);

    }
    private void RaceMore_CallBack(string xml)
    {

        m_xmlDoc.LoadXml(xml);
#if RELEASE
        Debug.Log("比赛More结果：" + xml);
#endif
        XmlNode _tmpNode = m_xmlDoc.SelectSingleNode("result");
        if (_tmpNode != null)
        {

            if (_tmpNode.Attributes["winplayers"].Value != string.Empty)
            {
                this.m_AllGetRewardInfo.Clear();
                string[] _tmpGetRewardStrings = _tmpNode.Attributes["winplayers"].Value.Split('|');
                foreach (string _s in _tmpGetRewardStrings)
                {
                    string[] _tmpGetRewardString = _s.Split(',');

                    RankInfo _NewInfo = new RankInfo();
                    _NewInfo.FBID = _tmpGetRewardString[0];
                    _NewInfo.rank = _tmpGetRewardString[1];
                    _NewInfo.pts = _tmpGetRewardString[2];
                    _NewInfo.reward = _tmpGetRewardString[3];
                    _NewInfo.Nick = _tmpGetRewardString[4];
                    _NewInfo.UserId = _tmpGetRewardString[5];
                    _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                    //已经根据有名次排名顺序了
                    m_AllGetRewardInfo.Add(int.Parse(_NewInfo.rank), _NewInfo);

                }
            }
            if (!string.IsNullOrEmpty(_tmpNode.Attributes["history"].Value))
            {
                this.m_HistoryInfo.Clear();
                string[] _tmpHistryInfos = _tmpNode.Attributes["history"].Value.Split('|');
                foreach (string _s in _tmpHistryInfos)
                {
                    string[] _tmpHistryInfo = _s.Split(',');
                    HistoryInfo _NewInfo = new HistoryInfo();
                    _NewInfo.index = int.Parse(_tmpHistryInfo[0]);
                    _NewInfo.missionName = _tmpHistryInfo[1];
                    _NewInfo.rank = _tmpHistryInfo[2];
                    _NewInfo.reward = _tmpHistryInfo[3];
                    _NewInfo.WinTime = _tmpHistryInfo[4];

                    m_HistoryInfo.Add(_NewInfo.index, _NewInfo);


                }
            }
            if (_tmpNode.Attributes["range"].Value != string.Empty)
            {
                this.m_RaceLevel = _tmpNode.Attributes["range"].Value;
            }
            else
            {
                this.m_RaceLevel = string.Empty;
            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceInfoChange, null);
        }
    }
    public void F_GetRaceEnd()
    {
        NetManager.RequestCallbackStringTable _tmpCallBack = new NetManager.RequestCallbackStringTable(RaceEnd_CallBack);
        Hashtable _tmpPostParams = new Hashtable();

        _tmpPostParams.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        _tmpPostParams.Add("tid", this.m_raceInfo.m_RaceId);

        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("tournament_result", _tmpPostParams, _tmpCallBack, false);

    }
    private void RaceEnd_CallBack(string xml)
    {
        return;
    }


    public void F_SpinR(GameObject tmpLoadForSpin)
    {
        LoadForSpinObj = tmpLoadForSpin;
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {
            NetManager.RequestCallbackStringTable _tmpCallBack = new NetManager.RequestCallbackStringTable(SpinR_CallBack);
            Hashtable _tmpPostParams = new Hashtable();
            _tmpPostParams.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);


            this.m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spinr", _tmpPostParams, _tmpCallBack, false);
        }
    }
    public void SpinR_CallBack(string xml)
    {
        RaceInfo_CallBack3(xml);
        m_ControlMgr.m_DBMgr.m_SettingDB.SpinMission(xml);

        if (LoadForSpinObj)
            GameObject.Destroy(LoadForSpinObj);
    }

    public void F_GetRaceOpen()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {

            NetManager.RequestCallbackStringTable _tmpCallBack = new NetManager.RequestCallbackStringTable(RaceOpen_CallBack);
            Hashtable _tmpPostParams = new Hashtable();
            _tmpPostParams.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
            _tmpPostParams.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
            _tmpPostParams.Add("winMega", "true");
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("istournament", _tmpPostParams, _tmpCallBack, false);
        }
    }

    public void F_GetRaceReward()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.F_CtrlsInfo(6))
        {
            NetManager.RequestCallbackStringTable _tmpCallBack = new NetManager.RequestCallbackStringTable(RaceReward_CallBack);
            Hashtable _tmpPostParams = new Hashtable();

            _tmpPostParams.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getPersonal", _tmpPostParams, _tmpCallBack, false);
        }
    }


    public void RaceReward_CallBack(string xml)
    {
        m_xmlDoc.LoadXml(xml);
        XmlNode n = m_xmlDoc.SelectSingleNode("root/hasMallFreeCoins");
        if (n != null)
        {
            if (n.Attributes["value"] != null)
            {
                m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = n.Attributes["value"].Value;
            }
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_ShopDB.hasCollectCoins = "false";
        }

        n = m_xmlDoc.SelectSingleNode("root/tour");
        if (n != null)
        {
            if (n.Attributes["rType"] != null)
            {
                M_RandomActivityType = n.Attributes["rType"].Value;
            }
            RaceEndInfo _NewEndInfo = new RaceEndInfo();
            if (n.Attributes["rank"] != null)
            {
                //成就
                if (n.Attributes["achieveType"] != null)
                {
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopRace = true;
                }

                if (n.Attributes["isFirst"] != null && n.Attributes["isFirst"].Value == "true")
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop == 0)
                    {
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFirstTop = 1;
                    }
                }
                _NewEndInfo.Rank = int.Parse(n.Attributes["rank"].Value);
                _NewEndInfo.Pts = n.Attributes["score"].Value;
                _NewEndInfo.Reward = n.Attributes["bonus"].Value;
                _NewEndInfo.RaceMissionName = n.Attributes["level"].Value;
                _NewEndInfo.VipMore = n.Attributes["vipbonus"].Value;
                long _curPlg = long.Parse(n.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(_curPlg);
                }
                _NewEndInfo.m_isHaveRankBonus = true;
                _NewEndInfo.m_getRankBonus = true;
                if (n.Attributes["product"] != null)
                {
                    string[] _tmpStrs = n.Attributes["product"].Value.Split('_');
                    _NewEndInfo.TurntablePrice = _tmpStrs[0];
                    _NewEndInfo.TurntablePid = _tmpStrs[1];
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableId = n.Attributes["tourId"].Value;
                }
            }
            else
            {
                _NewEndInfo.m_isHaveRankBonus = false;
            }
            if (n.Attributes["topRank"] != null)
            {
                _NewEndInfo.AllGetRank.Clear();
                _NewEndInfo.RaceMissionName = n.Attributes["level"].Value;
                string[] _tmpGetRewardStrings = n.Attributes["topRank"].Value.Split('|');
                foreach (string v in _tmpGetRewardStrings)
                {

                    string[] _tmpGetRewardString = v.Split(',');

                    RankInfo _NewInfo = new RankInfo();
                    _NewInfo.FBID = _tmpGetRewardString[0];
                    _NewInfo.rank = _tmpGetRewardString[1];
                    _NewInfo.pts = _tmpGetRewardString[2];
                    _NewInfo.reward = _tmpGetRewardString[3];
                    _NewInfo.Nick = _tmpGetRewardString[4];
                    _NewInfo.UserId = _tmpGetRewardString[5];
                    _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                    //已经根据有名次排名顺序了
                    _NewEndInfo.AllGetRank.Add(int.Parse(_NewInfo.rank), _NewInfo);

                }
                //只发排名
                if (_NewEndInfo.m_isHaveRankBonus == false
                    && m_IfSendMeResule)
                {
                    _NewEndInfo.m_isHaveRankBonus = true;
                    _NewEndInfo.m_isOnlyRank = true;
                }
                else if (_NewEndInfo.m_isHaveRankBonus == false
                    && !m_IfSendMeResule)
                {
                    _NewEndInfo.m_isOnlyRank = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace, null);
                    return;
                }
                else
                {
                    _NewEndInfo.m_isOnlyRank = false;
                }
                m_raceEndInfo.Add(_NewEndInfo);
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace, null);
            }
        }
        XmlNode _tmpn = m_xmlDoc.SelectSingleNode("root/ranking");
        if (_tmpn != null)
        {

            m_ControlMgr.m_DBMgr.m_SettingDB.V_RankEff = (_tmpn.Attributes["istop10"].Value == "true");


            m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff.Clear();
            if (_tmpn.Attributes["type"] != null)
            {
                if (_tmpn.Attributes["type"].Value != string.Empty)
                {
                    string[] _tmpTypeArr = _tmpn.Attributes["type"].Value.Split(',');
                    for (int i = 0; i < _tmpTypeArr.Length; i++)
                    {
                        m_ControlMgr.m_DBMgr.m_SettingDB.V_ListRankEff.Add(int.Parse(_tmpTypeArr[i]) - 1);
                    }
                }

            }
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRankEff, null);

        }
        //标记显示个人排名已经获取到了
        m_ControlMgr.m_DBMgr.m_SettingDB.V_isAllRankOk = true;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AllRankOk, null);

    }

    private void RaceOpen_CallBack(string xml)
    {
#if RELEASE
        Debuger.Log("比赛结果：" + xml);
#endif

        m_xmlDoc.LoadXml(xml);
        XmlNode _tmpNode = m_xmlDoc.SelectSingleNode("result");
        if (_tmpNode != null)
        {
            m_isOpenRace = (int.Parse(_tmpNode.Attributes["isopen"].Value) == 1);
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.RaceOpenValue, null);
            RaceEndInfo _NewEndInfo = new RaceEndInfo();
            if (_tmpNode.Attributes["rank"] != null)
            {
                _NewEndInfo.Rank = int.Parse(_tmpNode.Attributes["rank"].Value);
                _NewEndInfo.Pts = _tmpNode.Attributes["score"].Value;
                _NewEndInfo.Reward = _tmpNode.Attributes["bonus"].Value;
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                _NewEndInfo.VipMore = _tmpNode.Attributes["vipbonus"].Value;
                long _curPlg = long.Parse(_tmpNode.Attributes["plg"].Value);
                if (GameObject.Find("Camera").GetComponent<GameView>())
                {
                    m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(_curPlg);
                }

                _NewEndInfo.m_isHaveRankBonus = true;
                _NewEndInfo.m_getRankBonus = true;
                if (_tmpNode.Attributes["product"] != null)
                {

                    string[] _tmpStrs = _tmpNode.Attributes["product"].Value.Split('_');
                    _NewEndInfo.TurntablePrice = _tmpStrs[0];
                    _NewEndInfo.TurntablePid = _tmpStrs[1];
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableMega.Add(1.5f);
                    _NewEndInfo.TurntableMega.Add(3f);
                    _NewEndInfo.TurntableMega.Add(2.5f);
                    _NewEndInfo.TurntableMega.Add(4f);
                    _NewEndInfo.TurntableMega.Add(3.5f);
                    _NewEndInfo.TurntableMega.Add(5f);
                    _NewEndInfo.TurntableMega.Add(4.5f);
                    _NewEndInfo.TurntableMega.Add(2f);
                    _NewEndInfo.TurntableId = _tmpNode.Attributes["tourId"].Value;
                }

            }
            else
            {
                _NewEndInfo.m_isHaveRankBonus = false;
            }
            if (_tmpNode.Attributes["topRank"] != null)
            {
                _NewEndInfo.AllGetRank.Clear();
                _NewEndInfo.RaceMissionName = _tmpNode.Attributes["level"].Value;
                string[] _tmpGetRewardStrings = _tmpNode.Attributes["topRank"].Value.Split('|');
                foreach (string s in _tmpGetRewardStrings)
                {
                    string[] _tmpGetRewardString = s.Split(',');

                    RankInfo _NewInfo = new RankInfo();
                    _NewInfo.FBID = _tmpGetRewardString[0];
                    _NewInfo.rank = _tmpGetRewardString[1];
                    _NewInfo.pts = _tmpGetRewardString[2];
                    _NewInfo.reward = _tmpGetRewardString[3];
                    _NewInfo.Nick = _tmpGetRewardString[4];
                    _NewInfo.UserId = _tmpGetRewardString[5];
                    _NewInfo.VipLv = int.Parse(_tmpGetRewardString[6]);
                    //已经根据有名次排名顺序了
                    _NewEndInfo.AllGetRank.Add(int.Parse(_NewInfo.rank), _NewInfo);

                }
                //只发排名
                if (_NewEndInfo.m_isHaveRankBonus == false
                    && m_IfSendMeResule)
                {
                    _NewEndInfo.m_isHaveRankBonus = true;
                    _NewEndInfo.m_isOnlyRank = true;
                }
                else if (_NewEndInfo.m_isHaveRankBonus == false
                    && !m_IfSendMeResule)
                {
                    _NewEndInfo.m_isOnlyRank = false;
                    m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ScenceViewRace, null);
                    return;
                }
                else
                {
                    _NewEndInfo.m_isOnlyRank = false;
                }
                m_raceEndInfo.Add(_NewEndInfo);

            }
        }

    }

    public RaceDB.HistoryInfo F_GetHistoryByIndex(int index)
    {
        if (m_HistoryInfo.ContainsKey(index + 1))
        {
            return m_HistoryInfo[index + 1];
        }
        Debuger.Log("没有找到指定历史记录");
        return null;
    }
    public RaceDB.RankInfo F_GetAllRankInfoByIndex(int index)
    {
        if (m_AllGetRewardInfo.ContainsKey(index + 1))
        {
            return m_AllGetRewardInfo[index + 1];
        }
        Debuger.Log("没有找到对应序号的总排名信息");
        return null;
    }
    public RaceDB.RankInfo F_GetRankRewardInfo(int index)
    {
        if (m_raceEndInfo.Count > 0)
        {
            if (m_raceEndInfo[0].AllGetRank.ContainsKey(index + 1))
            {
                return m_raceEndInfo[0].AllGetRank[index + 1];
            }
        }

        Debuger.Log("没有找到对应序号的总排名信息");
        return null;
    }

    public RaceDB.RankInfo F_GetNearRankInfoByIndex(int index)
    {
        if (m_nearPopInfo.ContainsKey(index))
        {
            return m_nearPopInfo[index];
        }
        Debuger.Log("没有找到玩家附近排名信息" + index);
        return null;
    }

    public int F_GetSelfRankIndex()
    {
        foreach (var kv in m_nearPopInfo)
        {
            if (kv.Value.UserId == m_ControlMgr.m_DBMgr.m_LvDB.V_UserId)
            {
                return kv.Key;
            }
        }

        Debuger.Log("没有找到自己的比赛排名信息");
        return -1;
    }
    public class RankInfo
    {
        public string UserId;
        public string FBID;
        public string rank;
        public string pts = "0";
        public string reward;
        public string Nick;

        public int VipLv;
        public int Multiply;
        public string avatar = "0";
    }

    public class RaceInfo
    {
        public string m_RaceId;
        public int m_raceLenth;
        public int m_endLenth;
        public int m_PopNum;
        public string m_poolNum;
    }

    public class RaceEndInfo
    {
        public int Rank;
        public string Reward;
        public string Pts;
        public string RaceMissionName;
        public string VipMore;
        public Dictionary<int, RankInfo> AllGetRank = new Dictionary<int, RankInfo>();
        public bool m_isHaveRankBonus;
        public bool m_getRankBonus;
        public bool m_isOnlyRank;
        public string TurntablePrice = string.Empty;
        public string TurntableId;
        public string TurntablePid = string.Empty;
        public string FbShare = "0";
        public List<float> TurntableMega = new List<float>();
    }

    public class HistoryInfo
    {
        public int index;
        public string missionName;
        public string reward;
        public string rank;
        public string WinTime;
    }
}
