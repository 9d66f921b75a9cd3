/*
 * Keeps tables that map leaderboard and achievement enum values to Amazon service id strings.
 * InitAchievement fills m_AchievementId with one entry for each of the five achievement values,
 * and each entry pairs a string id with a per-event increment. The public methods take these enum
 * values, so callers never handle the id strings directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmazonHelper:ViewBase
{
	public enum EM_LeaderBoardsId
	{
		levelLeader,
	}
	public enum EM_AchievementsId
	{
		Spin100,
		bigWin5,
		megaWin5,
		freeSpin10,
		bonusGame10,
	}

	/// <summary>
	/// Pairs a service achievement id with addVal, the amount tied to one event. InitAchievement
	/// never sets prop, so it keeps its default of 0 in every entry.
	/// </summary>
	class AchievementAddValueInfo
	{
		public string id=string.Empty;
		public float addVal;
		public float prop;
	}
	private float m_newVal;
	private Dictionary<EM_LeaderBoardsId, string> m_LeaderId=new Dictionary<EM_LeaderBoardsId, string>();
	private Dictionary<EM_AchievementsId,AchievementAddValueInfo> m_AchievementId=new Dictionary<EM_AchievementsId,AchievementAddValueInfo>();

	#region AGS初始化相关
	public void F_InitAGS(){
	}

	private void serviceNotReadyHandler(string error) {
	}
	
	private void serviceReadyHandler() {
	}

	#endregion


	#region 排行榜相关
	private void InitLeaderBoards() {
	}

	public void F_SetLeaderBoardsValue(EM_LeaderBoardsId id,int val){
	}

	private void submitScoreSucceeded(string leaderboardId) {
	}
	
	private void submitScoreFailed(string leaderboardId, string error) {
	}
	#endregion

	#region 成就相关
	private void RequestAchievements(){
	}

	private void RequestAchievementsFailed (string error){
	}


	private void F_SetAchievementsValue(string id,float val){
	}

	private void updateAchievementSucceeded(string AchievementId){
	}

	private void updateAchievementFailed(string AchievementId, string error){
	}

	/// <summary>
	/// Uses Dictionary.Add, so a second call on the same instance throws ArgumentException at the
	/// first repeated key. Each entry is a fresh object, so entries never share state.
	/// </summary>
	private void InitAchievement(){
		AchievementAddValueInfo info = new AchievementAddValueInfo ();
		info.id = "spin_100";
		info.addVal = 1;
		m_AchievementId.Add(EM_AchievementsId.Spin100,info);

		info = new AchievementAddValueInfo ();
		info.id = "big_win_5";
		info.addVal = 20;
		m_AchievementId.Add(EM_AchievementsId.bigWin5,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "mega_win_5";
		info.addVal = 20;
		m_AchievementId.Add(EM_AchievementsId.megaWin5,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "free_spin_10";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.freeSpin10,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "bonus_game_10";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.bonusGame10,info);
	}

	public void F_AddAchievement(EM_AchievementsId id){
	}

	#endregion

}
