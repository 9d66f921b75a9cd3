/*
 * Computes screen positions for a layout of reward icons arranged in columns. F_InitIconPos(type)
 * picks the column count, the spacing and how many icons each column holds. It then places each
 * column's starting point so the whole layout is centred on (m_MiddleX, m_MiddleY). InitIconPos
 * expands those starting points into one flat list, column by column. F_GetPosByIconIndex reads
 * from that list. F_LoadConfig does nothing, so F_InitIconPos must run before any position lookup.
 */
#region using

using System.Collections.Generic;
using UnityEngine;

#endregion

/// <summary>
/// 奖励图标位置信息
/// </summary>
public class RewardInfoConfig : ConfigBase
{

    /// <summary>
    /// 存储图标位置的列表
    /// </summary>
    private List<Vector3> m_IconPos = new List<Vector3>();
    /// <summary>
    /// 存储每列起始位置
    /// </summary>
    private List<Vector3> m_IconPosStart = new List<Vector3>();
    /// <summary>
    /// 每个图标之间的位置横纵相隔
    /// </summary>
    private int m_RowNum;
    /// <summary>
    /// m_RowPexL is the horizontal distance between columns and m_RowPexW is the vertical distance
    /// between icons in the same column.
    /// </summary>
    private int m_RowPexL;
    private int m_RowPexW;

    //存储图标的位置个数信息
    private List<int> m_EachRowCount = new List<int>();

    //屏幕中间点位置
    private int m_MiddleX = 2;
    /// <summary>
    /// Every computed position is offset from this centre point.
    /// </summary>
    private int m_MiddleY = 57;

    public RewardInfoConfig()
    { 
    }

    /// <summary>
    /// 加载奖励图标位置信息
    /// </summary>
    public override void F_LoadConfig()
    {

    }

    /// <summary>
    /// 获取指定位置的值
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Vector3 F_GetPosByIconIndex(int index)
    {
        // An index past the last computed position logs an error and returns the origin instead of
        // a position.
        if (index < m_IconPos.Count)
            return m_IconPos[index];
        Debug.LogError("没有找到指定序号的位置，序号为："+index);
        return new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 初始化每个图标的位置信息
    /// </summary>
    /// <param name="type"></param>
    public void F_InitIconPos(int type)
    {
        //设置基础位置
        m_IconPosStart.Clear();
        m_EachRowCount.Clear();
        // Cases 0 and 4 build the same 5×3 layout. Case 3 uses columns of 3, 4, 5, 4, 3 icons,
        // each column centred vertically on its own.
        switch (type)
        {
            case 0:

                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 184;
                //依次加入每列个数
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                break;
            case 1:
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 138;
                //依次加入每列个数
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(4);
                break;
            case 2:
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 110;
                //依次加入每列个数
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(5);
                break;
            case 3:
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 110;
                //依次加入每列个数
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(5);
                m_EachRowCount.Add(4);
                m_EachRowCount.Add(3);
                break;
            case 4:
                m_RowNum = 5;
                m_RowPexL = 184;
                m_RowPexW = 184;
                //依次加入每列个数
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                m_EachRowCount.Add(3);
                break;
            default: break;
        }

        for (int i = 0; i < m_RowNum; i++)
        {
            // x centres the columns on m_MiddleX, and y centres each column's icons on m_MiddleY.
            // For type 0 (5 columns, spacing 184, 3 icons each), column 0 gets x = 2 − 184·2 =
            // −366 and y = 57 − 184·1 = −127, and column 4 gets x = 370.
            m_IconPosStart.Add(new Vector3(m_MiddleX - m_RowPexL * ((m_RowNum - 1) / 2f) + m_RowPexL * i, m_MiddleY - m_RowPexW * ((m_EachRowCount[i] - 1) / 2f), -1));
        }

        InitIconPos();

    }
    /// <summary>
    /// 初始化图标的位置
    /// </summary>
    private void InitIconPos()
    {
        m_IconPos.Clear();
        //按顺序遍历生成坐标
        for (int i = 0; i < m_RowNum; i++)
        {
            for (int j = 0; j < m_EachRowCount[i]; j++)
            {
                // Icons stack upward from the column start, and list indices run column-major. For
                // type 0, index 4 is column 1, second icon: (−182, −127 + 184 = 57, −1).
                m_IconPos.Add(new Vector3(m_IconPosStart[i].x, m_IconPosStart[i].y + m_RowPexW*j, -1));
            }
        }
    }
}
