/*
 * Base for configuration loaders: subclasses implement F_LoadConfig, and each instance caches the
 * ControlManager component found on the object tagged "ControlManager".
 */
#region using

using UnityEngine;

#endregion

/// <summary>
/// 配置接口基类
/// </summary>
public abstract class ConfigBase
{
    /// <summary>
    /// 控制管理器
    /// </summary>
    protected ControlManager m_ControlMgr;

    /// <summary>
    /// 初始加载配置
    /// </summary>
    public abstract void F_LoadConfig();

    public ConfigBase()
    {
        if (m_ControlMgr == null)
        {
            m_ControlMgr = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
        }
    }
}
