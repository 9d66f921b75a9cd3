/*
 * Rebuilds a vertical list of race reward rows each time F_InitAllReward is called. Any rows from
 * an earlier call are destroyed first. New rows are created from a prefab until there is one for
 * each reward slot, and each row is told its own index. Dragging on the list is turned on only
 * when there are more rows than fit in the view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RaceReward_pre : ViewBase
{

    public GameObject RewardBoxPre;

    public GameObject ListRoot;

    public UIDraggablePanel ListDrag;

    private int m_NeedShowNum;

    public UILabel RaceLevel;

    /// <summary>
    /// Vertical step between rows; it is negative, so each new row sits lower than the one before
    /// it.
    /// </summary>
    private int m_BoxHeght = -65;

    private int m_StartY = 220;

    private List<RaceRewardBox_pre> m_RewardList = new List<RaceRewardBox_pre>();

    /// <summary>
    /// Row count up to which the list is left fixed; dragging starts at 7 rows.
    /// </summary>
    private int m_CanDragMaxNum = 6;


    public void F_InitAllReward()
    {
        safeUseDB();
        foreach (var item in m_RewardList)
        {
            UnityEngine.Object.Destroy(item.gameObject);
        }
        // Clearing the list after destroying the rows means CheckEnoughBox always builds a fresh
        // set here.
        m_RewardList.Clear();

        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceLevel != string.Empty)
        {
            RaceLevel.enabled = true;
            RaceLevel.text = m_ControlMgr.m_DBMgr.m_RaceDB.V_RaceLevel;
        }
        else
        {
            RaceLevel.enabled = false;
        }
        
        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_RaceDB.V_GetReawardNum;
        CheckEnoughBox();
        for (int i = 0; i < m_NeedShowNum; i++)
        {
            // Indexing relies on CheckEnoughBox having added one row for each reward slot from 0
            // up to m_NeedShowNum - 1.
            m_RewardList[i].F_InitRankBox(i);
        }
        CheckCanDragItem();
    }

    private void CheckEnoughBox()
    {
        if (m_NeedShowNum > m_RewardList.Count)
        {
            for (int i = m_RewardList.Count; i < m_NeedShowNum; i++)
            {
                CreateBox(i);
            }
        }
        else if (m_NeedShowNum < m_RewardList.Count)
        {
            for (int i = m_NeedShowNum; i < m_RewardList.Count; i++)
            {
                m_RewardList[i].gameObject.SetActive(false);
            }
        }
    }

    private void CreateBox(int index)
    {
        GameObject obj;
        obj = (GameObject)Instantiate(RewardBoxPre);
        obj.name = "RewardBox_" + index;
        obj.transform.parent = ListRoot.transform;
        // Row y is 220 + index * -65, for example index 3 gives 25; z of -1 draws the row in front
        // of the list root.
        obj.transform.localPosition = new Vector3(0f, m_StartY + (index * m_BoxHeght), -1f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Only rows whose prefab contains a RaceRewardBox_pre are kept in the list.
        RaceRewardBox_pre boxSprites = (RaceRewardBox_pre)obj.GetComponentInChildren<RaceRewardBox_pre>();
        if (boxSprites != null)
        {
            m_RewardList.Add(boxSprites);
        }
    }



    private void CheckCanDragItem()
    {
        if (m_NeedShowNum > m_CanDragMaxNum)
        {
            ListDrag.enabled = true;
        }
        else
        {
            ListDrag.enabled = false;
        }
    }

}
