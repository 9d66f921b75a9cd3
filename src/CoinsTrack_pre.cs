/*
 * Shows a popup listing recent coin gains. OnClickTrack toggles the Father object, and opening it
 * asks LvDB to fetch the track. The CoinsTrack event then fills the labels, and the StartSpin
 * event hides the popup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class CoinsTrack_pre : ViewBase,EventHandler
{
    public GameObject Father;
    public List<UILabel> m_TrackTitleLab;
    public List<UILabel> m_TrackValueLab;

    void Start()
    {

        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.CoinsTrack, (EventHandler)this);   
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, (EventHandler)this);   
    }

    
    /// <summary>
    /// Every label is cleared first so rows from an earlier fill do not linger, and rows beyond the
    /// label count are dropped. Values get a "+" and "n0" grouping, for example 12500 shows as
    /// +12,500 under an English culture. Value labels are indexed by title count, so both lists
    /// need the same length.
    /// </summary>
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CoinsTrack)
        {
            for (int i = 0; i < m_TrackTitleLab.Count; i++)
            {
                m_TrackTitleLab[i].text = string.Empty;
                m_TrackValueLab[i].text = string.Empty;
            }
            for (int i = 0; i < m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList.Count; i++)
            {
                if(i<m_TrackTitleLab.Count)
                {
                    m_TrackTitleLab[i].text = m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList[i].m_CoinsTrackTitle;
                    m_TrackValueLab[i].text ="+"+ m_ControlMgr.m_DBMgr.m_LvDB.V_CoinsTrackList[i].m_CoinsTrackValue.ToString("n0");
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            if(Father.activeSelf)
            {
                Father.SetActive(false);
            }
        }
    }
    void Update()
    {
   
    }

    
    void OnClickClose()
    {
        Father.SetActive(false);
    }
    void OnClickTrack()
    {
        if(!Father.activeSelf)
        {
            Father.SetActive(true);
            m_ControlMgr.m_DBMgr.m_LvDB.F_GetCoinsTrack();
        }
        else
        {
            Father.SetActive(false);
        }
    }
}
