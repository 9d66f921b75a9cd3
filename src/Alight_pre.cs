/*
 * Sets up and runs the flight effect that moves collected markers toward icon positions. InitScr
 * must be called first: it registers for StartSpin, hasAlightFly and AlightFlyEnd, instantiates
 * the fly effect chosen by V_AlightEffNum and sets that variant's timings. On hasAlightFly it
 * lengthens StopSpinTime, shows the effect, plays a sound and, after InitSlumpPointTime, spawns
 * one marker per entry of the shared AlightIconPos dictionary. Update then launches the markers
 * one at a time, one every FlyTime seconds. StartSpin clears the dictionary and destroys the
 * markers, and AlightFlyEnd resets StopSpinTime and hides the effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class Alight_pre : ViewBase, EventHandler {

    public GameObject[] FlyEff;
    private GameObject FlyObj;
    public GameObject SlumpObj;
    public GameObject MiniGame;
   

    public GameObject Father;
    public GameObject UpFather;
    
    public UILabel DengLongLab;
    public int FreeSpinNum;

    private MissionDB.MissionInfo m_myMission;

    public GameObject MainEff1;
    public GameObject MainEff2;

    /// <summary>
    /// Delay in seconds before markers spawn; InitScr overwrites it for each known variant.
    /// </summary>
    private float InitSlumpPointTime = 0.5f;

    /// <summary>
    /// Seconds added to StopSpinTime for each entry in AlightIconPos.
    /// </summary>
    float KeepSpinTime = 0.8f;

    /// <summary>
    /// Horizontal offset added to marker spawn positions, used only by variant "1".
    /// </summary>
    private float x2 = 0;
    private AudioClip m_AlightEffAudio;

    private AudioSource m_Source;


    /// <summary>
    /// Kept parallel to AlightSpritePosList: CreatSlumpObj adds to both together, so entry i of the
    /// position list is the target of marker i.
    /// </summary>
    List<AlightSpriteIcon_pre> AlightSpriteIconList = new List<AlightSpriteIcon_pre>();
    List<Vector3> AlightSpritePosList = new List<Vector3>();

    public void InitScr(GameObject father)
    {
        safeUseDB();

        RegisterEventHandle( EM_GAMEEVENT.StartSpin , this );
        RegisterEventHandle(EM_GAMEEVENT.hasAlightFly, this);
        RegisterEventHandle(EM_GAMEEVENT.AlightFlyEnd, this);

        m_myMission = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;

        InitBG();

        SetAddFreeSpinNum();


        // V_AlightEffNum is parsed as an index into FlyEff; a non-numeric or out-of-range value
        // throws here before the switch below runs.
        FlyObj = Instantiate(FlyEff[int.Parse(ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightEffNum)]) as GameObject;
        FlyObj.transform.SetParent(transform);
        FlyObj.transform.localPosition = new Vector3(0, 0, -520);//520
        FlyObj.transform.localScale = new Vector3(1, 1, 1);
        FlyObj.SetActive(false);

        //中闪电大，从下往上飞
        switch ( ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightEffNum)
        {
            case "0":
                x2 = 0;
                duration = 0.6f;
                KeepSpinTime = 0.8f;
                FlyTime = 0.8f;
                InitSlumpPointTime = 0.5f;
                MainEff1.SetActive(true);
                MainEff2.SetActive(true);
                break;
            //左闪电大，直线穿过
            case "1":
                x2 = -750;
                duration = 2f;
                KeepSpinTime = 0.5f;
                FlyTime = 0.2f;
                InitSlumpPointTime = 2f;
                MainEff1.SetActive(false);
                MainEff2.SetActive(false);
                break;
            //多的飞
            case "2":
                x2 = 0;
                duration = 0.6f;
                KeepSpinTime = 0.8f;
                FlyTime = 1.0f;
                InitSlumpPointTime = 3f;
                MainEff1.SetActive(false);
                MainEff2.SetActive(false);
                break;
			
			//中闪电大，从下往上飞
            case "3":
                x2 = 0;
                duration = 0.6f;
                KeepSpinTime = 0.8f;
                FlyTime = 0.8f;
                InitSlumpPointTime = 0.5f;
                MainEff1.SetActive(false);
                MainEff2.SetActive(false);
                break;
            // Any other value keeps the field initializers: 0.5 s spawn delay, 0.8 s launch
            // spacing, 0.6 s flight.
            default:
                break;
        }
    }

    private void InitBG()
    {

    }

	//更新
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if ( EventId == EM_GAMEEVENT.StartSpin )
		{
            CleanIcon();
		}
        if (EventId == EM_GAMEEVENT.hasAlightFly)
        {
            HasFly();
        }
        if (EventId == EM_GAMEEVENT.AlightFlyEnd)
        {
            FlyEnd();
        }
    }

    //播放飞行音效
    public void PlayAlightEffAudioSound()
    {
        if (ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AlightEffSource") != null)
        {
            m_AlightEffAudio = ViewBase.m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AlightEffSource");
        }
        if (ViewBase.m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = ViewBase.m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AlightEffAudio, false);
        }
    }

    public void HasFly()
    {
        // For example, 4 entries with KeepSpinTime 0.8 give 4 * 0.8 + 3 = 6.2.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = ( ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Count ) * KeepSpinTime + 3;
        FlyObj.SetActive(true);

        PlayAlightEffAudioSound();

		// Invoke finds the method by its name string, so renaming InitSlumpPoint stops the markers
		// from spawning.
		Invoke("InitSlumpPoint", InitSlumpPointTime);
    }

    public void FlyEnd()
    {
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.StopSpinTime = 0f;
        FlyObj.SetActive(false);
    }

    public void HasMiniGame()
    {
        GameObject obj = Instantiate(MiniGame) as GameObject;
        obj.name = "AlightBonus";
        obj.transform.SetParent(transform);
        obj.transform.localPosition = new Vector3(0, 0, -200);
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    //清场
    void CleanIcon()
    {
        // The shared dictionary and the flight cursor are reset before the early return, so a new
        // spin stops any pending launches even when no markers exist.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
        canFly = false;
        m_FlyIndex = 0;
        FlyTimeGo = 0f;

        if (AlightSpriteIconList.Count == 0)
        {
            return;
        }

        foreach (AlightSpriteIcon_pre obj in AlightSpriteIconList )
        {
            Destroy(obj.gameObject);
        }
        AlightSpriteIconList.Clear();
        AlightSpritePosList.Clear();
    }

    //延迟生成彩色点
    void InitSlumpPoint()
    {
        // The random-walk offsets restart at the origin for each batch, and depth starts at -5.
        x = 0;
        y = 0;
        z = -5;
        foreach (string key in ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Keys)
        {
            int index = ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos[key];

            Vector3 pos;
            // Index 1 goes to the fixed point (-90, 320); every other key is parsed as an icon
            // index and its position is looked up.
            if (index != 1)
            {
                pos = ViewBase.m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(int.Parse(key));
            }
            else
            {
                pos = new Vector3(-90, 320, -10);
            }

            CreatSlumpObj(pos, index);
        }

        // Launching starts only if at least one spawned marker carried the icon component.
        canFly = AlightSpriteIconList.Count > 0;
    }

    //生成点 x范围正负30、y的范围为正负30

    float x = 0;
    float y = 0;
    float z = -5;

    public void CreatSlumpObj(Vector3 pos, int index)
    {
        // The offsets accumulate, so each marker lands within 30 units of the previous one instead
        // of the origin. Each marker also gets its own depth: the third marker of a batch sits at
        // z = -5.3.
        x += Random.Range(-30, 30);
        y += Random.Range(-30, 30);
        z -= 0.1f;

        GameObject mObj = (GameObject)Instantiate(SlumpObj);
        mObj.name = "CollectMoveIcon";
        mObj.transform.parent = Father.transform;
        mObj.transform.localPosition = new Vector3(x, y, z);

        if (ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_AlightEffNum == "1")
        {
            // Variant "1" moves the marker 750 units left and adds a random vertical spread from
            // -200 to 299.
            mObj.transform.localPosition = new Vector3(x+x2, y+ Random.Range(-200, 300), z);
        }

        if (index == 1)
        {
            mObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else
        {
            mObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        AlightSpriteIcon_pre mAniScr = (AlightSpriteIcon_pre)mObj.GetComponent<AlightSpriteIcon_pre>();
        // A spawned object without the component is not added to the lists, so CleanIcon never
        // destroys it.
        if (mAniScr != null)
        {
            AlightSpriteIconList.Add(mAniScr);
            AlightSpritePosList.Add(pos);
            
            mAniScr.F_InitIcon(index);
        }
    }


    private bool canFly = false;
    float FlyTimeGo = 0f;
    private float FlyTime = 0.8f;
    int m_FlyIndex = 0;

    void Update()
    {
        if (canFly)
        {
            FlyTimeGo += Time.deltaTime;
            if (FlyTimeGo >= FlyTime)
            {
                FlyTimeGo = 0f;
                // The marker is reparented before its local position is read, so the start point
                // is in UpFather's space; the target is the stored x and y.
                AlightSpriteIconList[m_FlyIndex].transform.parent = UpFather.transform;
                AlightSpriteIconList[m_FlyIndex].F_InitPos(AlightSpriteIconList[m_FlyIndex].transform.localPosition.x, AlightSpriteIconList[m_FlyIndex].transform.localPosition.y, AlightSpritePosList[m_FlyIndex].x, AlightSpritePosList[m_FlyIndex].y, duration);

                m_FlyIndex++;
                // After the last marker is launched, the cursor resets and launching stops until
                // the next batch.
                if (m_FlyIndex == AlightSpriteIconList.Count)
                {
                    m_FlyIndex = 0;
                    canFly = false;
                }
            }
        }
    }

    private float duration = 0.6f; 

    public void SetAddFreeSpinNum()
    {
        DengLongLab.text = FreeSpinNum.ToString();
    }

    void OnDestroy()
    {
        // Empties the shared dictionary so no stale positions remain after this object is
        // destroyed.
        ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.AlightIconPos.Clear();
        UnregisterObjEvent(this);
    }
}
