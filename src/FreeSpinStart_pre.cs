/*
 * Drives the popup shown when free spins start or are retriggered, reading the slot state from
 * m_ControlMgr's databases and writing the result back through the alert manager. Start may first
 * play a timed intro effect prefab; when its timer runs out in Update, StartAlert builds one of
 * four layouts: the icon animation for added spins, the retrigger banner, the custom-background
 * start panel or the default start/more panel. Update runs independent flag-and-accumulator timers
 * for vibration, the added-spins animation, the intro and the retrigger banner; the last two hand
 * over to StartAlert and OnClickStart. OnClickStart closes the popup by setting the alert result
 * to OK and unregistering the Esc handler. Every sound plays only when the effect setting V_Effect
 * is nonzero.
 */
using UnityEngine;


/// <summary>
/// The alert manager calls F_ShowAlert and F_ClosedAlert, and the event manager calls
/// HandleEventMsg once Start has registered this object for EscCloseAlert.
/// </summary>
public class FreeSpinStart_pre : ViewBase, AlertHandler, EventHandler
{

    public TweenAlpha AutoEnd;
    public TweenPosition IconAdnimPos;
    public GameObject IconAdnim;
    public GameObject IconAdnimEff;
    public UILabel IconAdnimEffLab;
    public AudioClip SoundEff2;
    public AudioClip SoundEff;
    private AudioSource m_EffSource;

    /// <summary>
    /// Prefabs in StartEffListOld are instantiated directly by index, while StartEffList only
    /// bounds the index and the prefab itself is loaded from Resources.
    /// </summary>
    public GameObject[] StartEffList;
    public GameObject[] StartEffList2;
    /// <summary>
    /// StartEffTime is indexed the same way as these lists, so it must be at least as long as the
    /// highest index that passes their length check.
    /// </summary>
    public GameObject[] StartEffListOld;
    public float[] StartEffTime;
    /// <summary>
    /// Default intro duration in seconds; it is overwritten from StartEffTime whenever an intro
    /// effect plays.
    /// </summary>
    private float m_StartEffAll = 4.0f;
    /// <summary>
    /// Seconds the retrigger banner stays up before Update closes the popup; StartAlert raises it
    /// to 4.8 when V_ALLTopCollectName is "SoaringEagle".
    /// </summary>
    private float m_RestingerfAll = 3.6f;

    /// <summary>
    /// Enabled only while the intro effect runs, and disabled again when Update ends the intro or
    /// OnClickEnd cuts it short.
    /// </summary>
    public BoxCollider EndEffBox;
    public GameObject ZeroObj;
    public GameObject FirstObj;
    public GameObject SecondObj;
    public GameObject ThirdObj;
    public UISprite StartBG;//2
    public UILabel FreeSpinNum2; //2
    public UILabel FreeSpinLab;//2
    public GameObject StartBox;//2

    public UISprite RestingerBG;//3
    public UILabel RestingerNum; //3

    public GameObject StartFreeSpinObj;//0

    public GameObject MoreFreeSpinObj; //1
    public GameObject StartFreeStr;//0
    public GameObject MoreFreeStr; //1


    public UILabel FreeSpinNum;//0
    public UILabel FreeMoreNum; //1

    public UISprite MissionIcon;

    /// <summary>
    /// Seconds the added-spins icon animation stays before Update closes the popup.
    /// </summary>
    private float m_EffTimeSound1 = 2.0f;

    public UIAtlas[] PrefabIconAtlas;
    public UIFont font;

    /// <summary>
    /// Holds the intro or retrigger effect instance. Whether EffObjLable is null decides if that
    /// instance is destroyed when the intro ends or kept, with its label showing the spin count.
    /// </summary>
    private GameObject EffObj;
    private UILabel EffObjLable;

    /// <summary>
    /// Each flag/accumulator pair is a timer that Update advances by Time.deltaTime while the flag
    /// is set and fires once when it passes its limit.
    /// </summary>
    private bool m_IfStartEff = false;
    private float m_StartEffGo = 0.0f;

    private bool m_IfRestinger = false;
    private float m_RestingerGo = 0.0f;

    private bool m_IfEffSound1 = false;
    private float m_EffTimeSoundGo1 = 0.0f;

    /// <summary>
    /// With the defaults, 8 pulses spaced 0.5 s apart give about 4 s of vibration.
    /// </summary>
    private bool m_Ifzhendong = false;
    private float m_TimezhendongGo = 0.0f;
    private int m_ZhendongTime = 8;
    private float m_Timezhendong = 0.5f;

    private AudioClip m_Audio;
    private AudioSource m_Source;


    private AudioClip m_RestingerAudio;
    private AudioSource m_RestingerSource;

    private AudioClip m_FreeSpinAddAudio;
    private AudioSource m_FreeSpinAddSource;

    /// <summary>
    /// Source for the FreeSpinBigEff clip started by PlaySoundEff; StopSoundEff stops only this
    /// one.
    /// </summary>
    private AudioSource m_PlayingSource; 
    void Start()
    {
        this.name = "FreeSpinStart";
        this.safeUseDB();

        // Esc routes to HandleEventMsg and then OnClickStart, which unregisters this handler
        // again.
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.EndFreeSpin, "0");
        // An intro effect is considered only when at least one of the two effect names is set;
        // otherwise the panel is built at once.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce != string.Empty ||
            m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnceOld != string.Empty)
        {
            int newFreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;//以前还剩下的数量
            int allFreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;//现在还剩下的数量
            // Example: V_FreeSpinNum 10 and V_NewFreeSpin 5 give 5, so the intro is skipped. With
            // 3 and 5 the result is -2, so the intro plays first.
            if (allFreeSpinNum - newFreeSpinNum >= 0)
            {
                StartAlert();
            }
            else
            {
                int effIndex = 0;
                // The older effect name takes precedence over V_FreeSpinResNameEffOnce whenever
                // both are set.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnceOld != string.Empty)
                {
                    // int.Parse throws if the stored name is not an integer string.
                    effIndex = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnceOld);
                    // An index beyond the list skips the intro and goes straight to StartAlert.
                    if (StartEffListOld.Length > effIndex)//获得特效
                    {
                        initSoundEff();//是否有开始音效
                        EffObj = (GameObject)Instantiate(StartEffListOld[effIndex]);
                        EffObj.name = "EffObj";
                        EffObj.transform.parent = this.transform;
                        EffObj.transform.localScale = Vector3.one;
                        EffObj.transform.localPosition = Vector3.zero;
                        this.m_StartEffAll = StartEffTime[effIndex];
                        // Arms the intro timer; when m_StartEffAll seconds pass, Update ends the
                        // intro and calls StartAlert.
                        this.m_IfStartEff = true;
                        this.EndEffBox.enabled = true;
                        // Plays the mission's ChangeBgOnceSound if initSoundEff found one,
                        // otherwise the inspector SoundEff.
                        PlayDiamondStartEff();
                    }
                    else
                    {
                        StartAlert();
                    }
                }
                else
                {
                    effIndex = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce);
                    if (StartEffList.Length > effIndex)//获得特效
                    {
                        initSoundEff();
                        // Example: index 3 loads
                        // "FreeSpinResources/FreeSpinStartPrefab/3_FreeSpinStartPrefab".
                        string path = effIndex + "_FreeSpinStartPrefab";
                        EffObj = Instantiate(Resources.Load("FreeSpinResources/FreeSpinStartPrefab/" + path)) as GameObject;
                        // Only effect index 8 arms vibration, resetting it to 8 pulses.
                        if (effIndex == 8)
                        {
                            m_Ifzhendong = true;
                            m_ZhendongTime = 8;
                        }
                        EffObj.name = "EffObj";
                        EffObj.transform.parent = this.transform;
                        EffObj.transform.localScale = Vector3.one;
                        EffObj.transform.localPosition = Vector3.zero;
                        this.m_StartEffAll = StartEffTime[effIndex];
                        this.m_IfStartEff = true;
                        this.EndEffBox.enabled = true;
                        // PlaySoundEff prefers the mission's FreeSpinBigEff clip and otherwise
                        // falls back to PlayDiamondStartEff.
                        PlaySoundEff();
                        // A label inside the prefab is kept so StartAlert can write the spin count
                        // into it; Update then leaves the effect on screen instead of destroying
                        // it.
                        if (EffObj.GetComponentInChildren<UILabel>() != null)
                        {
                            EffObjLable = EffObj.GetComponentInChildren<UILabel>();
                            EffObjLable.depth = 2;
                            EffObjLable.font = font;
                            EffObjLable.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        }
                    }
                    else
                    {
                        StartAlert();
                    }
                }
            }
            
           

        }

        else
        {
            StartAlert();
        }
    }


    /// <summary>
    /// Skips the intro by stopping vibration and setting the accumulator equal to the limit; the
    /// next Update adds a positive deltaTime, passes the limit and runs the normal intro-end path.
    /// </summary>
    void OnClickEnd()
    {
        m_Ifzhendong = false;
        m_ZhendongTime = 0;
        m_StartEffGo = m_StartEffAll;
        EndEffBox.enabled = false;
    }


    /// <summary>
    /// Builds the visible panel. It is reached either straight from Start or from Update after the
    /// intro timer expires, so any intro state must already be settled.
    /// </summary>
    void StartAlert()
    {
        // When the intro label is kept, the count goes into it and the StartBG layout pieces are
        // hidden; otherwise any custom intro sound is stopped.
        if (EffObjLable!=null)
        {
            StartBG.gameObject.SetActive(false);
            FreeSpinNum2.gameObject.SetActive(false);
            EffObjLable.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
        }
        else
        {
            StopDiamondStartEff();
        }

        ZeroObj.SetActive(false);

        int newFreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin;//以前还剩下的数量
        int allFreeSpinNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum;//现在还剩下的数量
        // The retrigger layout needs both a retrigger background name and a non-negative
        // difference, the same test Start uses to skip the intro.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger != string.Empty && allFreeSpinNum - newFreeSpinNum >= 0)//有retrigger环节
        {
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_IfFreeSpinAdd)
            {

                initFreeSpinAddSoundEff();
                m_IfEffSound1 = true;
                // The first added icon's reel position becomes the start point of the flying
                // tween, at the same z of -223 used for the icon animations.
                Vector3 v3ion = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList[0]);
                IconAdnimPos.from = new Vector3(v3ion.x, v3ion.y, -223f);
                IconAdnimEffLab.text = "+" + m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddNum.ToString();
                IconAdnimEff.SetActive(true);
                // Requires an object tagged SlotsAndReward in the scene, because the effect and
                // every icon animation are reparented under it.
                GameObject slotsandReward = GameObject.FindGameObjectWithTag("SlotsAndReward");
                IconAdnimEff.transform.parent = slotsandReward.transform;
                // One icon animation is created for each entry, with the symbol taken from
                // F_GetIconIntByIndex for that position.
                for (int i = 0; i < m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList.Count; i++)
			    {
                    CreateIconWildSon(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList[i],
                    m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinAddList[i]));
			    }


                // m_IfEffSound1 is already set, so after m_EffTimeSound1 seconds Update closes the
                // popup and stops this sound.
                PlayFreeSpinAddEff();
            }
            else
            {
                ThirdObj.SetActive(true);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce != string.Empty)
                {
                    int effIndex = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinResNameEffOnce);

                    string path = effIndex + "_FreeSpinRetriggerPrefab";
                    // The slot in StartEffList2 is reloaded from Resources each time, replacing
                    // the inspector entry, or cleared when no prefab with that name exists.
                    if (StartEffList2.Length > effIndex && Resources.Load("FreeSpinResources/FreeSpinRetriggerPrefab/" + path))
                    {
                        StartEffList2[effIndex] =
               Resources.Load("FreeSpinResources/FreeSpinRetriggerPrefab/" + path)
               as GameObject;
                    }
                    else if (StartEffList2.Length > effIndex)
                    {
                        StartEffList2[effIndex] = null;
                    }
                    
                    if (StartEffList2.Length > effIndex && StartEffList2[effIndex] != null)
                    {
                        if (StartEffList2.Length > effIndex)//获得特效
                        {
                            // The backdrop is dimmed to 0.3 when a retrigger effect is shown and
                            // to 0.8 when none is shown.
                            m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.3f);
                            EffObj = (GameObject)Instantiate(StartEffList2[effIndex]);
                            EffObj.name = "EffObj";
                            EffObj.transform.parent = this.transform;
                            EffObj.transform.localScale = Vector3.one;
                            EffObj.transform.localPosition = Vector3.zero;
                            if (m_ControlMgr.m_DBMgr.m_RaceDB.V_IsOpenRace)
                            {
                                // Shifts the effect 67 units right while a race is open.
                                EffObj.transform.localPosition = new Vector3(67.0f, 0.0f, 0.0f);
                            }
                            // If the effect has a label, it shows the new count and the
                            // RestingerBG/RestingerNum pair is hidden so the count is not drawn
                            // twice.
                            EffObjLable = EffObj.GetComponentInChildren<UILabel>();
                            if (EffObj.GetComponentInChildren<UILabel>() != null)
                            {

                                EffObjLable.text = newFreeSpinNum.ToString();
                                EffObjLable.depth = 2;
                                EffObjLable.font = font;
                                RestingerBG.gameObject.SetActive(false);
                                RestingerNum.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                          m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
                    }
                }
                else
                {
                    m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.8f);
                }
                string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetrigger;
                string prefab = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                Texture2D tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(prefab, name);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(RestingerBG, name, tempTex, "AllPngWH", "FreeSpinStart");
                RestingerBG.MakePixelPerfect();
                // V_FreeSpinRetriggerNum must be "x,y" with at least two float parts. Example:
                // "120,-40" places the count at (120, -40, -1).
                string[] pos = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetriggerNum.Split(',');
                RestingerNum.text = newFreeSpinNum.ToString();
                RestingerNum.gameObject.transform.localPosition = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), -1.0f);

                // Arms the retrigger timer; Update calls OnClickStart after m_RestingerfAll
                // seconds.
                m_IfRestinger = true;

                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "SoaringEagle")
                {
                    m_RestingerfAll = 4.8f;
                }

                initRestingerSoundEff();
                PlayRestingerEff();
                // For the "Phoenix" name, or when V_FreeSpinRetriggerClose is set, the popup
                // closes right away instead of waiting for the timer.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightName == "Phoenix")
                {
                    this.OnClickStart();
                }
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinRetriggerClose != string.Empty)
                {
                    this.OnClickStart();
                }
            }
        }
        else
        {
            // A custom start background switches to the SecondObj layout, with all positions read
            // from comma-separated "x,y" settings.
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartBg != string.Empty)
            {
                SecondObj.SetActive(true);
                string name = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartBg;
                string prefab = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                Texture2D tempTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(prefab,name); 
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(StartBG, name, tempTex, "AllPngWH", "FreeSpinStart");
                StartBG.MakePixelPerfect();
                string[] pos = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosNum.Split(',');
                FreeSpinNum2.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
                FreeSpinNum2.gameObject.transform.localPosition = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), -1.0f);
                pos = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosButton.Split(',');
                StartBox.gameObject.transform.localPosition = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), -1.0f);
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosLab != string.Empty)
                {
                    pos = m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinStartPosLab.Split(',');
                    FreeSpinLab.enabled = true;
                    FreeSpinLab.gameObject.transform.localPosition = new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), -1.0f);
                    // The label's string id is a base chosen by V_TurntableType plus the scatter
                    // result. Example: type "1" with result 2 gives 10294 + 2 = 10296; any other
                    // type leaves the id at 0.
                    int strIndex = 0;
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType == "0" ||
                        m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType == "2")
                    {
                        strIndex = 10297;
                        strIndex += m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType == "1")
                    {
                        strIndex = 10294;
                        strIndex += m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult;
                    }
                    else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType == "3"|| m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableType == "4")
                    {
                        strIndex = 10313;
                        strIndex += m_ControlMgr.m_DBMgr.m_slotsDB.V_TurntableScattarResult;
                    }
                    Debuger.Log("StrIndex:" + strIndex);
                    FreeSpinLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(strIndex));
                }
            }

            else
            {
                FirstObj.SetActive(true);
                // The same difference test chooses between the "more spins" pieces and the "start
                // spins" pieces of FirstObj.
                if (allFreeSpinNum - newFreeSpinNum >= 0)
                {
                    MoreFreeSpinObj.SetActive(true);
                    MoreFreeStr.SetActive(true);
                    FreeMoreNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();

                }
                else
                {
                    StartFreeSpinObj.SetActive(true);
                    StartFreeStr.SetActive(true);
                    FreeSpinNum.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_NewFreeSpin.ToString();
                }

                // The mission icon comes from the first atlas in PrefabIconAtlas that contains a
                // sprite named after the mission; if none does, it is loaded from
                // "icon/<name>.png" in the resource files, if that file exists.
                bool ifo = false;
                for (int i = 0; i < PrefabIconAtlas.Length; i++)
                {
                    if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
                    {
                        ifo = true;
                    }
                }
                if (ifo)
                {
                    for (int i = 0; i < PrefabIconAtlas.Length; i++)
                    {
                        if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name))
                        {
                            MissionIcon.atlas = PrefabIconAtlas[i];
                            break;
                        }
                    }
                    MissionIcon.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
                }
                else
                {
                    string path = "icon/" + m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name + ".png";
                    if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(path))
                    {
                        Texture2D newtex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(path);
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, path, newtex, "AllPngWH", "icon");
                    }
                }
                // The scale is set even when no icon source was found.
                MissionIcon.transform.localScale = new Vector3(250.0f, 250.0f, 1.0f);
               
            }
            // SoundEff plays only when no intro label was kept; the source is stored so
            // OnClickStart can stop it.
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && EffObjLable==null)
            {
                 m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
            }
            
        }

        // Missions with more than one MinersTurntableArr entry, or with a UnicornMagicType other
        // than -1, close the popup immediately after it is built.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinersTurntableArr != null &&
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.MinersTurntableArr.Length > 1)
        {
            this.OnClickStart();
        }

        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.UnicornMagicType != -1)
        {
            this.OnClickStart();
        }
    }

   

    /// <summary>
    /// AnimPos is the reel position used both for placement and for V_AddIconDList; index is the
    /// symbol passed to the animation.
    /// </summary>
    private void CreateIconWildSon(int AnimPos,int index)
    {
        Vector3 v3ion = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(AnimPos);
        GameObject tempTV = (GameObject)Instantiate(IconAdnim);
        tempTV.name = "IconWildSon";
        GameObject slotsandReward = GameObject.FindGameObjectWithTag("SlotsAndReward");
        tempTV.transform.parent = slotsandReward.transform;

        // When per-icon number lists are in use, the icon is pushed forward in z by its
        // V_AddIconDList value. Example: a value of 5 gives -223 - 0.005 - 0.2 = -223.205.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count > 0 ||
            m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count > 0)
        {
            float d = -223f - (m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[AnimPos]) * 0.001f - 0.2f;
            tempTV.transform.localPosition = new Vector3(v3ion.x, v3ion.y, d);
        }
        else
        {
            tempTV.transform.localPosition = new Vector3(v3ion.x, v3ion.y, -223f);
        }

        tempTV.transform.localScale = new Vector3(1f, 1f, 1f);
        ICONAnim_pre obj = tempTV.GetComponent<ICONAnim_pre>();
        if (obj != null)
        {
            obj.InitICONAnim(index, 0);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }


    /// <summary>
    /// The four timers are independent; each is checked every frame while its flag is set.
    /// </summary>
    void Update()
    {
        if (m_Ifzhendong)
        {
            m_TimezhendongGo += Time.deltaTime;
            // Emits one vibration each time the accumulator passes m_Timezhendong, until the pulse
            // count reaches zero.
            if (m_ZhendongTime > 0 && m_TimezhendongGo > m_Timezhendong)
            {
                m_ZhendongTime--;
                m_TimezhendongGo = 0.0f;
                Handheld.Vibrate();
            }
        }

        if (m_IfEffSound1)
        {
            m_EffTimeSoundGo1 += Time.deltaTime;
            if (m_EffTimeSoundGo1 > m_EffTimeSound1)
            {
                m_EffTimeSoundGo1 = 0.0f;
                m_IfEffSound1 = false;
                OnClickStart();
                StopFreeSpinAddEff();
            }
        }
        if (m_IfStartEff)
        {
            m_StartEffGo += Time.deltaTime;
            // At the end of the intro, the effect is destroyed and its sound stopped unless its
            // label was kept, and StartAlert then builds the panel.
            if (m_StartEffGo > m_StartEffAll)
            {
                m_StartEffGo = 0.0f;
                m_IfStartEff = false;
                this.EndEffBox.enabled = false;

                if (EffObjLable!=null)
                {
                    
                }
                else
                {
                    Destroy(EffObj);
                    StopSoundEff();
                }
                StartAlert();
            }
        }

        if (m_IfRestinger)
        {
            m_RestingerGo += Time.deltaTime;
            // At the end of the retrigger timer, the popup is closed first and the retrigger sound
            // is stopped afterwards.
            if (m_RestingerGo > m_RestingerfAll)
            {
                m_RestingerGo = 0.0f;
                m_IfRestinger = false;
                OnClickStart();
                StopRestingerEff();
            }
        }
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            this.OnClickStart();
        }
    }

    /// <summary>
    /// Closes the popup by stopping the SoundEff source, unregistering from events and reporting OK
    /// to the alert manager.
    /// </summary>
    void OnClickStart()
    {
        if (m_EffSource != null)
        {
            m_EffSource.Stop(); 
        } 
        this.UnregisterObjEvent(this);

        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);

        // Clearing V_IfTopFreeSpin before sending AddRank "3" means the rank event goes out only
        // once for each time the flag is set.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
        {
            m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3");
        }
    }
    #region AlertHandler 成员

    public void F_ShowAlert(string Parameter)
    {
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0.3f);
    }

    /// <summary>
    /// Closing through the alert manager goes through the same OnClickStart path as Esc and the
    /// timers.
    /// </summary>
    public void F_ClosedAlert()
    {
        safeUseDB();
        this.OnClickStart();
    }

    #endregion

    #region 开始动画特效

    /// <summary>
    /// Looks up the mission's ChangeBgOnceSound, or null when the res pack has none, so
    /// PlayDiamondStartEff can fall back to SoundEff.
    /// </summary>
    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "ChangeBgOnceSound") != null)
        {
            m_Audio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "ChangeBgOnceSound");
        }
        else
        {
            m_Audio = null;
        }
    }

    /// <summary>
    /// A custom clip reuses m_Source once it exists, while the SoundEff fallback creates a new
    /// source on every call.
    /// </summary>
    private void PlayDiamondStartEff()
    {
        if (m_Audio != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_Source == null)
                {
                    m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audio, false);
                }
                else
                {
                    m_Source.Play();
                }
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
            }
        }
    }
    /// <summary>
    /// Only a custom intro clip is stopped here; the SoundEff fallback is left playing.
    /// </summary>
    private void StopDiamondStartEff()
    {
        if (m_Audio != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_Source != null && m_Source.isPlaying)
                {
                    m_Source.Stop();
                }
            }
        }
    }
    #endregion


    #region Restinger动画特效

    /// <summary>
    /// Besides m_RestingerAudio, this overrides the inspector clips SoundEff2 and SoundEff with the
    /// mission's clips whenever they exist and keeps the previous clips otherwise.
    /// </summary>
    private void initRestingerSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack
            (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "RestingerSound") != null)
        {
            m_RestingerAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "RestingerSound");
        }
        else
        {
            m_RestingerAudio = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack
            (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "RestingerEffSound") != null)
        {
            SoundEff2 = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "RestingerEffSound");
        }
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "FreeSpinEffSound") != null)
        {
            SoundEff = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "FreeSpinEffSound");
        }



    }

    /// <summary>
    /// Plays the mission's RestingerSound if one was found, otherwise SoundEff2.
    /// </summary>
    private void PlayRestingerEff()
    {
        if (m_RestingerAudio != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_RestingerSource == null)
                {
                    m_RestingerSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_RestingerAudio, false);
                }
                else
                {
                    m_RestingerSource.Play();
                }
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_RestingerSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff2, false);
            }
        }
    }
    /// <summary>
    /// Stops the retrigger sound only when effects are enabled, which matches when PlayRestingerEff
    /// creates the source.
    /// </summary>
    private void StopRestingerEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_RestingerSource.isPlaying)
            {
                m_RestingerSource.Stop();
            }
        }
    }
    #endregion


    #region FreeSpinAdd动画特效

    /// <summary>
    /// Looks up the mission's FreeSpinAddSound, or null when there is none, so PlayFreeSpinAddEff
    /// falls back to SoundEff.
    /// </summary>
    private void initFreeSpinAddSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack
            (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "FreeSpinAddSound") != null)
        {
            m_FreeSpinAddAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(
                m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "FreeSpinAddSound");
        }
        else
        {
            m_FreeSpinAddAudio = null;
        }

    }

    /// <summary>
    /// Same reuse-or-create pattern as the intro sound, with SoundEff as the fallback clip.
    /// </summary>
    private void PlayFreeSpinAddEff()
    {
        if (m_FreeSpinAddAudio != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                if (m_FreeSpinAddSource == null)
                {
                    m_FreeSpinAddSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_FreeSpinAddAudio, false);
                }
                else
                {
                    m_FreeSpinAddSource.Play();
                }
            }
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                m_FreeSpinAddSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(SoundEff, false);
            }
        }
    }
    private void StopFreeSpinAddEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            if (m_FreeSpinAddSource.isPlaying)
            {
                m_FreeSpinAddSource.Stop();
            }
        }
    }

    /// <summary>
    /// Plays FreeSpinBigEff through m_PlayingSource when the pack has it; otherwise the intro sound
    /// goes through m_Source via PlayDiamondStartEff and is stopped by StopDiamondStartEff instead.
    /// </summary>
    private void PlaySoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(
            m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "FreeSpinBigEff") != null)
        {
            if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            {
                 m_PlayingSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(
                    m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name, "FreeSpinBigEff"), false);
            }


        }
        else
        {
            PlayDiamondStartEff();
        }
    }
    /// <summary>
    /// Stops only the FreeSpinBigEff source, and only if it exists and is still playing.
    /// </summary>
    private void StopSoundEff()
    {
        if (m_PlayingSource != null)
        {
            if (m_PlayingSource.isPlaying)
            {
                m_PlayingSource.Stop();
            }
        }
    }
    #endregion
}
