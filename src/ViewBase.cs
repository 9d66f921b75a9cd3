/*
 * Base MonoBehaviour for UI views. All views share one static ControlManager, found through the
 * object tagged "ControlManager". The lookup is lazy: it happens in the property getter, in Start,
 * and before every register or unregister call, and the result is cached in a static field so
 * every view reuses it after the first success. Subclasses register themselves with the control
 * manager's event manager as handlers and unregister before they go away.
 */
#region using

using UnityEngine;

#endregion

/// <summary>
/// 窗体基类
/// </summary>
public class ViewBase : MonoBehaviour
{
    /// <summary>
    /// 控制管理器
    /// </summary>
    private static ControlManager m_mControlMgr;
    /// <summary>
    /// If no tagged object exists, the getter logs and returns null, then retries the lookup on the
    /// next access.
    /// </summary>
    public static ControlManager m_ControlMgr
    {
        get
        {
            if (m_mControlMgr == null)
            {
                GameObject obj = GameObject.FindGameObjectWithTag("ControlManager");
                if (obj == null)
                {
                    Debuger.Log("无法找到对象");
                }
                else
                {
                    m_mControlMgr = obj.GetComponent<ControlManager>();
                }

            }
            return m_mControlMgr;
        }
    }


    void Start()
    {
        safeUseDB();
    }

    //安全的使用DBMgr
    //如果存在空值，那么在血药使用时先初始化
    protected void safeUseDB()
    {
        // Performs the same lookup as the getter, so subclasses can call this before Start, as
        // InitScr does.
        if (m_mControlMgr == null)
        {
            GameObject obj = GameObject.FindGameObjectWithTag("ControlManager");
            if (obj == null)
            {
                Debuger.Log("无法找到对象");
            }
            else
            {
                m_mControlMgr = obj.GetComponent<ControlManager>();
            }

        }
    }

    /// <summary>
    /// 注册事件处理对象
    /// </summary>
    /// <param name="EventId">事件ID</param>
    /// <param name="EventObj">处理事件的对象</param>
    /// <returns></returns>
    protected bool RegisterEventHandle(EM_GAMEEVENT EventId, EventHandler EventObj)
    {
        safeUseDB();
        // Returns false without registering when the event manager or the handler is null.
        if (m_ControlMgr.m_EventMgr != null && EventObj != null)
        {
            m_ControlMgr.m_EventMgr.RegisterEvent(EventId, EventObj);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 注销处理事件的对象
    /// </summary>
    /// <param name="EventObj">要注销的对象</param>
    /// <returns></returns>
    protected bool UnregisterObjEvent(EventHandler EventObj)
    {
        safeUseDB();
        if (EventObj != null && m_ControlMgr != null && m_ControlMgr.m_EventMgr != null)
        {
            // Removes the handler from every event it was registered for, not just one.
            m_ControlMgr.m_EventMgr.UnregisterObjForAllEvent(EventObj);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 点击事件回调
    /// </summary>
    public virtual void OnClickDoSomeThings()
    {
    }
}
