/*
 * Keeps a checkmark sprite in step with the race database flag V_IfSendMeResule. Start shows the
 * stored value, and each OnClickSend flips both the sprite and the flag.
 */
using UnityEngine;

public class RaceEndMove_pre : ViewBase
{
    public UISprite YesSellect;


    // Use this for initialization
    void Start()
    {
        safeUseDB();

        if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule)
        {
            YesSellect.enabled = true;
        }
        else
        {
            YesSellect.enabled = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClickSend()
    {
        YesSellect.enabled = !YesSellect.enabled;

        m_ControlMgr.m_DBMgr.m_RaceDB.V_IfSendMeResule = YesSellect.enabled;

    }

}
