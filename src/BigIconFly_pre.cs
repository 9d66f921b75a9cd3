/*
 * Runs two spin-time effects on the slot panel. On hasBigIconFly, HasFly creates a fresh parent,
 * shows the fly effect and lengthens the shared StopSpinTime. After canFlyTime seconds, InitFlyObj
 * reads BigIconFlyPos and spawns one big icon per entry, which tweens from a random point above
 * the panel to its cell; SpinEnd fades these icons and the next StartSpin destroys them. When the
 * mission has collect-three play, CanSpin either continues collecting (free spins left) or resets
 * it, and CollectThreesStart spawns markers, reveals collected objects and lock figures, then
 * sends DiamondPointEnd. InitScr must run before any event arrives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BigIconFly_pre : ViewBase, EventHandler
{


    public GameObject CollectThreeWild;
    public GameObject CollectThreeObjAnim;
    public GameObject[] CollectObj;
    public GameObject[] CollectMan;
    public GameObject[] BigIconXArr;
    public GameObject BigIconFather;
    public GameObject[] FlyEff;

    /// <summary>
    /// Icons spawned since the last StartSpin, all children of IconFather; SpinEnd fades them, and
    /// StartSpin drops them when it destroys their parent.
    /// </summary>
    List<GameObject> BigIconList = new List<GameObject>();

    SlotsAndRewardMgr slotsAndRewardMgr;

    MissionDB.MissionInfo myMission;
    /// <summary>
    /// Delay between showing the fly effect and spawning the icons; InitScr replaces it with 2.0 or
    /// 3.5 depending on the effect number.
    /// </summary>
    float canFlyTime = 0.2f;

    GameObject FlyObj;

    SlotsRewardMgr rewardPanel;

    int iconType;
    int iconPosNum;
    float x, y;
    /// <summary>
    /// Each created icon takes a z 0.1 lower than the one before, so no two icons share a depth;
    /// nothing here resets it, so it keeps falling across spins.
    /// </summary>
    float z = -5f;
    string resName;
    GameObject IconFather;


    AudioClip m_AlightFlyAudio;
    AudioClip m_AlightFlyEndAudio;
    AudioClip m_AlightEffAudio;

    AudioClip m_AlightChangeEffAudio;

    AudioClip m_CollectThreeIconOne;
    AudioClip m_CreatCollectThreeIcon;
    AudioSource m_Source;

    string MissionName;



    /// <summary>
    /// Keyed by the cell-index string from CollectThreeWildPos, so a position listed twice gets
    /// only one marker; emptied in CreatCollectThreeIconOKOK.
    /// </summary>
    private Dictionary<string, GameObject> CollectThreeObjAnimDic = new Dictionary<string, GameObject>();


    // Use this for initialization
    public void InitScr(GameObject father)
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
        RegisterEventHandle(EM_GAMEEVENT.SpinEnd, this);
        RegisterEventHandle(EM_GAMEEVENT.hasBigIconFly, this);
        RegisterEventHandle(EM_GAMEEVENT.BigIconFlyEnd, this);
        // Without HasCollectThreePlay equal to "1", CanSpin and CollectThreesStart never reach
        // this handler and the collect-three path stays idle.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.HasCollectThreePlay == "1")
        {
            RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
            RegisterEventHandle(EM_GAMEEVENT.CollectThreesStart, this);
        }

        slotsAndRewardMgr = father.GetComponent<SlotsAndRewardMgr>();
        // GameObject.Find returns null when no active object is named RewardPanel, and
        // GetComponent on that null throws.
        rewardPanel = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        // MissionName keys every texture and clip lookup in the resource pack, so it must be set
        // before initSoundEff reads it.
        MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        initSoundEff();

        // The same V_BigIconFlyEffNum string is parsed as an index into FlyEff here and matched
        // below for canFlyTime, so it must be an integer within FlyEff's range. The effect waits
        // hidden until HasFly.
        FlyObj = MonoBehaviour.Instantiate(FlyEff[int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFlyEffNum)]) as GameObject;
        FlyObj.transform.SetParent(transform);
        FlyObj.transform.localPosition = new Vector3(0, 0, -200);
        FlyObj.transform.localScale = new Vector3(1, 1, 1);
        FlyObj.SetActive(false);

        // Example: "1" gives 3.5, so HasFly later sets StopSpinTime to 6.0; any other number that
        // parses, such as "2", falls to the 2.0 default.
        switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_BigIconFlyEffNum)
        {
            case "0":
                canFlyTime = 2.0f;
                break;
            case "1":
                canFlyTime = 3.5f;
                break;

            default:
                canFlyTime = 2.0f;
                break;
        }

        InitBG();
    }

    void InitBG()
    {
    }

    /// <summary>
    /// Invoked by HasFly after canFlyTime. Each BigIconFlyPos string holds '|'-separated entries of
    /// the form size-cell, e.g. "2*2-7,8" yields iconType 2 and iconPosNum 7. An unknown size
    /// leaves iconType at its previous value.
    /// </summary>
    public void InitFlyObj()
    {
        foreach (string one in m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos)
        {
            foreach (string two in one.Split('|'))
            {
                string[] pos = two.Split('-');
                switch (pos[0])
                {
                    case "1*1":
                        iconType = 0;
                        break;
                    case "1*3":
                        iconType = 1;
                        break;
                    case "2*2":
                        iconType = 2;
                        break;
                    case "3*3":
                        iconType = 3;
                        break;

                    default:
                        break;
                }
                // Only the first comma field after the '-' is used as the target cell: "7,8" gives
                // 7.
                iconPosNum = System.Int32.Parse(pos[1].Split(',')[0]);
                CreatFlyObj();
            }
        }

        // Both sounds are scheduled once after all icons are spawned, 0.5 s and 2.0 s later;
        // Invoke finds methods by name, so renaming them stops the calls without a compile error.
        Invoke("PlayAlightFlyAudioSound", 0.5f);
        Invoke("PlayAlightFlyEndSound", 2.0f);
    }

    

    /// <summary>
    /// Reads iconType and iconPosNum set by InitFlyObj and needs IconFather, which HasFly creates.
    /// </summary>
    private void CreatFlyObj()
    {
        // Random.Range with integer arguments excludes the upper bound, so x lies in -1000..999; y
        // 850 starts every icon above the panel.
        x = UnityEngine.Random.Range(-1000, 1000);
        y = 850;
        z -= 0.1f;

        GameObject obj = (GameObject)MonoBehaviour.Instantiate(BigIconXArr[iconType]);
        obj.name = "BigIconX";
        obj.transform.parent = IconFather.transform;
        obj.transform.localScale = new Vector3(1, 1, 1);
        obj.transform.localPosition = new Vector3(x, y, z);
        obj.GetComponent<TweenPosition>().from = obj.transform.localPosition;
        // The tween ends at the screen position of the target cell.
        obj.GetComponent<TweenPosition>().to = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(iconPosNum);

        // Only 1*3 icons use the "1x3" texture; the other three sizes share "3x3" and differ only
        // by the scale set below.
        if (iconType == 1)
        {
            resName = "1x3";
        }
        else
        {
            resName = "3x3";
        }

        UISprite sprite = obj.GetComponentInChildren<UISprite>();
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, resName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(sprite, resName, tex, "AllPngWH", string.Empty);

        // Scales give each size its footprint, 183.5 per single cell: 2*2 is 365 wide and 3*3 is
        // 550; 1*3 is 278 by 550.
        switch (iconType)
        {
            case 0:
                sprite.gameObject.transform.localScale = new Vector3(183.5f, 183.5f, 1);
                break;

            case 1:
                sprite.gameObject.transform.localScale = new Vector3(278, 550, 1);
                break;

            case 2:
                sprite.gameObject.transform.localScale = new Vector3(365, 365, 1);
                break;

            case 3:
                sprite.gameObject.transform.localScale = new Vector3(550, 550, 1);
                break;

            default:
                break;
        }

        obj.GetComponent<TweenPosition>().Play(true);

        // Tracked so SpinEnd can fade every icon of this spin.
        BigIconList.Add(obj);
    }



    /// <summary>
    /// Each call creates a new parent under this object, so the icons of one fly share one parent
    /// that StartSpin destroys as a unit. StopSpinTime becomes 2.5 plus canFlyTime, e.g. 4.5 for
    /// effect "0".
    /// </summary>
    public void HasFly()
    {
        IconFather = (GameObject)MonoBehaviour.Instantiate(BigIconFather);
        IconFather.name = "BigIconFather";
        IconFather.transform.parent = transform;
        IconFather.transform.localScale = new Vector3(1, 1, 1);
        IconFather.transform.localPosition = new Vector3(1, 1, 1);
        m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 2.5f + canFlyTime;
        FlyObj.SetActive(true);

        PlayAlightEffAudioSound();

        // Icons spawn only after the fly effect has played for canFlyTime seconds.
        Invoke("InitFlyObj", canFlyTime);
    }

    /// <summary>
    /// Resets the shared stop delay and hides the effect; the icons stay visible until the next
    /// StartSpin.
    /// </summary>
    public void FlyEnd()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0.0f;
        FlyObj.SetActive(false);
    }

    // Event
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            // Destroying the parent destroys its child icons, so clearing the list only drops the
            // references.
            if (IconFather != null)
            {
                Destroy(IconFather);
                IconFather = null;
                BigIconList.Clear();
            }
            // Emptied every spin so the next fly reads only positions filled for that spin.
            m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();

        }

        if (EventId == EM_GAMEEVENT.SpinEnd)
        {
            // Each icon fades through its child TweenAlpha, and the change sound starts once per
            // icon.
            foreach (GameObject obj in BigIconList)
            {
                obj.GetComponentInChildren<TweenAlpha>().Play(true);
                PlayAlightChangeEffAudioSound();
            }
        }

        if (EventId == EM_GAMEEVENT.hasBigIconFly)
        {
            HasFly();
        }

        if (EventId == EM_GAMEEVENT.BigIconFlyEnd)
        {
            FlyEnd();
        }

        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            // With free spins left the panel is set to "min" and collecting continues; otherwise
            // it is set to "max" and all collect state is cleared.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0)
            {
                slotsAndRewardMgr.minify = "min";
                 BeginToCollect();
            }
            else
            {
                slotsAndRewardMgr.minify = "max";
                ResetAllCollect();
            }
        }

        if (EventId == EM_GAMEEVENT.CollectThreesStart)
        {
            CreatCollectThreeIcon();
        }
    }

    //   -----------------------          CollectThree         -----------------------


    private void CreatCollectThreeIcon()
    {
        // Needs CollectThreeWildPos to be non-null. Each marker's sprite depth is 15 minus the
        // cell index, so lower cells draw above higher ones: cell 0 gets 15, cell 14 gets 1.
        for (int i = 0; i < myMission.CollectThreeWildPos.Length; i++)
        {
            if (!CollectThreeObjAnimDic.ContainsKey(myMission.CollectThreeWildPos[i]))
            {
                GameObject obj = MonoBehaviour.Instantiate(CollectThreeObjAnim) as GameObject;

                obj.transform.SetParent(transform);
                obj.transform.localPosition = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(myMission.CollectThreeWildPos[i]));
                obj.transform.FindChild("Icon").GetComponent<UISprite>().depth = 15 - int.Parse(myMission.CollectThreeWildPos[i]);
                obj.transform.localScale = Vector3.one;

                CollectThreeObjAnimDic.Add(myMission.CollectThreeWildPos[i], obj);
            }
        }
        m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CreatCollectThreeIcon, false);

        StartCoroutine(CreatCollectThreeIconOK());
    }

    /// <summary>
    /// After 1 s, reveals each hidden CollectObj up to CollectThreeWildNum, waiting 0.5 s only
    /// after one it showed. Example: a count of 3 with the first already shown gives two reveals
    /// and 1 s of waits, then the lock step runs 1 s later.
    /// </summary>
    IEnumerator CreatCollectThreeIconOK()
    {
        
        yield return new WaitForSeconds(1f);
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CollectThreeIconOne);
        for (int i = 0; i < myMission.CollectThreeWildNum; i++)
        {
            if (!CollectObj[i].activeSelf)
            {
                CollectObj[i].SetActive(true);

                yield return new WaitForSeconds(0.5f);
            }
        }
        Invoke("CreatCollectThreeIconOKOK", 1f);
    }

    /// <summary>
    /// Same staggered reveal without the opening delay or the lock step; BeginToCollect uses it for
    /// the first collect.
    /// </summary>
    IEnumerator CreatCollectThreeIconFrist()
    {
        for (int i = 0; i < myMission.CollectThreeWildNum; i++)
        {
            if (!CollectObj[i].activeSelf)
            {
                CollectObj[i].SetActive(true);

                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Shows the figure and creates a locked wild for each of columns 0 to 4 listed in
    /// CollectThreeWildLock; CollectMan needs at least five entries.
    /// </summary>
    private void CreatCollectThreeIconOKOK()
    {
        for (int i = 0; i < 5; i++)
        {
            if (myMission.CollectThreeWildLock.Contains(i.ToString()))
            {
                CollectMan[i].SetActive(true);
                rewardPanel.CreateLockBigWild(i);
            }
        }

        // Clearing only forgets the markers; the spawned objects stay under this object.
        CollectThreeObjAnimDic.Clear();
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectThreeWildPos = null;
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DiamondPointEnd);
    }

    private void BeginToCollect()
    {
        CollectThreeWild.SetActive(true);
        // A zero count means a fresh collect: it starts at 2 and the objects appear one by one. A
        // nonzero count restores earlier progress at once. CollectObj must hold at least
        // CollectThreeWildNum entries.
        if (myMission.CollectThreeWildNum == 0)
        {
            myMission.CollectThreeWildNum = 2;
            StartCoroutine(CreatCollectThreeIconFrist());
        }
        else
        {
            for (int i = 0; i < myMission.CollectThreeWildNum; i++)
            {
                if (!CollectObj[i].activeSelf)
                {
                    CollectObj[i].SetActive(true);
                }
            }
        }

        if (myMission.CollectThreeWildLock != null)
        {
            for (int i = 0; i < 5; i++)
            {
                if (myMission.CollectThreeWildLock.Contains(i.ToString()))
                {
                    CollectMan[i].SetActive(true);
                    rewardPanel.CreateLockBigWild(i);
                }
            }
        }

        // CreatCollectThreeIcon reads this array's Length, so it must be filled again before the
        // next CollectThreesStart.
        m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.CollectThreeWildPos = null;
    }

    /// <summary>
    /// Sets the count back to 0 so the next BeginToCollect starts a fresh collect at 2, and removes
    /// the locked wilds in all five columns.
    /// </summary>
    private void ResetAllCollect()
    {
        CollectThreeWild.SetActive(false);

        myMission.CollectThreeWildNum = 0;
        myMission.CollectThreeWildLock = null;

        for (int i = 0; i < CollectObj.Length; i++)
        {
            CollectObj[i].SetActive(false);
        }

        for (int i = 0; i < 5; i++)
        {
            rewardPanel.DestoryLockBigWild(i);
        }

        for (int i = 0; i < 5; i++)
        {
            CollectMan[i].SetActive(false);
        }
    }



    #region   oooooooooooooooooo  SoundEffect  oooooooooooooooooooooooooooooooo  audio  oooooooooooooooooooooo  声音部分oooooooooooooooooooo
    /// <summary>
    /// A clip missing from the pack leaves its field unchanged, and it starts out null.
    /// </summary>
    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightEffSource") != null)
        {
            m_AlightEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightEffSource");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFly") != null)
        {
            m_AlightFlyAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFly");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFlyEnd") != null)
        {
            m_AlightFlyEndAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightFlyEnd");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightChangeEffSource") != null)
        {
            m_AlightChangeEffAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "AlightChangeEffSource");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectThreeIconOne") != null)
        {
            m_CollectThreeIconOne = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CollectThreeIconOne");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CreatCollectThreeIcon") != null)
        {
            m_CreatCollectThreeIcon = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(MissionName, "CreatCollectThreeIcon");
        }
    }

    /// <summary>
    /// Plays only when the effect setting is nonzero; m_Source keeps just the most recently started
    /// source.
    /// </summary>
    public void PlayAlightEffAudioSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightEffAudio, false);
        }
    }

    public void PlayAlightFlyAudioSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyAudio, false);
        }
    }

    public void PlayAlightFlyEndSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightFlyEndAudio, false);
        }
    }

    public void PlayAlightChangeEffAudioSound()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightChangeEffAudio, false);
        }
    }
    #endregion oooooooooooooooooo  SoundEffect  oooooooooooooooooooooooooooooooo  audio  oooooooooooooooooooooo  声音部分oooooooooooooooooooo

    

    // OnDestroy
    void OnDestroy()
    {
        // Unregistering stops event dispatch to this handler once it is destroyed.
        m_ControlMgr.m_DBMgr.m_slotsDB.BigIconFlyPos.Clear();
        UnregisterObjEvent(this);
    }
}
