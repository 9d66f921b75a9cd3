#region using

using UnityEngine;

#endregion
/// <summary>
/// 数据层基类
/// </summary>
public abstract class DataBase
{
    /// <summary>
    /// 标识数据是否是从服务器拿到的真实数据
    /// </summary>
    private bool m_IsDataReal;

    /// <summary>
    /// 控制管理器
    /// </summary>
    protected ControlManager m_ControlMgr;

    public DataBase()
    {
        if (m_ControlMgr == null)
        {
            // Each new data object does a tag lookup, and it throws when no object tagged
            // ControlManager exists.
            m_ControlMgr = GameObject.FindGameObjectWithTag("ControlManager").GetComponent<ControlManager>();
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public abstract void F_InitData();

    /// <summary>
    /// 清理和重置数据，为接受新数据做准备
    /// </summary>
    public abstract void F_ReSetData();

    /// <summary>
    /// 从服务器拿取数据，获取完成后进行数据检测，若不通过则重新去取
    /// </summary>
    public virtual void F_GetGameDataFromServer()
    {
        
    }

    /// <summary>
    /// 检查数据是否能正常使用
    /// </summary>
    protected abstract void CheckAllDataReal();


    /// <summary>
    /// 标识数据是否是从服务器拿到的真实数据
    /// </summary>
    public bool V_IsRealData
    {
        set
        {
            m_IsDataReal = value;
        }
        get
        {
            return m_IsDataReal;
        }
    }

    /// <summary>
    /// 获取在线数据
    /// </summary>
    public void F_RefreshInfo()
    {
        // Data is cleared before it is fetched, so readers see reset values until the fetch fills
        // them in.
        F_ReSetData();
        F_GetGameDataFromServer();
    }
}
