/*
 * Shows a free-spin panel with the current spin number, the total number of free spins and the
 * coins won during them, all driven by game events. HandleEventMsg sends CanSpin, StartSpin,
 * FreeSpin and EndFreeSpin to the show, refresh and close steps. Each of those is gated on
 * V_NoviceTips being 1, while EndFreeSpinStart refreshes the coin total whatever that setting is.
 * CheckNeedShow places and opens the panel while free spins remain, and CheckNeedClose tweens it
 * away once none do. m_isPanelShow stops either step from repeating, and the cached totals skip
 * rewriting labels whose values have not changed.
 */
using UnityEngine;

/// <summary>
/// 展示免费旋转时间
/// </summary>
public class ShowFreeSpin_pre : ViewBase, EventHandler
{
    public TweenScale MoveTOShowAnim;
    public UILabel FreeNumLab; //剩余免费旋转数
    public UILabel FreeNumAllLab; //共免费旋转数
    public UILabel FreeBonusAllLab; // 免费旋转获得总的金币

    private bool m_isPanelShow = false; //是否展示界面
    /// <summary>
    /// Both cached totals start at -1 as a not-yet-shown marker, so the first comparison with the
    /// DB value differs and writes the label. CheckNeedClose sets them back to -1 so that a later
    /// panel refreshes its labels again.
    /// </summary>
    private int m_FreeNumAll = -1;     //共免费旋转数
    private float m_FreeBonusAll = -1; // 免费旋转获得总的金币

    // Use this for initialization
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.FreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpinStart, this);
    }

    #region 时间响应回调区
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                CheckNeedShow();
                ShowFreeNumRestart();
            }
        }
        else if (EventId == EM_GAMEEVENT.StartSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                ShowFreeNum();
            }
        }
        else if (EventId == EM_GAMEEVENT.FreeSpin)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                ShowFreeNumRestart();
            }
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
            // Only an EndFreeSpin whose first parameter is "1" can close the panel.
            if (Parameter1 == "1" && m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 1)
            {
                CheckNeedClose();
            }
        }
        else if (EventId == EM_GAMEEVENT.EndFreeSpinStart)
        {
            // This branch has no V_NoviceTips check, so the coin total label is updated even when
            // the other handlers ignore their events.
            ShowFreeBonusAll();
        }
    }
    #endregion


    private void Update()
    {
    }

    /// <summary>
    /// 查看是否需要展现
    /// </summary>
    private void CheckNeedShow()
    {
        // The panel opens only while free spins remain and it is not already up, so repeated
        // CanSpin events do not replay the tween.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && !m_isPanelShow)
        {
            // The branches are tried in order and the first match sets the position. For example,
            // a mission with both CollectTitle != 0 and FreeSpinChangeTitle != 0 gets (0, 250).
            // The DB's FreeSpinPosX/Y are used only when no named layout matched and FreeSpinPosY
            // is nonzero; otherwise the default is (0, 339).
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectIconJackPot")
            {
                this.gameObject.transform.localPosition = new Vector3(0, 205, -130);
            }
            else if ((m_ControlMgr.m_DBMgr.m_slotsDB.CollectTitle != 0)
                    || (m_ControlMgr.m_DBMgr.m_slotsDB.V_FlyWildRankNum == 2))
            {
                this.gameObject.transform.localPosition = new Vector3(0, 250, -130);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle != 0)
            {
                this.gameObject.transform.localPosition = new Vector3(35, 299, -130);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "CollectWildTwo")
            {
                this.gameObject.transform.localPosition = new Vector3(0, 260, -130);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix"
                || m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew"
                || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FortuneEmperor")
            {
                this.gameObject.transform.localPosition = new Vector3(0, 322, -130);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinPosY != 0)
            {
                this.gameObject.transform.localPosition = new Vector3(m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinPosX, 
                    m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinPosY, -130);
            }
            else
            {
                this.gameObject.transform.localPosition = new Vector3(0, 339, -130);
            }

            m_isPanelShow = true;
            // Play(true) runs the scale tween forward to show the panel; CheckNeedClose plays it
            // with false to hide it.
            MoveTOShowAnim.Play(m_isPanelShow);

            ShowFreeNum();
            ShowFreeNumRestart();

            // This runs last because it may fill in V_FreeSpinAll, and it then rewrites both count
            // labels straight from the DB.
            ShowFreeNumStart();
        }
    }

    /// <summary>
    /// 展示当前免费旋转
    /// </summary>
    private void ShowFreeNum()
    {
        int newFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
        int freeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
        // The label shows the ordinal of the current spin, computed as total minus remaining plus
        // one: total 10 with 10 remaining gives 1, and with 3 remaining gives 8. When
        // V_IsNewFreeSpin3 is set and fewer spins remain than V_NewFreeSpin, the plus one is
        // dropped: total 13, remaining 2, new 3 gives 11.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && freeSpinNum - newFreeSpin < 0)
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
        }
        else
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1).ToString();
        }
    }

    /// <summary>
    /// 展示当前免费旋转获得的金币总数
    /// </summary>
    private void ShowFreeBonusAll()
    {
        if (m_FreeBonusAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
        {
            m_FreeBonusAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
            // Casting to long drops the fraction before formatting. "n0" adds group separators and
            // no decimals, so 1234567.8 shows as 1,234,567 under a culture that uses commas.
            FreeBonusAllLab.text = ((long)m_FreeBonusAll).ToString("n0");
        }
    }

    /// <summary>
    /// 展示
    /// </summary>
    private void ShowFreeNumRestart()
    {
        //展示总的免费旋转次数
        if (m_FreeNumAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll)
        {
            m_FreeNumAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll;
            FreeNumAllLab.text = m_FreeNumAll.ToString();
        }

        //展示免费旋转获得的金币总数
        if (m_FreeBonusAll != m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll)
        {
            m_FreeBonusAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinBonusAll;
            FreeBonusAllLab.text = ((long)m_FreeBonusAll).ToString("n0");
        }
    }

    /// <summary>
    /// 展示启动rtn免费旋转
    /// </summary>
    public void ShowFreeNumStart()
    {
        // A zero total counts as unset and is filled with the remaining count, written back into
        // the shared slots DB. A fresh run of 10 spins therefore shows 1 of 10.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll == 0)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
        }
        int newFreeSpin = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;
        int freeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsNewFreeSpin3 && freeSpinNum - newFreeSpin < 0)
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum).ToString();
        }
        else
        {
            FreeNumLab.text = (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll - m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum + 1).ToString();
        }
        // Unlike ShowFreeNumRestart, this writes the total label directly and does not update the
        // m_FreeNumAll cache.
        FreeNumAllLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAll.ToString();
    }

    /// <summary>
    /// 检查是否需要隐藏
    /// </summary>
    private void CheckNeedClose()
    {
        // The panel closes only when no spins remain and it is open. The caches go back to -1 so
        // the next CheckNeedShow rewrites the labels.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum <= 0 && m_isPanelShow)
        {
            m_FreeNumAll = -1;
            m_FreeBonusAll = -1;
            m_FreeBonusAll = -1;

            m_isPanelShow = false;
            MoveTOShowAnim.Play(m_isPanelShow);
        }
    }
}
