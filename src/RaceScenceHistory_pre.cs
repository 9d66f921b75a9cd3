/*
 * Keeps a scrollable list of scene win history rows, one for each entry reported by the settings
 * data. F_InitAllHistory shows a "no wins" tip when there are no entries. It then creates any
 * missing rows, each with its index, and turns on dragging only when more rows exist than fit in
 * the view. CleamAllHistoryObj destroys every row and asks the atlas manager to drop the resources
 * tagged "history", so the next init builds the list from scratch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaceScenceHistory_pre : ViewBase
{

    public GameObject ListRoot;

    public GameObject HistoryBoxPre;

    public UIDraggablePanel ListDrag;

    public UISprite NoWinTip;

    private int m_NeedShowNum;

    public GameObject Obj;

    private List<RaceScenceHistoryBox_pre> m_HistoryList = new List<RaceScenceHistoryBox_pre>();

    private int m_BoxHeght = -130;

    private int m_StartY = 90;

    /// <summary>
    /// Dragging is enabled from 4 rows up.
    /// </summary>
    private int m_CanDragMaxNum = 3;


    public void F_InitAllHistory()
    {
        UnityEngine.Debug.Log("初始化历史信息");
        safeUseDB();
        m_NeedShowNum = m_ControlMgr.m_DBMgr.m_SettingDB.V_GetScenceHistoryNum;
        // The "no wins" tip is shown only when the history count is zero or negative.
        if (m_NeedShowNum > 0)
        {
            NoWinTip.enabled = false;
        }
        else
        {
            NoWinTip.enabled = true;
        }
        CheckEnoughBox();
        CheckCanDragItem();

    }

    private void CheckEnoughBox()
    {
        // Rows already in the list are kept, so only indices from the current count up to
        // m_NeedShowNum - 1 are created.
        if (m_NeedShowNum > m_HistoryList.Count)
        {
            for (int i = m_HistoryList.Count; i < m_NeedShowNum; i++)
            {
                CreateBox(i);
            }
        }
        else if (m_NeedShowNum < m_HistoryList.Count)
        {
            for (int i = m_NeedShowNum; i < m_HistoryList.Count; i++)
            {
                m_HistoryList[i].gameObject.SetActive(false);
            }
        }
    }

    private void CreateBox(int index)
    {
        GameObject obj;
        obj = (GameObject)Instantiate(HistoryBoxPre);
        obj.name = "HistoryBox_" + index;
        obj.transform.parent = ListRoot.transform;
        // Row y is 90 + index * -130, for example index 2 gives -170.
        obj.transform.localPosition = new UnityEngine.Vector3(0f, m_StartY + (index * m_BoxHeght), -1f);
        obj.transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
        RaceScenceHistoryBox_pre boxSprites = (RaceScenceHistoryBox_pre)obj.GetComponentInChildren<RaceScenceHistoryBox_pre>();
        if (boxSprites != null)
        {
            // The index is passed in before Start runs on the new row, so the row reads the right
            // history entry.
            boxSprites.F_InitHistoryBox(index);
            m_HistoryList.Add(boxSprites);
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

    public void CleamAllHistoryObj()
    {
        for (int i = 0; i < m_HistoryList.Count; i++)
        {
            UnityEngine.Object.Destroy(m_HistoryList[i].gameObject);
        }
        m_HistoryList.Clear();
        // Clears atlas resources by the "history" tag after the rows are gone.
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("history", false);
    }

    public int GetSonNum()
    {
        // Counts every child under the list root, including hidden rows and anything else parented
        // there, not just m_HistoryList.
        return ListRoot.transform.childCount;
    }

}
