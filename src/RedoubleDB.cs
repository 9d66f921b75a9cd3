using System.Collections;
using System.Xml;
using UnityEngine;

/// <summary>
/// Mini-game (double-up) data. F_InitMiniGame clears it before a mini-game scene is loaded; the mini
/// game's panels read the layout tables and the rewards; back in the machine, SlotsWinLineMgr pays
/// V_GetAllReward (keeping it in V_GetScoreNumTemp for the big-win alert) and GameConsole_pre leaves
/// V_PlayMiniGameGet out of the starting coin display so that it can count it up.
/// </summary>
public class RedoubleDB : DataBase
{
    /// <summary>
    /// Layout of the mini game's start, play and end panels, keyed by names such as "startBtn",
    /// "scorePos" or "ScoreLabColor" ("x,y" and "r,g,b" strings).
    /// </summary>
    public class NewMiniGameInfo
    {
        public Hashtable StartData = new Hashtable();
        public Hashtable GameData = new Hashtable();
        public Hashtable EndData = new Hashtable();
    }

    /// <summary>
    /// Layout of the end panel; EndLight is the pack image of its light, empty for none.
    /// </summary>
    public class GamePos
    {
        public string EndLight = string.Empty;
        public Vector2 endWinPos;
        public Vector2 endBtnPos;
        public Vector2 endInfoPos;
        public Vector2 endScorePos;
    }

    public NewMiniGameInfo V_NewMiniGameInfo { get; set; }
    public GamePos V_GetGamePos { get; set; }

    /// <summary>
    /// Reward picked so far in the running mini game.
    /// </summary>
    public int V_SelectReward { get; set; }

    /// <summary>
    /// Whole reward of the last mini game; SlotsWinLineMgr pays it and sets it back to 0.
    /// </summary>
    public int V_GetAllReward { get; set; }

    public long V_GetScoreNumTemp { get; set; }
    public long V_PlayMiniGameGet { get; set; }
    public int V_PlayMiniGameGetSpc { get; set; }
    public bool V_IsPlayedMiniGame { get; set; }

    public override void F_InitData()
    {
        F_InitMiniGame();
    }

    public override void F_ReSetData()
    {
        F_InitMiniGame();
    }

    protected override void CheckAllDataReal()
    {

    }

    /// <summary>
    /// Clears the rewards and layout of the mini game about to start.
    /// </summary>
    public void F_InitMiniGame()
    {
        V_NewMiniGameInfo = new NewMiniGameInfo();
        V_GetGamePos = new GamePos();
        V_SelectReward = 0;
        V_GetAllReward = 0;
    }

    /// <summary>
    /// Asks the server about the mini game of the machine being played. While the start panel's
    /// layout is still empty it asks for the layout (stu 0; MiniPlayMgr passes the callback that
    /// shows the start panel); afterwards it plays the game (stu 1, GameBaseStart_pre's start
    /// button), whose reply holds the reward and the new balance and ends with miniGameEnd.
    /// The action name "getMiniGameInfo" is named after this method: src shows none.
    /// </summary>
    public void F_GetMiniGameInfo(NetManager.RequestCallbackStringTable callBack = null)
    {
        m_InfoCallBack = callBack;
        Hashtable hashtable = new Hashtable();
        hashtable.Add("sid", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.Id);
        hashtable.Add("stu", V_NewMiniGameInfo.StartData.Count == 0 ? 0 : 1);
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("getMiniGameInfo", hashtable, GetMiniGameInfo_CallBack);
    }

    private NetManager.RequestCallbackStringTable m_InfoCallBack;

    public void GetMiniGameInfo_CallBack(string xml)
    {
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(xml);
        ReadTable(xmlDoc.SelectSingleNode("root/start"), V_NewMiniGameInfo.StartData);
        ReadTable(xmlDoc.SelectSingleNode("root/game"), V_NewMiniGameInfo.GameData);
        ReadTable(xmlDoc.SelectSingleNode("root/end"), V_NewMiniGameInfo.EndData);

        XmlNode result = xmlDoc.SelectSingleNode("root/result");
        if (result != null)
        {
            // The reward is paid by the server; the machine shows it when the player is back
            // (SlotsWinLineMgr pays V_GetAllReward, GameConsole_pre counts V_PlayMiniGameGet up).
            V_SelectReward = int.Parse(result.Attributes["win"].Value);
            V_GetAllReward = V_SelectReward;
            V_PlayMiniGameGet = V_GetAllReward;
            V_IsPlayedMiniGame = true;
            // the machine's mini game is played: back in the machine it is no longer left to play
            // (SlotsWinLineMgr.CheckIsFinshLastMiniGame skips its left-over check once for V_PlayMiniGameGetSpc)
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MiniGame = 0;
            m_ControlMgr.m_DBMgr.m_slotsDB.RestAllFalgValue();
            V_PlayMiniGameGetSpc = 1;
            m_ControlMgr.m_DBMgr.m_LvDB.F_SetPlayerPoint(long.Parse(result.Attributes["plg"].Value));
        }

        if (m_InfoCallBack != null)
        {
            NetManager.RequestCallbackStringTable callBack = m_InfoCallBack;
            m_InfoCallBack = null;
            callBack(xml);
        }
        if (result != null)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.miniGameEnd);
        }
    }

    private void ReadTable(XmlNode node, Hashtable table)
    {
        if (node == null)
        {
            return;
        }
        foreach (XmlAttribute attr in node.Attributes)
        {
            table[attr.Name] = attr.Value;
        }
    }
}
