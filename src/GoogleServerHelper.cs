/*
 * Keeps a table from each of the fourteen achievement enum values to a Google service id string
 * and an integer increment, and InitAchievement fills that table. The public achievement and
 * leaderboard methods take an EM_AchievementsId, so callers pass enum values instead of id
 * strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoogleServerHelper:ViewBase
{
	public enum EM_AchievementsId
	{
		Level10, 
		Level50, 
		Level100,
		VipLevel1,
		VipLevel10,
		Spin100,
		bigWin5,
		megaWin5,
		freeSpin10,
		bonusGame10,
		BestWin,
		BestWinRatio,
		BestTournamentWin,
		HighestLevel,
	}
	
	/// <summary>
	/// Pairs the service id string with addVal, a whole-number amount. In this class addVal is an
	/// int, where the Amazon helper's field of the same name is a float.
	/// </summary>
	class AchievementAddValueInfo
	{
		public string id=string.Empty;
		public int addVal;
	}
	private Dictionary<EM_AchievementsId,AchievementAddValueInfo> m_AchievementId=new Dictionary<EM_AchievementsId,AchievementAddValueInfo>();


	void Start(){
	}
	
	//显示成就
	public void GoogleShowAchievementsUI(){
	}
	
	//显示排行榜
	public void  GoogleShowLeaderboardUI(){
	}
	
	
	
	
	
	/// <summary>
	/// Adds one entry for each of the fourteen enum values through Dictionary.Add, so a second call
	/// on the same instance throws ArgumentException at the first repeated key. The increments are
	/// 100 for the three level and two VIP entries, 5 for Spin100, 20 for bigWin5 and megaWin5, and
	/// 10 for the other six.
	/// </summary>
	private void InitAchievement(){
		AchievementAddValueInfo info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_LEVEL10";
		info.addVal = 100;
		m_AchievementId.Add(EM_AchievementsId.Level10,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_LEVEL50";
		info.addVal = 100;
		m_AchievementId.Add(EM_AchievementsId.Level50,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_LEVEL100";
		info.addVal = 100;
		m_AchievementId.Add(EM_AchievementsId.Level100,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_VIPLEVEL1";
		info.addVal = 100;
		m_AchievementId.Add(EM_AchievementsId.VipLevel1,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_VIPLEVEL10";
		info.addVal = 100;
		m_AchievementId.Add(EM_AchievementsId.VipLevel10,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_SPIN100";
		info.addVal = 5;
		m_AchievementId.Add(EM_AchievementsId.Spin100,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_BIGWIN5";
		info.addVal = 20;
		m_AchievementId.Add(EM_AchievementsId.bigWin5,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_MEGAWIN5";
		info.addVal = 20;
		m_AchievementId.Add(EM_AchievementsId.megaWin5,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_FREESPIN10";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.freeSpin10,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_BONUSGAME10";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.bonusGame10,info);
		
		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_BESTWIN";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.BestWin,info);

		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_BESTWINRATIO";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.BestWinRatio,info);

		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_BESTTOURNAMENTWIN";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.BestTournamentWin,info);

		info = new AchievementAddValueInfo ();
		info.id = "ACHIEVEMENT_ID_HIGHESTLEVEL";
		info.addVal = 10;
		m_AchievementId.Add(EM_AchievementsId.HighestLevel,info);
	}
	
	
	
	/// <summary>
	/// 解锁成就
	/// </summary>
	/// <param name="id"></param>
	public void F_UnlockAchievement(EM_AchievementsId id){
	}
	
	
	/// <summary>
	/// 提交成就
	/// </summary>
	/// <param name="id"></param>
	public void F_AddAchievement(EM_AchievementsId id){
	}
	
	
	
	public void F_SetLeaderBoardsValue(EM_AchievementsId id , long val)
	{
	}
}
