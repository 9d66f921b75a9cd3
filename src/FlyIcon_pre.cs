/*
 * Controls one falling pick icon in a bonus round. It drifts down until clicked, or until it falls
 * to y -400 and is destroyed. A click asks the owning AlightBonus_pre for the outcome, shows a
 * label and tweens to a fixed spot for that outcome; TPend then sends CheckAlightIconBoom and
 * removes the icon. InfoFlyIcon must run before any click.
 */
using UnityEngine;

public class FlyIcon_pre : ViewBase, EventHandler
{

    public UILabel lable;
    public GameObject Eff,sprite,button;
    public TweenPosition TP;

    int index;
    bool Stop;
    /// <summary>
    /// Negative, so the icon moves 0.7 units per second against its up axis.
    /// </summary>
    private float MoveSpeed = -0.7f;
    AlightBonus_pre allightPre;

    AudioClip m_MoneyAudio, m_MutilAudio, m_PicksAudio;//0是money 1 是Mutil 2是Picks;

    AudioSource m_Source;

    // Use this for initialization
    void Start()
    {
        RegisterEventHandle(EM_GAMEEVENT.AllAlightIconBoom, this);

        UISprite icon = sprite.GetComponent<UISprite>();

        string icName = "egg";

        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D wildAtlas = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myMissionName, icName);

        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(icon, icName, wildAtlas, "AllPngWH", string.Empty);

        icon.MakePixelPerfect();
    }

    public void InfoFlyIcon(AlightBonus_pre tmpAllightPre)
    {
        allightPre = tmpAllightPre;
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.AllAlightIconBoom)
        {
            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            // Destruction waits half a second so the burst effect can show.
            Destroy(gameObject,0.5f);
        }
    }

    void Update()
    {
        // A click sets Stop, after which the position tween moves the icon instead.
        if (!Stop)
        {
            gameObject.transform.Translate(Vector3.up * MoveSpeed * Time.deltaTime);
            if (gameObject.transform.localPosition.y <= -400)
            {
                Destroy(gameObject);
            }
        }
        
    }



    void ClickIcon()
    {
        // HasClick lives on the shared owner, so other icons ignore clicks while this one is
        // handled; it is cleared again at the end of this method.
        if (allightPre.HasClick)
            return;

        allightPre.HasClick = true;

        // A positive result is an amount, -1 a multiplier and -2 extra picks; any other value only
        // logs.
        index = allightPre.F_GetGameSelNum();

        string addMutil = allightPre.AddMutil;
        string addPicks = allightPre.AddPicks;

        if (index > 0)
        {
            Stop = true;

            // n0 adds group separators and no decimals, so 12500 shows as +12,500 in an English
            // culture.
            lable.text = "+" + index.ToString("n0");

            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);

            TP.from = gameObject.transform.localPosition;
            // Each outcome flies to its own point at y -265: amounts to x 0, multipliers to x 238,
            // picks to x -235.
            TP.to = new Vector3(0, -265, -20);
            TP.enabled = true;
        }
        else if(index == -1)
        {
            Stop = true;

            lable.text = "Win x" + addMutil;

            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);

            TP.from = gameObject.transform.localPosition;
            TP.to = new Vector3(238, -265, -20);
            TP.enabled = true;
        }
        else if (index == -2)
        {
            Stop = true;

            lable.text = "+" + addPicks + " Picks";

            button.SetActive(false);
            sprite.SetActive(false);
            Eff.SetActive(true);
            
            TP.from = gameObject.transform.localPosition;
            TP.to = new Vector3(-235, -265, -20);
            TP.enabled = true;
        }
        else
        {
            Debuger.LogError("不能点了");
        }

        // The default case covers positive amounts and also the logged values.
        switch (index)
        {
            case -2: this.PlayPicksAudioSound();
                break;
            case -1: this.PlayMutilAudioSound();
                break;
            default: this.PlayMoneyAudioSound();
                break;
        }

        allightPre.HasClick = false;

    }

    void TPend()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CheckAlightIconBoom, null, null);
        Destroy(gameObject,0.1f);
    }

    public void PlayMoneyAudioSound()
    {
        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // A clip found in the pack replaces the cached one; otherwise the earlier clip, possibly
        // null, is played.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "AlightMoney") != null)
        {
            m_MoneyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "AlightMoney");
        }

        if(m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MoneyAudio, false);
        }
        
    }

    public void PlayMutilAudioSound()
    {
        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "AlightMutil") != null)
        {
            m_MutilAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "AlightMutil");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MutilAudio, false);
        }
    }

    public void PlayPicksAudioSound()
    {
        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "AlightPicks") != null)
        {
            m_PicksAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "AlightPicks");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_PicksAudio, false);
        }
    }

    void OnDestroy()
    {
        UnregisterObjEvent(this);
    }
}
