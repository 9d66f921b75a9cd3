/*
 * When it starts, activates the bird object chosen by the reward panel's RffNum and plays the fly
 * sound from the mission's resource pack.
 */
using UnityEngine;

public class TwoBirdFly_pre : ViewBase
{
    public GameObject[] BirdObj;
    private SlotsRewardMgr slotsRewardMgr;
    private AudioClip m_TwoBirdFlyAudio;
    private AudioClip m_TwoBirdWildStartAudio;
    private AudioClip m_TwoBirdWildEndAudio;
    private AudioSource m_Source;

    // Use this for initialization
    void Start ()
    {
        safeUseDB();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        // RffNum is used directly as an index and must fall within BirdObj.
        BirdObj[slotsRewardMgr.RffNum].SetActive(true);
        PlayTwoBirdFlySound();
	}

	#region audio
    public void PlayTwoBirdFlySound()
    {
        string type = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Stops the previous fly sound so repeated calls do not overlap.
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        // If the pack lacks the clip, the previously loaded clip (null at first) is kept.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "TwoBirdFlyAudio") != null)
        {
            m_TwoBirdFlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(type, "TwoBirdFlyAudio");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoBirdFlyAudio, false);
        }
    }
    #endregion
}
