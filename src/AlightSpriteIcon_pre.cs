/*
 * Drives one collected marker's flight. F_InitIcon must run first to choose which EffLists entry
 * is shown, and index 1 also makes the scale tween shrink from 1.5 to 0 after 0.2 seconds.
 * F_InitPos sets the tween endpoints and arms a half-second delay, after which Update hides
 * EffObj, enables both tweens and plays the fly sound. TweenFinished, when called, reparents the
 * marker under the scene object named "AlightBar", plays the landing sound and, for index-1
 * markers, adds one to the free spin total. Both sounds share m_Source, so each stops the other
 * first.
 */
using UnityEngine;

public class AlightSpriteIcon_pre : ViewBase, EventHandler
{

  

    #region 自定义参数

    public GameObject[] EffLists;
    public GameObject EffObj;

    public TweenPosition DiaPointAnim;
    public TweenScale DiaPoingScale;

    /// <summary>
    /// Raised by the delay timer and cleared in the same frame it is handled, so the tweens start
    /// once per F_InitPos call.
    /// </summary>
    private bool m_IfStartMove = false;

    #endregion

    private bool m_IfDelay = false;
    private float m_DelayTimeGo = 0f;
    /// <summary>
    /// Seconds between F_InitPos and the start of the flight.
    /// </summary>
    private float m_DelayTime = 0.5f;

    void Start()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            EffLists[0].GetComponent<UISpriteAnimation>().enabled = true;
            GameObject.Find("FreeSpinNumLable").GetComponent<FreeSpinNumLable_pre>().SetFreeSpinNumLableEff(false);
        }
    }

    void Update()
    {
        if (m_IfDelay)
        {
            // Accumulates frame time; at 60 fps about 31 frames pass before the total exceeds 0.5
            // and the move flag is raised.
            m_DelayTimeGo += Time.deltaTime;
            if (m_DelayTimeGo > m_DelayTime)
            {
                m_DelayTimeGo = 0f;
                m_IfDelay = false;
                m_IfStartMove = true;
            }
        }

        if (m_IfStartMove)
        {
            EffObj.SetActive(false);

            m_IfStartMove = false;

            DiaPointAnim.enabled = true;
            DiaPoingScale.enabled = true;
            PlayAlightFlyAudioSound();

        }

    }

    /// <summary>
    /// index must be a valid EffLists position; only index 1 changes the scale tween settings.
    /// </summary>
    public void F_InitIcon(int index)
    {
        safeUseDB();
        EffLists[index].SetActive(true);
        //缩放点
        if (index == 1)
        {
            DiaPoingScale.delay = 0.2f;
            DiaPoingScale.from = new Vector3(1.5f, 1.5f, 1.5f);
            DiaPoingScale.to = new Vector3(0f, 0f, 0f);
        }
    }

    //设置移动点坐标
    public void F_InitPos(float fromX, float fromY, float toX, float toY, float duration)
    {
        // Both ends share z = -50, so the tween moves the marker only in x and y.
        DiaPointAnim.from = new Vector3(fromX, fromY, -50);
        DiaPointAnim.to = new Vector3(toX, toY, -50);
        DiaPointAnim.duration = duration;

        // The scale tween uses the same duration so the shrink and the travel end together.
        DiaPoingScale.duration = duration;

        m_IfDelay = true;

        // Index-1 markers switch the free spin label effect on when their flight is scheduled;
        // SpinEnd switches it off again.
        if (EffLists[1].activeSelf)
        {
            GameObject.Find("FreeSpinNumLable").GetComponent<FreeSpinNumLable_pre>().SetFreeSpinNumLableEff(true);
        }
    }

    //总个数加一
    void TweenFinished()
    {
        transform.parent = GameObject.Find("AlightBar").transform;

        PlayAlightFlyEndSound();

        if (EffLists[1].activeSelf)
        {
            setFreeSpinNum();
        }
    }

    private void setFreeSpinNum()
    {
        // Parses the label text as an int and writes back one more, so "5" becomes "6"; text that
        // is not a number makes int.Parse throw.
        GameObject.Find("FreeSpinNum").GetComponent<ShowFreeSpin_pre>().FreeNumAllLab.text = (int.Parse(GameObject.Find("FreeSpinNum").GetComponent<ShowFreeSpin_pre>().FreeNumAllLab.text ) + 1).ToString();
    }

    public void PlayAlightFlyAudioSound()
    {
        string EffVoice = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        if (m_Source != null)
        {
            if (m_Source.isPlaying)
                m_Source.Stop();
        }
        // Looks the clip up by the current mission name; if none is found, the clip loaded on an
        // earlier call is kept.
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(EffVoice, "AlightFly") != null)
        {
            m_AlightFlyAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(EffVoice, "AlightFly");
        }
        // A V_Effect of zero means effect sounds are off, so nothing is played and m_Source keeps
        // its old value.
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyAudio, false);
        }
    }

    public void PlayAlightFlyEndSound()
    {
        string EffVoice = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name; 
        if (m_Source != null)
        {
            if (m_Source.isPlaying)
                m_Source.Stop();
        }
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(EffVoice, "AlightFlyEnd") != null)
        {
            m_AlightFlyEndAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(EffVoice, "AlightFlyEnd");
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyEndAudio, false);
        }
    }
    private AudioClip m_AlightFlyAudio;
    private AudioClip m_AlightFlyEndAudio;
    private AudioSource m_Source;

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
