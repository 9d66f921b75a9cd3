/*
 * Turns changed-wild cells into multiplier wilds row by row. Start picks the prefab from
 * ChWildNum67 and arms the sequence. Update waits m_TimeDaly2 (1 s) and then handles rows 0
 * through m_NowRow, one for each time m_TimeDaly elapses. For every V_ChangeWildIndex cell in a
 * row it spawns the prefab, plays a sound and shakes the camera. After the last row it sets
 * m_IfEndDelay on the reward panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChWildDouble_pre : ViewBase
{

    public GameObject[] ChWildDoubleNum;

    /// <summary>
    /// ChangeWildOk means the sequence is running; ChangeWildOk2 means the opening delay has passed
    /// and rows are being handled.
    /// </summary>
    private bool ChangeWildOk;
    private bool ChangeWildOk2;

    private float m_TimeCount;
    /// <summary>
    /// Left at its default 0 here, so once rows start one row is handled each frame.
    /// </summary>
    private float m_TimeDaly;
    private float m_TimeCount2;
    private float m_TimeDaly2 = 1f;
    /// <summary>
    /// A value of 4 covers rows 0 to 4; m_BackRow is the next row to handle.
    /// </summary>
    private int m_NowRow = 4;
    private int m_BackRow;

    private GameObject ChWildDoubleNumObj;

    // Audio
    private AudioClip m_DiamondStartAudio;

    // Use this for initialization
    public void Start()
    {
        safeUseDB();
        initSoundEff();

        // Values 2, 3 and 5 choose prefabs 0, 1 and 2. Any other value leaves the prefab null: no
        // wilds spawn, but the sequence still runs and sets m_IfEndDelay.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.ChWildNum67)
        {
            case 2:
                ChWildDoubleNumObj = ChWildDoubleNum[0];
                break;

            case 3:
                ChWildDoubleNumObj = ChWildDoubleNum[1];
                break;

            case 5:
                ChWildDoubleNumObj = ChWildDoubleNum[2];
                break;

            default:
                break;
        }

        ChangeWildOk = true;
    }

    public void Update()
    {
        if (ChangeWildOk)
        {
            m_TimeCount2 += Time.deltaTime;
            if (!ChangeWildOk2  && m_TimeCount2 >= m_TimeDaly2)
            {
                m_TimeCount2 = 0f;
                ChangeWildOk2 = true;
            }

            if (ChangeWildOk2)
            {
                m_TimeCount += Time.deltaTime;
                if (m_TimeCount >= m_TimeDaly)
                {
                    m_TimeCount = 0f;
                    CreateWildAnimInRow(m_BackRow);
                    m_BackRow++;
                    // After row 4, m_BackRow becomes 5 and the sequence stops. Every flag is
                    // cleared and nothing sets ChangeWildOk again, so it runs once per component.
                    if (m_BackRow >= m_NowRow + 1)
                    {
                        m_BackRow = 0;
                        m_TimeCount2 = 0f;
                        ChangeWildOk2 = false;
                        ChangeWildOk = false;
                        GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>().m_IfEndDelay = true;
                    }

                }
                
            }
        }
    }

    public void CreateWildAnimInRow(int row)
    {
        // Cells are numbered in blocks of 3 per row, or 4 on a FourToFive panel: row 2 covers 6 to
        // 8, or 8 to 11.
        int start = row * 3;
        int end = start + 3;
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            start = row * 4;
            end = start + 4;
        }

        int a = 0;

        List<int> IconIndexList = m_ControlMgr.m_DBMgr.m_slotsDB.V_ChangeWildIndex;
        for (int i = 0; i < IconIndexList.Count; i++)
        {
            a = IconIndexList[i];
            if (a >= start && a < end && ChWildDoubleNumObj != null)
            {
                CreatWildObj(a, ChWildDoubleNumObj);
                PlayDiamondStartEff();
                // Reset before Play restarts the camera scale tween for each wild, so several
                // wilds in one row restart it again and again.
                GameObject.Find("Camera").GetComponent<TweenScale>().Reset();
                GameObject.Find("Camera").GetComponent<TweenScale>().Play(true);
            }
        }
    }

    public void CreatWildObj(int index, GameObject preObj)
    {
        Vector3 pos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(index);
        GameObject obj = (GameObject)MonoBehaviour.Instantiate(preObj);
        obj.name = "ChWildDouble_" + index;
        obj.transform.parent = transform;
        obj.transform.localPosition = pos;

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
        {
            // Applied only when either icon-count list is non-empty. Example: a V_AddIconDList
            // value of 100 gives 4 - 0.1 - 0.2 = 3.7 added to z.
            float pos_z = 4f - m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[index] * 0.001f - 0.2f;
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, obj.transform.localPosition.z + pos_z);
        }


        obj.transform.localScale = new Vector3(1, 1, 1);
    }


    #region   oooooooooooooooooo  SoundEffect  oooooooooooooooooooooooooooooooo  audio  oooooooooooooooooooooo  声音部分oooooooooooooooooooo

    private void initSoundEff()
    {
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "ChWildStart2") != null)
        {
            m_DiamondStartAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "ChWildStart2");
        }
        else
        {
            // A null clip makes PlayDiamondStartEff skip silently.
            m_DiamondStartAudio = null;
        }
    }

    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_DiamondStartAudio != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_DiamondStartAudio);
        }
    }
    #endregion oooooooooooooooooo  SoundEffect  oooooooooooooooooooooooooooooooo  audio  oooooooooooooooooooooo  声音部分oooooooooooooooooooo

}
