using System.Collections;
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
}
