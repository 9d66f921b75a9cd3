/*
 * Shows the player's level and an experience bar, animating the bar from the value last shown up
 * to the level DB's current experience. Data changes arrive as events: PlayerInfoChange and
 * VipInfoOk refresh the display, slotsResultOk recomputes the target ratio, and SelfLog builds a
 * level popup from a prefab. A click requests the self log, and a close button destroys the popup
 * and frees its "ExpIcon" resources. A separate history button toggles the race history list,
 * using a close flag that OnHistoryEnd consumes.
 */
using UnityEngine;
using System;

public class LvExpShow_pre : ViewBase , EventHandler
{
    public UILabel LvNum;
    public UISlider ExpSlider;
    public GameObject ExpAddEff;

    //Count
    public GameObject CountLevelPre;
    GameObject m_CountLevelObj;
    /// <summary>
    /// The lowest ratio of current to needed experience seen so far. showInfo only ever lowers it.
    /// </summary>
    float m_UpLevelPercent;
    float m_NeedUpInfo;
    bool m_CountShow;

    bool m_AnimPlayValue;
    /// <summary>
    /// m_nowExp is the experience the bar currently shows and starts at 0, so the first refresh
    /// with any experience animates up from empty.
    /// </summary>
    double m_nowExp;
    /// <summary>
    /// Set to the whole gap in units per second, so each animation takes about one second whatever
    /// the size of the gap.
    /// </summary>
    double m_Speed;

    // the race history list the history button shows (the self log's t_history)
    public RaceScenceHistory_pre History;
    bool m_IfShowHistory;//是否显示和返回按钮
    bool m_IfHistoryCloseCall;
    bool m_CloseAfterHistory;
    bool m_IfDelete;
    float m_DeleteGo;
    float m_DeletaTime = 4f;
    bool HasClick;
    public bool IfScence = true;
	// Use this for initialization
	void Start () {
		RegisterEventHandle(EM_GAMEEVENT.PlayerInfoChange , this);
        RegisterEventHandle(EM_GAMEEVENT.SelfLog , this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.PropCoinDiamEff , this);
        RegisterEventHandle(EM_GAMEEVENT.VipInfoOk , this);
        // E.g. 250 of 1000 needed gives 0.25. showInfo compares later ratios against this value.
        m_UpLevelPercent = (float )m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum /(float )m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
        showInfo();
	}
	void Update()
	{
		if(m_AnimPlayValue)
		{
			m_nowExp = m_nowExp + m_Speed * Time.deltaTime;

			// Clamps at the target so the bar never overshoots, then stops animating.
			if(m_nowExp >= m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum)
			{
				m_nowExp = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum;
				m_AnimPlayValue = false;
			}
			ExpSlider.sliderValue = (float )m_nowExp/m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
		}
	}
	
	public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
	{
        switch (EventId)
        {
            case EM_GAMEEVENT.SelfLog:
                {
                    InstantiateCountLevel();
                }
                break;

            case (EM_GAMEEVENT.PlayerInfoChange):
                {
                    showInfo();
                }
                break;
            case (EM_GAMEEVENT.VipInfoOk):
				{
				   showInfo();
				}
                break;
            // These events are registered but change nothing here.
            case (EM_GAMEEVENT.PropCoinDiamEff):
            case EM_GAMEEVENT.StartSpin:
                break;
            case (EM_GAMEEVENT.slotsResultOk):
                {
                    // During free spins, or at their first end, novice mode recomputes only when
                    // V_NewFreeSpin is one more than V_FreeSpinNum or a free spin was selected;
                    // otherwise it returns with m_NeedUpInfo unchanged.
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstEndFreeSpin)
                    {
                        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips==1)
                        {
                            //当网络消息中有一次freespin返回时，并且为新手模式时，再让该经验条滚动
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin == m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1 || m_ControlMgr.m_DBMgr.m_slotsDB.V_IsSellectFreeSpin)
                            {
                                m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
                                // Capped at 1 so experience above the need never reads as more
                                // than a full bar.
                                if (m_NeedUpInfo > 1)
                                    m_NeedUpInfo = 1;
                            }
                            else
                                return;
                        }
                        else
                        {
                            m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
                            if (m_NeedUpInfo > 1)
                                m_NeedUpInfo = 1;
                        }
                        
                    }
                    else
                    {
                        m_NeedUpInfo = (float)m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum / (float)m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
                        if (m_NeedUpInfo > 1)
                            m_NeedUpInfo = 1;
                    }
                }
                break;
        }
    }
    void CloseExpAddEff()
    {
        if (ExpAddEff != null)
        {
            ExpAddEff.SetActive(false);
        }
    }
    void showInfo()
	{
		LvNum.text = m_ControlMgr.m_DBMgr.m_LvDB.V_Level .ToString();
		// Experience that rose is animated; experience that fell or stayed the same, e.g. after a
		// level change, snaps straight to the new value.
		if(m_nowExp <m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum )
		{
			m_Speed = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum - m_nowExp;
			m_AnimPlayValue = true;

            if (ExpAddEff != null)
            {
                ExpAddEff.SetActive(true);
                // The effect hides itself three seconds later through CloseExpAddEff.
                Invoke("CloseExpAddEff", 3f);
            }
		}
		else
		{
		    m_nowExp = m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum;
            ExpSlider.sliderValue = (float)m_nowExp / m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
		}
		m_NeedUpInfo = (float )m_ControlMgr.m_DBMgr.m_LvDB.V_CutExpNum /(float )m_ControlMgr.m_DBMgr.m_LvDB.V_NowNeedExpNum;
		if (m_NeedUpInfo > 1)
		    m_NeedUpInfo = 1;
		// A higher ratio, e.g. 0.4 over a stored 0.25, returns and leaves the bar to the Update
		// animation. An equal or lower ratio, e.g. 0.1, becomes the stored value and is written to
		// the slider at once.
		if (m_NeedUpInfo > m_UpLevelPercent) return;
		m_UpLevelPercent = m_NeedUpInfo;
		if (IfScence)
		    ExpSlider.sliderValue = m_UpLevelPercent;
		else
		    ExpSlider.sliderValue = m_UpLevelPercent;
	}

    /// <summary>
    /// Instantiate log obj and show it with tween anim.
    /// </summary>
    private void InstantiateCountLevel()
    {
        SettingDB.WinsLog tempWinLog = m_ControlMgr.m_DBMgr.m_SettingDB.V_SelfLog;
        // Any earlier popup is destroyed and its "ExpIcon" resources freed, so there is only ever
        // one popup.
        if (m_CountLevelObj)
        {
            Destroy(m_CountLevelObj.gameObject);
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ExpIcon");
        }
        // Built from the log captured at the start of the method and placed at an offset that
        // depends on IfScence.
        m_CountLevelObj = UnityEngine.Object.Instantiate(CountLevelPre) as GameObject;
        m_CountLevelObj.name = "CountLevel";
        m_CountLevelObj.transform.parent = transform;
        m_CountLevelObj.transform.localScale = new Vector3(1, 1, 1);
        if(IfScence)
        m_CountLevelObj.transform.localPosition = new Vector3(20, -50, -130);
        else
        m_CountLevelObj.transform.localPosition = new Vector3(-490, 24, -130);
        CountLevel_pre tempCountLevel = m_CountLevelObj.GetComponent<CountLevel_pre>();
        if (tempCountLevel != null)
            tempCountLevel.InitCountLevel(
                tempWinLog.MyLevel,
                tempWinLog.LeftLevel,
                tempWinLog.RightLevel,
                tempWinLog.LeftName,
                tempWinLog.RightName,
                tempWinLog.NextLevelExp,
                tempWinLog.NextLevelBonus,
                tempWinLog.NextLevelBet,
                false);
    }

    void CountInfoMoveEnd()
    {
    }

    private void OnClick()
    {
        // Only one self log request is sent until OnClickClose resets HasClick.
        if (HasClick) return;
        HasClick = true;
        m_ControlMgr.m_DBMgr.m_SettingDB.F_GetSelfLog();
    }

    private void OnClickClose()
    {

        if (m_CountLevelObj)
        {
            Destroy(m_CountLevelObj.gameObject);
            m_CountLevelObj = null;
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("ExpIcon");
        }
        HasClick = false;
    }

    private void ShowCountNum()
    {
    }

    /// <summary>
    /// 处理点击history按钮
    /// </summary>
    private void OnClickHistory()
    {
        // A second press does not hide the list at once; it only marks a close request for
        // OnHistoryEnd.
        if (m_IfShowHistory)
        {
            OnClickHistoryEnd();
        }
        else
        {
            m_IfShowHistory = true;
            m_IfHistoryCloseCall = false;
            History.F_InitAllHistory();
        }
    }

    private void OnClickHistoryEnd()
    {
        m_IfHistoryCloseCall = true;
    }
    private void OnHistoryEnd()
    {
        // Without a pending close request this call does nothing, so the list stays marked as
        // shown.
        if (m_IfHistoryCloseCall)
        {
            m_IfHistoryCloseCall = false;
            m_IfShowHistory = false;
            if (m_CloseAfterHistory)
            {
                m_CloseAfterHistory = false;
            }
        }

    }

}
