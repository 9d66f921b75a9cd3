/*
 * Sets up a wild-collection bar. InitScr finds SlotsRewardMgr on the RewardPanel object, asks it
 * to lock a big wild on each of the five reels flagged "1", and loads the mission sound. StartEff
 * toggles one reel's effect in the set that ChWildEff selects. CreatMult spawns a wild prefab at a
 * reel's effect position and plays the sound.
 */
using UnityEngine;
using System;

public class OnlyWildTwoBar_pre : ViewBase,EventHandler {
	public GameObject[] chWildFristEff1;								//点亮轮次
	public GameObject[] chWildFristEff2;								//点亮轮次
	public GameObject[] WildMultLong; //生成wild动画
	private SlotsRewardMgr slotsRewardMgr;
	private AudioClip m_AudioCreatMult;
	private MissionDB.MissionInfo m_myMission;

	public void InitScr(GameObject father){
		safeUseDB();

		if(GameObject.Find("RewardPanel")){
			slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
		}

		// Fixed at five reels, so CollectWildSurplusNum needs at least five entries.
		for(int i = 0; i < 5; i++){
			// 这一轮里面的大wild，只停一个出来的
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectWildSurplusNum[i] == "1"){
				if(slotsRewardMgr != null){
					slotsRewardMgr.CreateLockBigWild(i);
				}
			}
		}

		initSoundEff();
	}



	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{ }


	public void StartEff(int i,bool act)
	{
		// ChWildEff values other than 0 and 1 change nothing.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.ChWildEff == 0)
		{
			chWildFristEff1[i].SetActive(act);
		}
		else if(m_ControlMgr.m_DBMgr.m_slotsDB.ChWildEff == 1)
		{
			chWildFristEff2[i].SetActive(act);
		}
	}

	public void CreatMult(int index, string pos){
		// index is 1-based (1 picks WildMultLong[0]), and pos is a reel number as text, e.g. "2"
		// uses chWildFristEff1[2]'s position.
		GameObject per = Instantiate(WildMultLong[index - 1]) as GameObject;
		per.transform.SetParent(this.transform);
		per.transform.localPosition = chWildFristEff1[int.Parse(pos)].transform.localPosition;
		per.transform.localScale = Vector3.one;

		m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioCreatMult, false);
	}

	// 初始化音效
	private void initSoundEff(){
		m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

		// The clip stays null when the pack has none.
		if(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatMult") != null)
			m_AudioCreatMult = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioCreatMult");
		else m_AudioCreatMult = null;
	}

}
