using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The reel machine: holds the reel columns ("Row_1", "Row_2", ... below it, each carrying a
/// Slots_RowPre one level further down), sets them up before their Start, rolls them on StartSpin,
/// stops them one after the other on the server result (slotsResultOk) and sends SpinEnd once the
/// last column has landed, and once when the columns first stand at the start (SlotsWinLineMgr
/// skips the win rule for that one, its start-up pass, and RaceingPanel_pre lets the player leave).
/// The columns call its effect methods through transform.parent.parent.
/// </summary>
public class Slots_5_3Pre : ViewBase, EventHandler
{
    /// <summary>
    /// Shown over the column that waits for a third bonus/scatter symbol; moved to that column's x.
    /// It sits beside the Row_ objects, so their local x applies to it.
    /// </summary>
    public GameObject BonusScatterEff;

    /// <summary>
    /// Looped while a column waits for a third bonus/scatter symbol.
    /// </summary>
    public AudioClip BonusScatterSoundEff;

    /// <summary>
    /// Stop sounds by type, played instead of the normal stop sound after
    /// Slots_RowPre.F_ChangeSpeedSound(type).
    /// </summary>
    public AudioClip[] NewSpeedSoundEff;

    /// <summary>
    /// With the pack's SpeedUp: the waiting column's speed-up effect (SpeedUpAnim_pre), and the
    /// highlight of each symbol it waits after (firstSpeedUpAnim_pre, with firstSpeedUp).
    /// </summary>
    public GameObject SpeedUpAnimPre;
    public GameObject FirstSpeedUpAnimPre;

    // The speed-up effects shown while a column waits.
    private List<GameObject> m_SpeedUpObjs = new List<GameObject>();

    // The columns, in the order Row_1, Row_2, ...
    private List<Slots_RowPre> m_RowList = new List<Slots_RowPre>();

    // Columns that have landed this spin.
    private List<int> m_RowInList = new List<int>();

    // The next column to tell to stop.
    private int m_NextStopRow;

    // The column being told to stop.
    private int m_NowStopRow = -1;

    // The column under the wait effect, -1 for none.
    private int m_BonusScatterRow = -1;

    private AudioSource m_BonusScatterSource;

    private bool m_IsSpinning;

    private bool m_IsResultOk;

    // Stop was pressed before the result arrived.
    private bool m_IsStopAsk;

    private bool m_NeedSendSpinEnd;

    void Awake()
    {
        safeUseDB();
        int slotType = GetSlotType();
        // Columns are numbered from 0 in the order Row_1, Row_2, ...; each one is set up here,
        // before its own Start builds the strip.
        for (int i = 0; ; ++i)
        {
            Transform rowTf = transform.Find("Row_" + (i + 1));
            if (rowTf == null)
            {
                break;
            }
            Slots_RowPre row = rowTf.GetComponentInChildren<Slots_RowPre>();
            if (row.recvObj == null)
            {
                row.recvObj = this.gameObject;
            }
            row.F_InitImg(i, true, slotType, rowTf.localPosition.y);
            m_RowList.Add(row);
        }
    }

    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinStop, this);
        RegisterEventHandle(EM_GAMEEVENT.PropWildAnim, this);
        if (BonusScatterEff != null)
        {
            BonusScatterEff.SetActive(false);
        }
        m_NeedSendSpinEnd = true;
    }

    void Update()
    {
        // SpinEnd goes out one Update after the last column landed, so that column has finished
        // its own end-of-stop work (Slots_RowPre clears its end change on SpinEnd).
        if (m_NeedSendSpinEnd)
        {
            m_NeedSendSpinEnd = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.SpinEnd, null, null);
        }
    }

    /// <summary>
    /// The speed set of Slots_RowPre.F_InitImg, by the most icons a column shows: 3 uses the
    /// defaults (0), 4 the "4" speeds (1), 5 the "5" speeds (3).
    /// </summary>
    private int GetSlotType()
    {
        int maxIcon = 0;
        List<int> iconEachRow = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow;
        for (int i = 0; i < iconEachRow.Count; ++i)
        {
            if (iconEachRow[i] > maxIcon)
            {
                maxIcon = iconEachRow[i];
            }
        }
        if (maxIcon >= 5)
        {
            return 3;
        }
        if (maxIcon == 4)
        {
            return 1;
        }
        return 0;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            if (!m_IsSpinning || m_IsResultOk)
            {
                return;
            }
            m_IsResultOk = true;
            if (m_IsStopAsk)
            {
                StopAllRow();
            }
            else
            {
                StopNextRow();
            }
        }
        else if (EventId == EM_GAMEEVENT.SpinStop)
        {
            if (!m_IsSpinning)
            {
                return;
            }
            // Columns can only stop on a result; a stop pressed before it is kept for then.
            if (m_IsResultOk)
            {
                StopAllRow();
            }
            else
            {
                m_IsStopAsk = true;
            }
        }
        else if (EventId == EM_GAMEEVENT.PropWildAnim && Parameter1 != "0")
        {
            // A round of the wild prop (WildPropMain_pre) on one cell: its symbol plays it and
            // answers "0" when done.
            int cell = int.Parse(Parameter2);
            int row = m_ControlMgr.m_DBMgr.m_slotsDB.F_GetRowNum(cell);
            m_RowList[row].F_StartPropWildAnim(cell - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[row], int.Parse(Parameter1));
        }
    }

    /// <summary>
    /// Rolls every column; free spins use the free-spin speeds.
    /// </summary>
    public void StartSpin()
    {
        m_IsSpinning = true;
        m_IsResultOk = false;
        m_IsStopAsk = false;
        m_NeedSendSpinEnd = false;
        m_NextStopRow = 0;
        m_RowInList.Clear();
        StopBonusScatterEff();
        bool isFree = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0;
        for (int i = 0; i < m_RowList.Count; ++i)
        {
            // the last wild prop's wilds go back to their symbols
            m_RowList[i].F_ShowHideIcon();
            m_RowList[i].F_RunOut(isFree);
        }
    }

    // Tells the next column to stop on the result.
    private void StopNextRow()
    {
        if (m_NextStopRow >= m_RowList.Count)
        {
            return;
        }
        m_NowStopRow = m_NextStopRow;
        m_NextStopRow++;
        m_RowList[m_NowStopRow].F_RecvEnd(IsBonusScatterWait(m_NowStopRow));
    }

    // The stop button: every column not yet told stops at once.
    private void StopAllRow()
    {
        while (m_NextStopRow < m_RowList.Count)
        {
            m_NowStopRow = m_NextStopRow;
            m_NextStopRow++;
            m_RowList[m_NowStopRow].F_RecvEnd(false, true);
        }
    }

    /// <summary>
    /// A column waits longer when exactly two earlier columns show a bonus (12 or 17), or exactly
    /// two show a scatter (13, and 9 on turntable machines): the same symbols Slots_RowPre looks
    /// for while it waits.
    /// </summary>
    private bool IsBonusScatterWait(int rowNum)
    {
        int bonusNum = 0;
        int scatterNum = 0;
        bool isTurntable = m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType != string.Empty;
        for (int i = 0; i < rowNum; ++i)
        {
            List<string> iconList = new List<string>(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetSlotsRowInfo(i).Split(','));
            if (iconList.Contains("12") || iconList.Contains("17"))
            {
                bonusNum++;
            }
            if (iconList.Contains("13") || (isTurntable && iconList.Contains("9")))
            {
                scatterNum++;
            }
        }
        return bonusNum == 2 || scatterNum == 2;
    }

    /// <summary>
    /// Sent by a column as it nears its stop: the next column is told to stop.
    /// </summary>
    void RowStartEnd()
    {
        if (m_IsSpinning && m_IsResultOk)
        {
            StopNextRow();
        }
    }

    /// <summary>
    /// Sent by a column once it has landed; after the last one SpinEnd is sent.
    /// </summary>
    void RowInEnd(int rowNum)
    {
        if (rowNum == m_BonusScatterRow)
        {
            StopBonusScatterEff();
        }
        if (!m_IsSpinning)
        {
            return;
        }
        if (!m_RowInList.Contains(rowNum))
        {
            m_RowInList.Add(rowNum);
        }
        if (m_RowInList.Count >= m_RowList.Count)
        {
            m_IsSpinning = false;
            StopBonusScatterEff();
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_MiddleBigIcon != string.Empty && m_ControlMgr.m_DBMgr.m_slotsDB.V_IfMiddleBigIcon)
            {
                // The middle big icon grows first; SpinEnd follows its end.
                GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().F_PlayMiddleBigIcon(gameObject, "MiddleBigIconEnd");
                return;
            }
            m_NeedSendSpinEnd = true;
        }
    }

    void MiddleBigIconEnd()
    {
        m_NeedSendSpinEnd = true;
    }

    /// <summary>
    /// Redraws the icons of every column.
    /// </summary>
    public void F_RefrushAllIcon()
    {
        for (int i = 0; i < m_RowList.Count; ++i)
        {
            m_RowList[i].F_RefrushIcon();
        }
    }

    /// <summary>
    /// Called by the column being told to stop when it starts waiting for a third bonus/scatter.
    /// </summary>
    public void PlayBonusScatterEff()
    {
        m_BonusScatterRow = m_NowStopRow;
        if (BonusScatterEff != null && m_BonusScatterRow >= 0)
        {
            Vector3 rowPos = m_RowList[m_BonusScatterRow].transform.parent.localPosition;
            BonusScatterEff.transform.localPosition = new Vector3(rowPos.x, BonusScatterEff.transform.localPosition.y, BonusScatterEff.transform.localPosition.z);
            BonusScatterEff.SetActive(true);
        }
        if (BonusScatterSoundEff != null && (m_BonusScatterSource == null || !m_BonusScatterSource.isPlaying))
        {
            m_BonusScatterSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusScatterSoundEff, true);
        }
        SlotsMachineDB db = m_ControlMgr.m_DBMgr.m_slotsDB;
        if (m_BonusScatterRow >= 0 && (db.V_SpeedUpAnimName != string.Empty || db.V_SpeedUpType != string.Empty))
        {
            SpeedUpAnim_pre speedUp = AddSpeedUp(SpeedUpAnimPre).GetComponent<SpeedUpAnim_pre>();
            speedUp.F_Init(m_BonusScatterRow);
            speedUp.F_StartAnim();
        }
        if (m_BonusScatterRow >= 0 && db.V_FirstSpeedUpAnimName != string.Empty)
        {
            // the bonus (12, 17) and scatter (13) symbols of the earlier columns; type 2 is the free-spin look
            for (int cell = 0; cell < db.V_AddIconEachRow[m_BonusScatterRow]; ++cell)
            {
                int icon = db.F_GetIconIntByIndex(cell);
                if (icon == (int)EM_SoltsIconInfo.icon_bonus || icon == (int)EM_SoltsIconInfo.icon_scattee || icon == (int)EM_SoltsIconInfo.icon_SpinBonus)
                {
                    firstSpeedUpAnim_pre first = AddSpeedUp(FirstSpeedUpAnimPre).GetComponent<firstSpeedUpAnim_pre>();
                    first.F_Init(db.V_FreeSpinNum > 0 ? 2 : 0);
                    first.StartAnim(cell);
                }
            }
        }
    }

    private GameObject AddSpeedUp(GameObject prefab)
    {
        GameObject obj = (GameObject)Instantiate(prefab);
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        m_SpeedUpObjs.Add(obj);
        return obj;
    }

    public void StopBonusScatterEff()
    {
        m_BonusScatterRow = -1;
        if (BonusScatterEff != null)
        {
            BonusScatterEff.SetActive(false);
        }
        if (m_BonusScatterSource != null && m_BonusScatterSource.isPlaying)
        {
            m_BonusScatterSource.Stop();
        }
        m_BonusScatterSource = null;
        for (int i = 0; i < m_SpeedUpObjs.Count; ++i)
        {
            Destroy(m_SpeedUpObjs[i]);
        }
        m_SpeedUpObjs.Clear();
    }

    public void PlayNewSpeedEff(int type)
    {
        if (NewSpeedSoundEff != null && type >= 0 && type < NewSpeedSoundEff.Length && NewSpeedSoundEff[type] != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(NewSpeedSoundEff[type], false);
        }
    }

    /// <summary>
    /// A column in V_LockWildSoundList stopped: plays the mission pack's clip named V_LockWildSound.
    /// </summary>
    public void PlayLockWildEff()
    {
        PlayResPackSound(m_ControlMgr.m_DBMgr.m_slotsDB.V_LockWildSound);
    }

    /// <summary>
    /// A column stopped on a wild during free spins: plays the mission pack's clip named
    /// V_FreespinWildSound.
    /// </summary>
    public void PlayFreeSpinWildEff()
    {
        PlayResPackSound(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreespinWildSound);
    }

    private void PlayResPackSound(string clipName)
    {
        AudioClip clip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, clipName);
        if (clip != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(clip, false);
        }
    }
}
