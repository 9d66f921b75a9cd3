/*
 * Instantiates the m_AlertMgrPre prefab as a child of this object in Awake and stores its
 * AlertManager in m_ControlMgr.m_AlertMgr.
 */
using UnityEngine;

public class AlertInstance : ViewBase
{
    public GameObject m_AlertMgrPre;

    //-------------------
    //Monobehavior flow
    //-------------------

    void Awake()
    {
        safeUseDB();
        GameObject m_gameObj;
        m_gameObj = (GameObject)Instantiate(m_AlertMgrPre);
        m_gameObj.transform.parent = gameObject.transform;

        AlertManager mScr = m_gameObj.GetComponentInChildren<AlertManager>();
        // If no AlertManager is found, m_AlertMgr keeps whatever it held before.
        if (mScr != null)
        {
            m_ControlMgr.m_AlertMgr = mScr;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    //------------------
    //end - Monobehavior flow
    //------------------
}
