/*
 * Loads an id-to-text table from "Config/str" through ConfigHelper and returns strings by id.
 * Escaped line-break markers in the file become real line breaks.
 */
#region using

using System.Collections.Generic;

#endregion

/// <summary>
/// 计算游戏中使用的字符串信息
/// </summary>
public class StringInfoConfig : ConfigBase
{
    /// <summary>
    /// 存储游戏内使用的字符串
    /// </summary>
    private Dictionary<int, string> m_StrInfo = new Dictionary<int, string>();

    public StringInfoConfig()
    { 
    }

    /// <summary>
    /// 加载游戏内字符串
    /// </summary>
    public override void F_LoadConfig()
    {
        LoadStrConfig();
    }

    /// <summary>
    /// 从xml中读取数据
    /// </summary>
    private void LoadStrConfig()
    {
        ConfigHelper helper = new ConfigHelper();
        helper.F_ReadConfig("Config/str");
        for (int i = 0; i < helper.V_InfoLineNum; i++)
        {
            int Id = int.Parse(helper.F_GetInfo(i, 0));
            // The two-character sequence backslash-n in the file is replaced by a real newline on
            // the next line.
            string str = helper.F_GetInfo(i, 1);
            //将字符串中替换符替换成换行符
            str = str.Replace("\\n", "\n");

            // When an id is repeated, the first row wins and later rows are silently ignored.
            if (!m_StrInfo.ContainsKey(Id))
            {
                m_StrInfo.Add(Id, str);
            }
        }
    }

    /// <summary>
    /// 获取指定id的字符串
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string F_GetStrById(int id)
    {
        if (m_StrInfo.ContainsKey(id))
        {
            return m_StrInfo[id];
        }
        // A missing id returns this fixed placeholder text rather than null.
        return "str is not find";
    }
}
