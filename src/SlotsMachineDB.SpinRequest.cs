/*
 * Builds and sends a spin request, or on the first play feeds a fixed result to the same handler,
 * and works out draw depths for reel icons. F_RandFromServer resets the slot lines and then either
 * passes a built-in XML result straight to RandResult_CallBack, or packs line count, bet, mission
 * id, account and one-shot options into a Hashtable posted as "spin" with RandResult_CallBack as
 * the reply handler. Each one-shot option is cleared as it is added, so it goes out on one request
 * only. CheckAddIcon records an icon position in m_AddIconDList with a depth from GetDepth, which
 * ranks low-list, high-list and other icons into separate bands.
 */
using UnityEngine;
using System.Collections;

public partial class SlotsMachineDB : DataBase
{
    /// <summary>
    ///从服务器取数据
    /// </summary>
    public void F_RandFromServer()
    {
        InitSlotsLine();
        //判断第一次进游戏时，是否指导Spin
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NoviceTips == 0)
        {
            // The guided first spin makes no server call: the fixed result's win is the current
            // play cost cast to int.
            string Text = "<root><result  icons=\"5,2,3,4,5,1,5,4,3,4,3,2,5,1,1\"  win=\"" + ((int)m_ControlMgr.m_DBMgr.m_slotsDB.V_PlayCost).ToString() + "\"  line=\"5,7,2,75|13,7,2,75|15,7,3,625\"  special=\"\"  plg=\"2000\"  exp=\"0\"  cutexp=\"0\"  /> </root>";
            m_IfSpinOnce = true;
            // The handler is called directly with the fixed text, the same method that receives
            // the server reply.
            RandResult_CallBack(Text);
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level == 1)
            {
                // The tutorial event is sent once, because V_TestSttep5 is cleared right after;
                // the label is "Tutorial" at level 1 and "Tutorial_Old" above it.
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial", 1);
                }
            }
            else if (m_ControlMgr.m_DBMgr.m_LvDB.V_Level > 1)
            {
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_TestInfo == "0" && m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5)
                {
                    m_ControlMgr.m_DBMgr.m_SettingDB.V_TestSttep5 = false;
                    m_ControlMgr.m_PhoneHelper.GetEventTrack("4_ClickSpin_N", "TutorialStep", "Tutorial_Old", 1);
                }
            }
            NetManager.RequestCallbackStringTable LHC = new NetManager.RequestCallbackStringTable(RandResult_CallBack);
            Hashtable Str = new Hashtable();
            Str.Add("box", "1");
            Str.Add("line", m_lineNum);
            Str.Add("bet", m_selMult);
            Str.Add("sid", m_NowMission.Id);
            Str.Add("aid", m_ControlMgr.m_DBMgr.m_LvDB.V_FBAccount);
            //21添加是否是完成登陆庆祝以后的请求
            Str.Add("dailyTask", "true");//Testflight 1.0 add值：true表示是完成登陆轮盘后的请求，false表示没有过完登陆轮盘
            // An admin test value is sent as "icons" on one spin, then cleared.
            if (m_ControlMgr.m_PhoneHelper.AdminTestValue != null)
            {
                Str.Add("icons", m_ControlMgr.m_PhoneHelper.AdminTestValue);
                m_ControlMgr.m_PhoneHelper.AdminTestValue = null;
            }
            // At most one prop goes out per spin and wild wins over coin; only the flag that was
            // used is cleared, so a set coin flag waits for a later spin.
            if (m_IfUseWild)
            {
                m_IfUseWild = false;
                Str.Add("prop", "1001");
            }
            else if (m_IfUseCoin)
            {
                m_IfUseCoin = false;
                Str.Add("prop", "1002");
            }
            // All four select types send the same entry of m_SellectFreeSpinIndexOne; -1 means no
            // pending choice, and a type outside 0 to 3 leaves the choice unsent and uncleared.
            if (m_FreeSpinSelectType==0&&m_SendFreeSpinSelect!=-1)
            {
                Str.Add("selFree",m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
                m_SendFreeSpinSelect =-1;
            }
            else if (m_FreeSpinSelectType == 1 && m_SendFreeSpinSelect != -1)
            {
                Str.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
                m_SendFreeSpinSelect = -1;
            }
            else if (m_FreeSpinSelectType == 2 && m_SendFreeSpinSelect != -1)
            {
                Str.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
                m_SendFreeSpinSelect = -1;
            }
            else if (m_FreeSpinSelectType == 3 && m_SendFreeSpinSelect != -1)
            {
                Str.Add("selFree", m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.m_SellectFreeSpinIndexOne[m_SendFreeSpinSelect].ToString());
                m_SendFreeSpinSelect = -1;
            }
            // The jackpot choice is sent only while double jackpot icons exist; -1 means none
            // chosen.
            if (m_DoubleJackPotIconList.Count > 0 && m_SelectedDoubleJackPot != -1)
            {
                Str.Add("selJackpot", m_SelectedDoubleJackPot.ToString());
                m_SelectedDoubleJackPot = -1;
            }
            m_ControlMgr.m_WebHelper.F_PostInfoGetResult("spin", Str, LHC, true);
            m_IfSpinOnce = true;
            m_ControlMgr.m_PhoneHelper.AllSpinNum++;
            // A spin counts as free while free spins have started or any free spin or respin
            // counter is above zero; only paid spins add m_selMult to AllSpinBet.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IsStartFreeSpin || m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_RespinNum > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0)
            {
                Debuger.Log("本次SPIN免费");
            }
            else
            {
                m_ControlMgr.m_PhoneHelper.AllSpinBet += m_selMult;
            }
            Debuger.LogError("SPIN发送");
        }
    }
    private void CheckAddIcon(int i)
    {
        int Depth = 0;
        // Nothing is added while both icon lists are empty. Low-list icons get rank 1, high-list
        // icons rank 0 and all others rank 2; only the low branch skips a position already
        // present.
        if (m_SlotsIconNumLow.Count > 0 || m_SlotsIconNumHigh.Count > 0)
        {
            if (m_SlotsIconNumLow.Contains(m_slotsIcon[i]))
            {
                if (!m_AddIconDList.ContainsKey(i))
                {
                    Depth = GetDepth(i, 2, 1);
                    m_AddIconDList.Add(i, Depth);
                }
            }
            else if (m_SlotsIconNumHigh.Contains(m_slotsIcon[i]))
            {
                Depth = GetDepth(i, 2, 0);
                m_AddIconDList.Add(i, Depth);
            }
            else
            {
                Depth = GetDepth(i, 2, 2);
                m_AddIconDList.Add(i, Depth);
            }
        }
    }
    private int GetDepth(int position, int maxrank, int rank)
    {
        //最大RANK
        if (rank == maxrank)
        {
            // The top rank shares one depth below every other band, e.g. 5 icons per row and 3
            // rows give -(5*3*2+1) = -31.
            return -(m_IconInRowCount * m_RowCount * maxrank + 1);
        }
        int RowNum = F_GetRowNum(position);
        int ThisRowMsg = 0;//表示之前的行数持有的数据个数
        // Sums m_IconEachRow from index 1 to RowNum; for row 0 the loop does not run and the
        // offset stays 0.
        for (int i = 1; i <= RowNum; i++)
        {
            ThisRowMsg += m_IconEachRow[i];
        }
        int ThisIconNumInRow = position - ThisRowMsg;//此行的位置个数
        int Row = m_RowCount - 1 - RowNum;
        // Example with 3 rows of 5, row 0, third slot (ThisIconNumInRow 2): Row is 2, rank 0 gives
        // -(20+3) = -23 and rank 1 gives -28.
        return -(Row * m_IconInRowCount * maxrank + ThisIconNumInRow + 1 + rank * m_IconInRowCount);
    }
}
