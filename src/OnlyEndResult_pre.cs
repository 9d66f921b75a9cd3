/*
 * End-of-mini-game result window. It places its close button and score label from EndData, shows
 * the total reward, and plays a bonus sound when V_Effect is not 0.
 */
using UnityEngine;
using System.Collections;

public class OnlyEndResult_pre : ViewBase
{
    public GameObject CloseBtn;
    public UILabel Lab_Score;

    public AudioClip BonusSound;
    private Hashtable m_EndInfo;
    void Start()
    {
        safeUseDB();
        m_EndInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.EndData;
        InitWin();

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSound, false);
        }
    }
    private void InitWin()
    {

        string[] tempCed = m_EndInfo["startBtn"].ToString().Split(',');
        float Btn_x = float.Parse(tempCed[0]);
        float Btn_y = float.Parse(tempCed[1]);
        CloseBtn.transform.localPosition = new Vector3(Btn_x, Btn_y, CloseBtn.transform.localPosition.z);

        tempCed = m_EndInfo["scorePos"].ToString().Split(',');
        Btn_x = float.Parse(tempCed[0]);
        Btn_y = float.Parse(tempCed[1]);
        // The label's z is taken from the close button, not from the label itself.
        Lab_Score.transform.localPosition = new Vector3(Btn_x, Btn_y, CloseBtn.transform.localPosition.z);

        Lab_Score.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward.ToString("n0");

    }

    private void OnClickEnd()
    {
        // SendMessage requires a receiver by default, so the parent needs a ResultInfoShowEnd
        // method.
        transform.parent.SendMessage("ResultInfoShowEnd");
    }
}
