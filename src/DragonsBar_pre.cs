/*
 * Drives a four-slot collection bar in which each slot shows a collected count over a target count
 * and lights a highlight once the count reaches the target. Slot data comes from the slots
 * database in InitDragons and again on each slotsResultOk event. A DargonsEnd event names one
 * slot, or 999 for all four, and plays that slot's tween. The end of the forward leg runs
 * ChangeStatus, which plays a sound, updates labels and restarts the slot's effect; the end of the
 * return leg re-enables the slot's collider.
 */
using UnityEngine;

public class DragonsBar_pre : ViewBase, EventHandler
{    
    public GameObject Dragons1Around, Dragons2Around, Dragons3Around, Dragons4Around;
    
    public UILabel Dragons1Go, Dragons1All, Dragons2Go, Dragons2All, Dragons3Go, Dragons3All, Dragons4Go, Dragons4All;
    public GameObject Dragons1Eff, Dragons2Eff, Dragons3Eff, Dragons4Eff;

    private MissionDB.MissionInfo m_myMission;
    /// <summary>
    /// Data for the four slots, read from database indices 8, 9, 10 and 20 in that order, both in
    /// InitDragons and in the slotsResultOk handler.
    /// </summary>
    SlotsMachineDB.DragonsData m_DragonsData1;
    SlotsMachineDB.DragonsData m_DragonsData2;
    SlotsMachineDB.DragonsData m_DragonsData3;
    SlotsMachineDB.DragonsData m_DragonsData4;
    
    public TweenPosition TweenDragons1, TweenDragons2, TweenDragons3, TweenDragons4;
    public BoxCollider BoxDragons1, BoxDragons2, BoxDragons3, BoxDragons4;

    /// <summary>
    /// Set by a click and cleared only after the return leg of the tween, so repeat triggers on a
    /// moving slot are ignored.
    /// </summary>
    bool m_IfClickDragons1;
    bool m_IfClickDragons2;
    bool m_IfClickDragons3;
    bool m_IfClickDragons4;

    /// <summary>
    /// True between starting the forward leg and its end callback; MoveEnd uses it to tell the
    /// forward leg from the return leg.
    /// </summary>
    bool m_MoveDragons1;
    bool m_MoveDragons2;
    bool m_MoveDragons3;
    bool m_MoveDragons4;

    /// <summary>
    /// One-shot flags set by DargonsEnd and cleared by ChangeStatus. m_IfAddPoint is a single flag
    /// for all slots, so the first slot whose forward leg ends clears it; m_IfAddPointEndAll makes
    /// that first end refresh all four slots.
    /// </summary>
    bool m_IfAddPoint, m_IfAddPointEndAll;

    AudioClip m_NtoNAudioF;

    void Start()
    {
		RegisterEventHandle(EM_GAMEEVENT.DargonsEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
    }
	
	// Update is called once per frame
	void Update () 
	{
        
	}

    public void HandleEventMsg(EM_GAMEEVENT EventId,string Parameter1,string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.DargonsEnd)
        {
            // Appending "" turns a null Parameter1 into an empty string, which matches no case, so
            // nothing starts.
            if (Parameter1 + "" == "999")
            {
                m_IfAddPointEndAll = true;
                this.OnClickDragons1();
                this.OnClickDragons2();
                this.OnClickDragons3();
                this.OnClickDragons4();
            }
            else
            {
                // A value other than 0 to 3 still sets the flag but starts no tween.
                m_IfAddPoint = true;
                if (Parameter1 + "" == "0")
                {
                    this.OnClickDragons1();
                }
                else if (Parameter1 + "" == "1")
                {
                    this.OnClickDragons2();
                }
                else if (Parameter1 + "" == "2")
                {
                    this.OnClickDragons3();
                }
                else if (Parameter1 + "" == "3")
                {
                    this.OnClickDragons4();
                }
            }
        }
        else if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // Only caches the new data; the labels change later, when an all-slots trigger reaches
            // ChangeStatus.
            m_DragonsData1 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(8);
            m_DragonsData2 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(9);
            m_DragonsData3 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(10);
            m_DragonsData4 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(20);
        }
    }

    /// <summary>
    /// index is the slot number 0 to 3 whose forward leg just ended.
    /// </summary>
    void ChangeStatus(int index)
    {
        // The all-slots branch rewrites every label from the cached data, ignoring index; slots
        // ending afterwards find the flag cleared and, unless m_IfAddPoint is set, only refresh
        // highlights.
        if (m_IfAddPointEndAll)
        {
            this.PlayDragonsCollectFEff();
            m_IfAddPointEndAll = false;

            Dragons1Go.text = m_DragonsData1.DragonsGo.ToString();
            Dragons1All.text = m_DragonsData1.DragonsAll.ToString();
            // Turning the effect off and on restarts it even if it is already active.
            this.Dragons1Eff.SetActive(false);
            this.Dragons1Eff.SetActive(true);
            Dragons2Go.text = m_DragonsData2.DragonsGo.ToString();
            Dragons2All.text = m_DragonsData2.DragonsAll.ToString();
            this.Dragons2Eff.SetActive(false);
            this.Dragons2Eff.SetActive(true);
            Dragons3Go.text = m_DragonsData3.DragonsGo.ToString();
            Dragons3All.text = m_DragonsData3.DragonsAll.ToString();
            this.Dragons3Eff.SetActive(false);
            this.Dragons3Eff.SetActive(true);
            Dragons4Go.text = m_DragonsData4.DragonsGo.ToString();
            Dragons4All.text = m_DragonsData4.DragonsAll.ToString();
            this.Dragons4Eff.SetActive(false);
            this.Dragons4Eff.SetActive(true);
        }
        else
        {
            if(index == 0 && m_IfAddPoint)
            {
                this.PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                // Adds the per-slot increment to the shown count: a label of 3 with V_Dragon1Num 2
                // becomes 5, while the target label stays unchanged.
                Dragons1Go.text = (int.Parse(Dragons1Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon1Num) + "";
                this.Dragons1Eff.SetActive(false);
                this.Dragons1Eff.SetActive(true);
            }
            if (index == 1 && m_IfAddPoint)
            {
                this.PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons2Go.text = (int.Parse(Dragons2Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon2Num) + "";
                this.Dragons2Eff.SetActive(false);
                this.Dragons2Eff.SetActive(true);
            }
            if (index == 2 && m_IfAddPoint)
            {
                this.PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons3Go.text = (int.Parse(Dragons3Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon3Num) + "";
                this.Dragons3Eff.SetActive(false);
                this.Dragons3Eff.SetActive(true);
            }
            if (index == 3 && m_IfAddPoint)
            {
                this.PlayDragonsCollectFEff();
                m_IfAddPoint = false;
                Dragons4Go.text = (int.Parse(Dragons4Go.text) + m_ControlMgr.m_DBMgr.m_slotsDB.V_Dragon4Num) + "";
                this.Dragons4Eff.SetActive(false);
                this.Dragons4Eff.SetActive(true);
            }
        }
        

        // Runs in every case, so with 5 of 5 slot 1's highlight now shows.
        this.ReflushAroundEff();
    }

    public void InitDragons()
    {
        this.safeUseDB();

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // With no current mission the slot labels are not filled.
        if (m_myMission != null)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.F_SetDragonsMission(m_myMission.Dragons);

            // Slots are filled only when the bar name is DragonsBar and exactly four slots exist.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DragonsBarName + "" == "DragonsBar" && m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsCount() == 4)
            {
                m_DragonsData1 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(8);
                Dragons1Go.text = m_DragonsData1.DragonsGo.ToString();
                Dragons1All.text = m_DragonsData1.DragonsAll.ToString();
                m_DragonsData2 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(9);
                Dragons2Go.text = m_DragonsData2.DragonsGo.ToString();
                Dragons2All.text = m_DragonsData2.DragonsAll.ToString();
                m_DragonsData3 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(10);
                Dragons3Go.text = m_DragonsData3.DragonsGo.ToString();
                Dragons3All.text = m_DragonsData3.DragonsAll.ToString();
                m_DragonsData4 = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetDragonsDataByIndex(20);
                Dragons4Go.text = m_DragonsData4.DragonsGo.ToString();
                Dragons4All.text = m_DragonsData4.DragonsAll.ToString();

                this.ReflushAroundEff();
            }
        }

        this.initSoundEff();
    }

    /// <summary>
    /// Hides all highlights, then shows each slot whose count is at least its target; int.Parse
    /// throws a FormatException if a label holds non-numeric text.
    /// </summary>
    private void ReflushAroundEff()
    {
        Dragons1Around.SetActive(false);
        Dragons2Around.SetActive(false);
        Dragons3Around.SetActive(false);
        Dragons4Around.SetActive(false);
        if (int.Parse(Dragons1Go.text) >= int.Parse(Dragons1All.text))
        {
            Dragons1Around.SetActive(true);
        }
        if (int.Parse(Dragons2Go.text) >= int.Parse(Dragons2All.text))
        {
            Dragons2Around.SetActive(true);
        }
        if (int.Parse(Dragons3Go.text) >= int.Parse(Dragons3All.text))
        {
            Dragons3Around.SetActive(true);
        }
        if (int.Parse(Dragons4Go.text) >= int.Parse(Dragons4All.text))
        {
            Dragons4Around.SetActive(true);
        }
    }

    /// <summary>
    /// Disables the collider and plays the tween forward. Slots 2 to 4 follow the same pattern.
    /// </summary>
    void OnClickDragons1()
    {
        if (!m_IfClickDragons1)
        {
            BoxDragons1.enabled = false;
            m_IfClickDragons1 = true;
            TweenDragons1.Play(true);
            m_MoveDragons1 = true;
        }
    }
    void OnClickDragons2()
    {
        if (!m_IfClickDragons2)
        {
            BoxDragons2.enabled = false;
            m_IfClickDragons2 = true;
            TweenDragons2.Play(true);
            m_MoveDragons2 = true;
        }
    }
    void OnClickDragons3()
    {
        if (!m_IfClickDragons3)
        {
            BoxDragons3.enabled = false;
            m_IfClickDragons3 = true;
            TweenDragons3.Play(true);
            m_MoveDragons3 = true;
        }
    }
    void OnClickDragons4()
    {
        if (!m_IfClickDragons4)
        {
            BoxDragons4.enabled = false;
            m_IfClickDragons4 = true;
            TweenDragons4.Play(true);
            m_MoveDragons4 = true;
        }
    }


    /// <summary>
    /// Calls alternate between legs: after the forward leg it plays the tween back and applies
    /// ChangeStatus(0); after the return leg it clears the click flag and re-enables the collider.
    /// Slots 2 to 4 use indices 1 to 3.
    /// </summary>
    void MoveEndDragons1()
    {
        
        if (m_MoveDragons1)
        {
            m_MoveDragons1 = false;
            TweenDragons1.Play(false);
            this.ChangeStatus(0);
        }
        else
        {
            m_IfClickDragons1 = false;
            BoxDragons1.enabled = true;
        }
    }

    void MoveEndDragons2()
    {
        
        if (m_MoveDragons2)
        {
            m_MoveDragons2 = false;
            TweenDragons2.Play(false);
            this.ChangeStatus(1);
        }
        else
        {
            m_IfClickDragons2 = false;
            BoxDragons2.enabled = true;
        }
    }

    void MoveEndDragons3()
    {
        
        if (m_MoveDragons3)
        {
            m_MoveDragons3 = false;
            TweenDragons3.Play(false);
            this.ChangeStatus(2);
        }
        else
        {
            m_IfClickDragons3 = false;
            BoxDragons3.enabled = true;
        }
    }

    void MoveEndDragons4()
    {
        
        if (m_MoveDragons4)
        {
            m_MoveDragons4 = false;
            TweenDragons4.Play(false);
            this.ChangeStatus(3);
        }
        else
        {
            m_IfClickDragons4 = false;
            BoxDragons4.enabled = true;
        }
    }

    /// <summary>
    /// The clip field is null when the current mission's pack lacks DragonsFinish.
    /// </summary>
    void initSoundEff()
    {
        //音乐模块
        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "DragonsFinish") != null)
        {
            m_NtoNAudioF = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "DragonsFinish");
        }
        else
        {
            m_NtoNAudioF = null;
        }
    }

    void PlayDragonsCollectFEff()
    {
        // Plays only when the effect setting is nonzero.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_NtoNAudioF, false);
        }
    }
}
