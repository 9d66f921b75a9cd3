/*
 * Shows explosion effects on the board when the view starts. Each MinersTNTPos entry of the
 * current mission gives a board index, and the icon at that index chooses the small or big effect.
 * The matching BoomUI or BigBoomUI objects are shown, with one sound per kind no matter how many
 * positions it covers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Changing8_pre : ViewBase
{
    MissionDB.MissionInfo   m_myMission;
    List<int>               BoomPos = new List<int>();
    List<int>               BigBoomPos= new List<int>();

    public GameObject[]     BoomUI;
    public GameObject[]     BigBoomUI;

    AudioClip               m_AudioBoom;
    AudioClip               m_AudioBoomBig;
    
    void Start()
    {
        safeUseDB();
        // Cached before InitSoundEff, which reads the mission name from it.
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        InitSoundEff();
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinersTNTPos.Length;i++)
        {
            // Only the text before the first '_' is used. It indexes both the board and
            // BoomUI/BigBoomUI, so it must fall within both arrays.
            int pos = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinersTNTPos[i].Split(new char[]{'_'})[0]);
            // Positions holding any icon other than "19" or "20" are skipped.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(pos) == "19")
            {
                BoomPos.Add(pos);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(pos) == "20")
            {
                BigBoomPos.Add(pos);
            }
        }

        SetBoomPos();
    }

    void SetBoomPos()
    {
        if (BoomPos.Count != 0)
        {
            // Played once per kind, not once per position.
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBoom, false);
            for (int i = 0; i< BoomPos.Count; i++)
            {
                BoomUI[BoomPos[i]].gameObject.SetActive(true);
            }
        }

        if (BigBoomPos.Count!= 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioBoomBig, false);
            for (int i = 0; i < BigBoomPos.Count; i++)
            {
                BigBoomUI[BigBoomPos[i]].gameObject.SetActive(true);
            }
        }
    }

    void InitSoundEff()
    {
        // A clip missing from the pack leaves the field null.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBoom") != null)
        {
            m_AudioBoom = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBoom");
        }
        else
        {
            m_AudioBoom = null;
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBoomBig") != null)
        {
            m_AudioBoomBig = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioBoomBig");
        }
        else
        {
            m_AudioBoomBig = null;
        }




    }

}
