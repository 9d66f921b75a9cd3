/*
 * Animates a free-spin copy strip in which a marker flies right across six effect slots, lights
 * those listed in the database's copy list, then resets and sets SlotsAndRewardMgr's panel flag.
 * InitScr must run first to bind the manager, subscribe to events, load the background and choose
 * the header. HasFreeSpinChange starts a run, and Update then alternates a timed wait with one
 * flight leg per slot. Both sound methods share one AudioSource, so a new clip stops the previous
 * one.
 */
using UnityEngine;

public class FreeSpinChangeBar_Pre : ViewBase, EventHandler
{
    SlotsAndRewardMgr slotsAndRewardMgr;

    private MissionDB.MissionInfo m_myMission;

    public GameObject MainJIHUO;
    public GameObject[] JIHUOArr;
    public GameObject[] EffArr;
    public UISprite[] IconPicArr;
    public UIAtlas SlotsAtlas;
    public Transform FlyTf;
    public GameObject LockSpin;
    public UISprite FreeSpinChangeBg;
    AudioClip ChangeAudio, MoveAudio;
    AudioSource m_Source;

    /// <summary>
    /// IsStart marks a run in progress, FlyToNext a wait between legs, StartTOFly a moving marker,
    /// and FlyTONum the slot it is heading for.
    /// </summary>
    bool IsStart;
    bool FlyToNext;
    bool StartTOFly;
    float lerp;

    private float FlySpeed = 0.85F;
    public float FlyToNextWaitTime = 1.1f;
    float FlyToNextWaitTimeGo;
    int FlyTONum;

    public void PlayChangeAudioSound()
    {
        if(m_Source != null)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "FreeSpinChangeChange") != null)
        {
            ChangeAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "FreeSpinChangeChange");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ChangeAudio, false);
        }
    }

    public void PlayMoveAudioSound()
    {
        if (m_Source != null)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
        string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "FreeSpinChangeMove") != null)
        {
            MoveAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(myMissionName, "FreeSpinChangeMove");
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(MoveAudio, false);
        }
    }

    public void InitScr(GameObject father)
    {
        safeUseDB();

        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        this.slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        RegisterEventHandle(EM_GAMEEVENT.EndFreeSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.FastMode, this);
        this.InitBG();
        // The title is offset by 3, so a title of 3 selects element 0 and 4 selects element 1.
        MainJIHUO = JIHUOArr[m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinChangeTitle - 3];
    }
    void InitBG()
    {
        string resName = "FreeSpinChangeBg";

        string myMissionName = m_myMission.name;
        Texture2D dd = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myMissionName, resName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(FreeSpinChangeBg, resName, dd, "AllPngWH", string.Empty);

        FreeSpinChangeBg.transform.localScale = new Vector3(182, 548, 1);
    }

    /// <summary>
    /// 正常有点击时，会先闪动一个。然后下一个就开始移动。
    /// 在中间返回一个false传达出去说先等等。
    /// 并且移动是完成，回调ResetAll
    /// </summary>
    public bool HasFreeSpinChange()
    {
        // Only the first call of a run starts it and returns false; calls during the run return
        // true until ResetAll clears IsStart.
        if (!IsStart)
        {
            LockSpin.SetActive(true);
            this.SetIconPic(m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyIcon);
            Invoke("LateToEffArr", 0.5f);
            StartTOFly = true;
            IsStart = true;
            return false;
        }
        return true;

    }

    void SetIconPic(string iconName)
    {
        foreach (UISprite icon in IconPicArr)
        {
            string resName = "slots3";

            // Every icon gets the same atlas and sprite; the atlas is null if neither the cache
            // nor the mission pack has slots3.
            icon.atlas = InitWildAnimRes(resName, SlotsAtlas, false);
            icon.spriteName = iconName;
            icon.MakePixelPerfect();
        }


    }

    /// <summary>
    /// 播放特效。
    /// </summary>
    /// <returns>如果返回false的话代表替换的时候需要等待</returns>
    public bool PlayEff(int index)
    {
        // While a listed slot lights up, the marker's scale tween plays in reverse.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinCopyTo.Contains(index.ToString()))
        {
            FlyTf.gameObject.GetComponent<TweenScale>().Play(false);
            EffArr[index].SetActive(true);
            PlayChangeAudioSound();
            return true;
        }
        return false;
    }

    public void StopEffAll()
    {
        for (int i = 0; i < EffArr.Length; i++)
        {
            EffArr[i].SetActive(false);
        }
    }
    void Update()
    {
        if (FlyToNext)
        {
            FlyToNextWaitTimeGo += Time.deltaTime;
            if (FlyToNextWaitTimeGo >= FlyToNextWaitTime)
            {
                if (FlyTONum == 0)
                {
                    // FlyTONum is 0 only on the first wait, so the marker is hidden while flying
                    // to slot 0 and visible from slot 1 on.
                    FlyTf.gameObject.SetActive(true);
                }
                FlyTf.gameObject.GetComponent<TweenScale>().Play(true);
                FlyToNextWaitTimeGo = 0;
                FlyTONum++;
                FlyToNext = false;
                StartTOFly = true;
                PlayMoveAudioSound();
            }
        }
        if (StartTOFly)
        {
            if (FlyTONum == 5)
            {
                // The last leg runs three times faster: 184 × 0.85 × 3 ≈ 469 units per second
                // instead of about 156.
                lerp = FlyTf.localPosition.x + 184 * Time.deltaTime * FlySpeed * 3.0f;
            }
            else
            {
                lerp = FlyTf.localPosition.x + 184 * Time.deltaTime * FlySpeed;
            }

            FlyTf.localPosition = new Vector3(lerp, FlyTf.localPosition.y, FlyTf.localPosition.z);
            // Arrival allows 0.1 of slack in local x, then snaps to the slot's world x; EffArr
            // needs at least six entries because indices 0 to 5 are reached.
            if (lerp + 0.1f >= EffArr[FlyTONum].transform.localPosition.x)
            {
                FlyTf.position = new Vector3(EffArr[FlyTONum].transform.position.x, FlyTf.position.y, FlyTf.position.z);
                StartTOFly = false;
                if (FlyTONum == 5)
                {
                    // Slot 5 ends the run without lighting its effect.
                    ResetAll();
                }
                else
                {
                    FlyToNext = true;
                    PlayEff(FlyTONum);
                }
            }
        }

    }
    void LateToEffArr()
    {
        EffArr[0].SetActive(true);
    }
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EndFreeSpin)
        {
        }
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            this.StopEffAll();
            LockSpin.SetActive(false);
            MainJIHUO.SetActive(true);
        }
        if (EventId == EM_GAMEEVENT.FastMode)
        {
            // Any value other than 0, including null, selects the faster speed.
            if (Parameter1 + "" == "0")
            {
                FlySpeed = 0.85f;
            }
            else
            {
                FlySpeed = 1.0f;
            }
        }
    }
    private void ResetAll()
    {
        // Returns all run state to its start and puts the marker back at x -120 for the next run.
        slotsAndRewardMgr.m_isPanelShow2 = true;
        LockSpin.SetActive(false);
        IsStart = false;
        FlyTONum = 0;
        StartTOFly = false;
        FlyToNext = false;
        FlyTf.gameObject.SetActive(false);
        FlyTf.transform.localPosition = new Vector3(-120.0F, 0.0F, 10.0F);
    }

    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel,bool ifBox = false)
    {
        // Reuses an atlas already registered under the name, otherwise builds one from the mission
        // texture, with ifDel choosing the line variant; returns null when neither exists.
        UIAtlas tmpAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (tmpAtlas == null)
        {
            string myMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D wildAtlas = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(myMissionName, resName);

            if (wildAtlas != null)
            {
                if (ifDel)
                {
                    tmpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(wildAtlas, resName, modelAtlas, "line");
                }
                else
                {
                    tmpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(wildAtlas, resName, modelAtlas, string.Empty);
                }
            }
        }
        return tmpAtlas;
    }
    
    void OnDestroy()
    {
        this.ResetAll();
        UnregisterObjEvent(this);
    }
}
