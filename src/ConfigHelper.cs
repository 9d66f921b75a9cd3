/*
 * Loads text through Resources, a blocking WWW request on Android, or a file. Tab-separated tables
 * are split into rows of cells in m_configInfo, save files are read line by line into m_savInfo,
 * and F_SaveFileInfo writes save files. Both lists only grow, so reading a second file appends its
 * rows after the first. F_GetInfo and F_GetSavFileByLine read by position, and out-of-range
 * requests log and return an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class ConfigHelper //配置文件工具类
{
    //行|内容
    List<List<string>> m_configInfo = new List<List<string>>();
    //行记录
    List<string> m_savInfo = new List<string>();
    public ConfigHelper()
    {
    }
    /// <summary>
    /// 加载资源文件(读取Frme目录或者Res目录的文本)
    /// </summary>
    /// <param name="pathAndName">小写Url（res目录开始路径）录不加后缀</param>
    /// <returns>读取的文本</returns>
    public string F_LoadResFile(string pathAndName)
    {
        string strTag = string.Empty;
        StringReader strReader = null;
        
        if (string.IsNullOrEmpty(pathAndName))
        {
            Debug .LogError("读取文件路径为空");
            return strTag;
        }

        //优先读取res文件夹
        #region MyRegion
        TextAsset tx = Resources.Load(pathAndName, typeof(TextAsset)) as TextAsset;
        #endregion
        // Resources.Load takes the path without extension; only when it finds nothing is the same
        // string tried as a URL or file path.
        if (tx == null)
        {
            Debug.Log("res目录没有找到资源，资源名称为：" + pathAndName);
        }
        else
        {
            strReader = new StringReader(tx.text);
        }

        //读取成功使用该对象读取传出文本
        if (strReader != null)
        {
            strTag = strReader.ReadToEnd();
        }
        else
        {
            // On Android the path is fetched with WWW and the thread spins until the request is
            // done, blocking the caller; the bytes are decoded as UTF-8.
            if (Application.platform == RuntimePlatform.Android )
            {
                #region MyRegion
                WWW downData = new WWW(pathAndName);
                do
                {
                } while (!downData.isDone);
                UTF8Encoding utf8 = new UTF8Encoding();
                strTag = utf8.GetString(downData.bytes);
                #endregion
            }
            else
            {
                // Elsewhere the string is read as a plain file path; a missing file logs and
                // yields an empty string.
                if (File.Exists(pathAndName))
                {
                    #region MyRegion
                    StreamReader StreamReader = new StreamReader(pathAndName);
                    strTag = StreamReader.ReadToEnd();
                    StreamReader.Close();
                    StreamReader.Dispose();
                    #endregion
                }
                else
                {
                    Debug.LogError("文件不存在，路径为：" + pathAndName);
                }
            }
        }
        
        return strTag;
    }

   /// <summary>
   /// 读取指定配置文件,保存于内存中
   /// </summary>
   /// <param name="pathAndName">文件路径</param>
   public void F_ReadConfig(string pathAndName)
    {
        if (pathAndName != string.Empty)
        {
            // Rows follow those of earlier calls, so a second file's line numbers start at the
            // previous V_InfoLineNum. Only \r\n is normalized: a lone \r stays in its cell until
            // F_GetInfo trims it.
            string FileStr = F_LoadResFile(pathAndName);
            if (FileStr != string.Empty)
            {
                //将所有的/r/n转为/n
                FileStr = FileStr.Replace("\r\n", "\n");

                //获取分割行
                string[] lineStr = FileStr.Split('\n');

                //每行分割
                for (int i = 0; i < lineStr.Length - (lineStr[lineStr.Length - 1] == string.Empty ? 1 : 0); i++)
                {
                    // The loop bound skips the last split part only when it is empty. A trailing line break is therefore
                    // dropped, and a last line without one is kept.
                    string[] tmpInfo = lineStr[i].Split('\t');
                    //构造一行队列
                    List<string> newInfo = new List<string>();

                    for (int k = 0; k < tmpInfo.Length; k++)
                    {
                        // Empty cells are kept, so each value stays at its column. "a\t\tb" gives
                        // ["a","","b"], with b at column 2.
                        if (tmpInfo[k] != "\n")
                        {
                            newInfo.Add(tmpInfo[k]);
                        }
                    }
                    m_configInfo.Add(newInfo);
                }
            }
            else
            {
                Debug.LogError("当前配置文件读取内容为空");
            }
        }
    }

    /// <summary>
    /// 获取某个配置信息
    /// </summary>
    /// <param name="line">行</param>
    /// <param name="row">列</param>
    /// <returns></returns>
    public string F_GetInfo(int line, int row)
    {
        // Line and row are 0-based, and the cell is trimmed, so "  5 \r" returns "5". An
        // out-of-range position logs and looks the same as an empty cell.
        if (line < m_configInfo.Count && row < m_configInfo[line].Count)
        {
            return m_configInfo[line][row].Trim();
        }

        Debug.LogError("获取配置表对应信息不存在(" + line + "," + row + ")" + "当前配置表保存的信息数为：" + V_InfoLineNum);
        return string.Empty;
    }

    /// <summary>
    /// 获取当前配置信息总行数
    /// </summary>
    /// <returns></returns>
    public int V_InfoLineNum
    {
        get
        {
            return m_configInfo.Count;
        }
    }

    /// <summary>
    /// 获取指定行包含信息的数量
    /// </summary>
    /// <param name="line">行(从0开始)</param>
    /// <returns></returns>
    public int F_GetLineHasCount(int line)
    {
        if (line < m_configInfo.Count)
        {
            // The count includes empty cells between tabs.
            return m_configInfo[line].Count;
        }
        else
        {
            Debug.LogError("获取配置表对应行信息不存在，行数为：" + line);
        }
        return 0;
    }


    /// <summary>
    /// 读取存储记录文件,保存于内存中(注意，每行末尾默认没有","或者";"！！！) (通常配置文件使用UTF-8存储)
    /// </summary>
    /// <param name="pathAndName">文件路径</param>
    /// <returns>是否带读取初始化数据</returns>
    public bool F_ReadSavFile(string pathAndName)
    {
        // Lines are added after those of earlier reads; ReadLine splits on \n, \r\n or \r and
        // drops the break. An empty existing file still returns true with nothing added.
        if (File.Exists(pathAndName))
        {    
            StreamReader reader = new StreamReader(pathAndName, System.Text.Encoding.UTF8);
            if (reader != null)
            {
                string tempRow = reader.ReadLine();
                while (tempRow != null)
                {
                    m_savInfo.Add(tempRow);
                    tempRow = reader.ReadLine();
                }
                reader.Close();
                reader.Dispose();
                return true;
            }
            else
            {
                Debug.LogError("文件可能权限不足，路径为：" + pathAndName);
                return false;
            }
        }
        else
        {
            Debug.LogError("未找到存储文件：" + pathAndName);
            return false;
        }
    }

    /// <summary>
    /// 按行号获取存储文件的某行信息
    /// </summary>
    /// <param name="lineNum">文件行数</param>
    /// <returns>信息</returns>
    public string F_GetSavFileByLine(int lineNum)
    {
        // Accepts 0 through V_SavLineNum - 1.
        if (m_savInfo.Count > lineNum && lineNum >= 0)
        {
            return m_savInfo[lineNum];
        }
        Debug.LogError("希望获取行数大于存储文件行数，希望行数为：" + lineNum);
        return string.Empty;
    }

    /// <summary>
    /// 保存数据到存储文件
    /// </summary>
    /// <param name="pathAndName">保存路径</param>
    /// <param name="info">保存信息</param>
    /// <param name="isAppend">是否增量保存</param>
    public void F_SaveFileInfo(string pathAndName, string info, bool isAppend = false)
    {
        // WriteLine adds a line break after info, and with isAppend false the file is replaced.
        // Exceptions while opening or writing are caught and logged. m_savInfo is not updated, so
        // F_ReadSavFile must run again to see the new content.
        try
        {
            if (pathAndName != string.Empty)
            {
                StreamWriter reader = new StreamWriter(pathAndName, isAppend, System.Text.Encoding.UTF8);
                if (reader != null)
                {
                    reader.WriteLine(info);
                    reader.Close();
                    reader.Dispose();
                }
                else
                {
                    Debug.LogError("文件可能权限不足，路径为：" + pathAndName);
                }
            }
            else
            {
                Debug.LogError("需要保存的文件路径为空！");
            }
        }
        catch (System.Exception msg)
        {
            Debug.LogError("需要保存的文件路径为空！" + msg.Message);
        }
    }

    /// <summary>
    /// 获取存储文件的有效行数
    /// </summary>
    public int V_SavLineNum
    {
        get
        {
            return m_savInfo.Count;
        }
    }
}
