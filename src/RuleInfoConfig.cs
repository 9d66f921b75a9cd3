/*
 * Loads win-line rule data from four config tables into four dictionaries keyed by rule id, and
 * answers lookups by id. Only the main "Config/rule" table supplies a pivot style and an RGB
 * colour; the other three supply only id and text. F_GetRuleInfoById picks the dictionary that
 * matches the current slot panel type read through m_ControlMgr. Pivot and colour lookups always
 * use the main table. Dictionary.Add throws if an id repeats within a file, and it would also
 * throw if F_LoadConfig ran again without clearing the dictionaries.
 */
#region using

using System.Collections.Generic;
using UnityEngine;

#endregion

/// <summary>
/// 配置中奖规则信息
/// </summary>
public class RuleInfoConfig : ConfigBase
{
    /// <summary>
    /// 中奖规则信息类
    /// </summary>
    public class RuleLineInfo
    {
        //id
        public int Id;
        //规则描述信息
        public string Info;
        //规则焦点位置
        public EM_LineStyle PivotStyle;
        //规则线的颜色信息
        public int R;
        /// <summary>
        /// R, G and B are 0–255 integers; F_GetLineColorById divides them by 255 to build a Unity
        /// Color.
        /// </summary>
        public int G;
        public int B;
    }

    /// <summary>
    /// 存储规则描述信息
    /// </summary>
    private Dictionary<int, RuleLineInfo> m_Rule = new Dictionary<int, RuleLineInfo>();
    // <summary>
    /// 存储4-5规则描述信息
    /// </summary>
    private Dictionary<int, RuleLineInfo> m_Rule4_5 = new Dictionary<int, RuleLineInfo>();
    /// <summary>
    /// 存储3-4-5规则描述信息
    /// </summary>
    private Dictionary<int, RuleLineInfo> m_Rule3_4_5 = new Dictionary<int, RuleLineInfo>();
    /// <summary>
    /// 存储3-3-3规则描述信息
    /// </summary>
    private Dictionary<int, RuleLineInfo> m_Rule3_3_3 = new Dictionary<int, RuleLineInfo>();

    public RuleInfoConfig()
    {
    }

    /// <summary>
    /// 加载规则描述配置信息
    /// </summary>
    public override void F_LoadConfig()
    {
        // The tables load one after another, so an exception in one (a non-numeric cell or a
        // duplicate id) leaves the later tables unloaded.
        LoadRuleConfig();
        LoadRuleConfig4_5();
        LoadRuleConfig3_4_5();
        LoadRuleConfig3_3_3();
    }


    /// <summary>
    /// 加载规则描述配置信息
    /// </summary>
    private void LoadRuleConfig()
    {
        ConfigHelper helper = new ConfigHelper();
        helper.F_ReadConfig("Config/rule");
        for (int i = 0; i < helper.V_InfoLineNum; i++)
        {
            RuleLineInfo info = new RuleLineInfo();
            // Column layout: 0 is the id, 1 is the text, 2 is the pivot style as the enum's
            // integer value, and 3–5 are the colour. int.Parse throws on a blank or non-numeric
            // cell.
            info.Id = int.Parse(helper.F_GetInfo(i, 0));
            info.Info = helper.F_GetInfo(i, 1);
            info.PivotStyle = (EM_LineStyle)int.Parse(helper.F_GetInfo(i, 2));
            info.R = int.Parse(helper.F_GetInfo(i, 3));
            info.G = int.Parse(helper.F_GetInfo(i, 4));
            info.B = int.Parse(helper.F_GetInfo(i, 5));

            m_Rule.Add(info.Id, info);
        }
        Debuger.Log("规则描述配置文件读取完毕,读取了：" + helper.V_InfoLineNum);
    }

    /// <summary>
    /// 加载规则描述配置信息
    /// </summary>
    private void LoadRuleConfig4_5()
    {
        ConfigHelper helper = new ConfigHelper();
        helper.F_ReadConfig("Config/rule4_5");
        for (int i = 0; i < helper.V_InfoLineNum; i++)
        {
            RuleLineInfo info = new RuleLineInfo();
            // Only id and text are read here, so PivotStyle and the colour keep their defaults for
            // this table.
            info.Id = int.Parse(helper.F_GetInfo(i, 0));
            info.Info = helper.F_GetInfo(i, 1);
            m_Rule4_5.Add(info.Id, info);
        }
        Debuger.Log("规则描述配置文件读取完毕,读取了：" + helper.V_InfoLineNum);
    }
    /// <summary>
    /// 加载规则描述配置信息
    /// </summary>
    private void LoadRuleConfig3_4_5()
    {
        ConfigHelper helper = new ConfigHelper();
        helper.F_ReadConfig("Config/rule3_4_5");
        for (int i = 0; i < helper.V_InfoLineNum; i++)
        {
            RuleLineInfo info = new RuleLineInfo();
            info.Id = int.Parse(helper.F_GetInfo(i, 0));
            info.Info = helper.F_GetInfo(i, 1);
            m_Rule3_4_5.Add(info.Id, info);
        }
        Debuger.Log("规则描述配置文件读取完毕,读取了：" + helper.V_InfoLineNum);
    }
    /// <summary>
    /// 规则描述配置信息
    /// </summary>
    private void LoadRuleConfig3_3_3()
    {
        ConfigHelper helper = new ConfigHelper();
        helper.F_ReadConfig("Config/rule3_3_3");
        for (int i = 0; i < helper.V_InfoLineNum; i++)
        {
            RuleLineInfo info = new RuleLineInfo();
            info.Id = int.Parse(helper.F_GetInfo(i, 0));
            info.Info = helper.F_GetInfo(i, 1);
            m_Rule3_3_3.Add(info.Id, info);
        }
        Debuger.Log("规则描述配置文件读取完毕,读取了：" + helper.V_InfoLineNum);
    }

    /// <summary>
    /// 获取指定规则的描述
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string F_GetRuleInfoById(int id)
    {
        // The panel type selects which table answers. A missing id logs an error and falls through
        // to the empty-string return.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeToFive)
        {
            if (m_Rule.ContainsKey(id))
                return m_Rule[id].Info;
            Debug.LogError("没有找到对应中奖规则信息，中奖规则id为："+id);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
        {
            if (m_Rule4_5.ContainsKey(id))
                return m_Rule4_5[id].Info;
            Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
        {
            if (m_Rule3_4_5.ContainsKey(id))
                return m_Rule3_4_5[id].Info;
            Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id); 
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            if (m_Rule3_3_3.ContainsKey(id))
                return m_Rule3_3_3[id].Info;
            Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
        }

        // Returned both for an unknown id and for a panel type outside the four handled ones; the
        // latter case logs nothing.
        return string.Empty;
    }
    /// <summary>
    /// 根据id获取规则的焦点
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public EM_LineStyle F_GetPivotById(int id)
    {

        // Reads m_Rule whatever the current panel type is, so ids must exist in the main rule
        // table.
        if (m_Rule.ContainsKey(id))
            return m_Rule[id].PivotStyle;

        Debug.LogError("没有找到对应中奖规则信息，中奖规则id为：" + id);
        return EM_LineStyle.center;
    }

    /// <summary>
    /// 获取中奖线对应颜色
    /// </summary>
    /// <param name="id">规则Id</param>
    /// <returns></returns>
    public Color F_GetLineColorById(int id)
    {
        if (m_Rule.ContainsKey(id))
        {
            // For example, R=255, G=128, B=0 gives Color(1, ≈0.502, 0).
            return new Color(m_Rule[id].R/255.0f, m_Rule[id].G/255.0f, m_Rule[id].B/255.0f);
        }
        Debug.LogError("没有找到对应中奖线颜色值，中奖规则id为：" + id);
        //返回黑色
        return new Color(0,0,0);
    }

}
