/*
 * Runs the wild-prop sequence. Init reads how many wilds V_UseWildResult holds and shows the
 * matching effect and start sound. After that effect's time, Update starts a shuffle: StartAnim
 * broadcasts PropWildAnim for random distinct icon positions. HandleEventMsg counts the replies
 * and starts the next round until the rounds run out; the last round uses the real result
 * positions. After a 0.5-second delay the sequence sends PropWildEndAnim, tells the father object,
 * and unregisters. Separately, EndWildProp counts reports from child WildPropSon_pre objects and,
 * once all have reported, sets each result icon to 11 and removes the children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WildPropMain_pre : ViewBase,EventHandler
{
   
    public GameObject WildBg;
    public GameObject IconAdnim;
    /// <summary>
    /// WildEff and WildTime are indexed by wild count minus one, so each needs an entry for every
    /// wild count V_UseWildResult can hold.
    /// </summary>
    public GameObject[] WildEff;
    public float[] WildTime;

    private List<WildPropSon_pre> m_WildPropScpList = new List<WildPropSon_pre>();
    private GameObject m_Father;
    private bool m_IfWildEff = false;
    private float m_WIldEffGo = 0;
    private float m_WildEffTime = 0;

    private int m_WildPropScpListCount = 0;
    private int m_WildIndex = 0;
    private int m_AnimTimes = 0;
    private int RandomNumWild = 0;

    private List<int> m_WildPosList = new List<int>();
    private int m_ReceiveNum = 0;

    private bool m_IfWildDelay = false;
    private float m_WIldDelayGo = 0;
    private float m_WildDelayTime = 0.5f;

    public AudioClip[] m_Audios;
    private AudioSource m_Source;

    public AudioClip m_AudioWait;
    private AudioSource m_SourceWait;

	// Use this for initialization
	void Start () {
       
    }

    void Update()
    {
        if (m_IfWildEff) {
            m_WIldEffGo += Time.deltaTime;
           
            
            if (m_WIldEffGo >= m_WildEffTime) {
                m_IfWildEff = false;
                m_WIldEffGo = 0;

                WildBg.SetActive(false);
                // The effect is hidden and the shuffle started before the start sound is swapped
                // for the waiting sound.
                WildEff[m_WildIndex - 1].SetActive(false);
                StartAnim();
                StopDiamondStartEff();
                PlayDiamondStartEffWait();
            }
        }

        if (m_IfWildDelay)
        {
            m_WIldDelayGo += Time.deltaTime;
            if (m_WIldDelayGo >= m_WildDelayTime)
            {
                m_WIldDelayGo = 0;
                m_IfWildDelay = false;
                StopDiamondStartEffWait();
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildEndAnim, null, null);
                m_Father.SendMessage("EndWildProp");
                UnregisterObjEvent(this);
            }
        }


    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.PropWildAnim)
        {
            // Replies carry "0" as their first parameter. This component's own broadcasts carry
            // the round count, which is at least 1, so they never count as replies.
            if (Parameter1 == "0")
            {
                m_ReceiveNum++;
                // A round ends once as many replies have arrived as positions were sent. The
                // number of rounds equals the starting m_AnimTimes: with 17, rounds 17 down to 1
                // are broadcast, and the replies to round 1 drop the count to 0 and start the end
                // delay.
                if (m_ReceiveNum >= m_WildPosList.Count)
                {
                    m_AnimTimes--;
                    if (m_AnimTimes <= 0)
                    {
                        m_ReceiveNum = 0;
                        m_IfWildDelay = true;
                        return;
                    }
                    else
                    {
                        m_WildPosList.Clear();
                        // The final round lands on the actual positions in V_UseWildResult;
                        // earlier rounds use random ones.
                        if (m_AnimTimes == 1)
                        {
                            m_WildPosList = m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult;
                        }
                        else
                        {
                            // Draws continue until m_WildIndex distinct indices are found, so the
                            // random range must offer at least that many values or the loop never
                            // ends.
                            while (m_WildPosList.Count < m_WildIndex)
                            {
                                RandomNumWild = UnityEngine.Random.Range(0, m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount - 1);
                                if (!m_WildPosList.Contains(RandomNumWild))
                                {
                                    m_WildPosList.Add(RandomNumWild);
                                }
                            }
                        }
                        m_ReceiveNum = 0;
                        for (int i = 0; i < m_WildPosList.Count; i++)
                        {
                            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, m_AnimTimes.ToString(), m_WildPosList[i].ToString());
                        }
                    }
                }
            }
        }
    }


    void StartAnim()
    {
        // The integer overload excludes the upper bound, giving 15 to 19 rounds.
        m_AnimTimes = UnityEngine.Random.Range(15, 20);
        m_WildPosList.Clear();
        while (m_WildPosList.Count < m_WildIndex)
        {
            RandomNumWild = UnityEngine.Random.Range(0, m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount - 1);
            if (!m_WildPosList.Contains(RandomNumWild))
            {
                m_WildPosList.Add(RandomNumWild);
            }
        }

        // Replies are counted from zero for each new round.
        m_ReceiveNum = 0;
        for (int i = 0; i < m_WildPosList.Count;i++ )
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, m_AnimTimes.ToString(), m_WildPosList[i].ToString());
        }
    }

    public void Init(GameObject father)
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.PropWildAnim,this);

        // V_UseWildResult must hold at least one entry, because the count minus one indexes
        // WildTime and WildEff.
        m_WildIndex = m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult.Count;
        m_WildEffTime = WildTime[m_WildIndex-1];
        m_WIldEffGo = 0;
        WildEff[m_WildIndex - 1].SetActive(true);
        m_IfWildEff = true;
        // The father is stored here because both finishing paths send EndWildProp to it with
        // SendMessage.
        m_Father = father;
        PlayDiamondStartEff(m_WildIndex - 1);
     }

    void CreateWildPropSon(Vector3 pos,int InconIndex)
    {
        GameObject go;
        go = (GameObject)GameObject.Instantiate(IconAdnim);
        go.name = "WildPropSon";
        go.transform.parent = this.transform;
        Vector3 tmpPos = Vector3.zero;

 
        // The child starts over a randomly chosen icon's position at z -1, and Init gives it pos
        // as its flight target.
        tmpPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(UnityEngine.Random.Range(0, m_ControlMgr.m_DBMgr.m_slotsDB.V_AllIconCount - 1));

        go.transform.localPosition = new Vector3(tmpPos.x, tmpPos.y, -1);
        go.transform.localScale = new Vector3(1, 1, 1);
        WildPropSon_pre wildPropSon = go.GetComponent<WildPropSon_pre>();
        if (wildPropSon != null)
        {
            wildPropSon.Init(pos, InconIndex, this.gameObject);
            m_WildPropScpList.Add(wildPropSon);
        }
        else
        {
            Debug.LogError("没有找到standWild动画");
        }
    }

    void EndWildEff()
    {
        if (m_IfWildEff)
        {
            // Moving the timer to the effect time makes the next Update end the effect stage at
            // once.
            m_WIldEffGo = m_WildEffTime;
        }
    }

    void EndWildProp()
    {
        m_WildPropScpListCount++;
        // Children report through SendMessage. Once as many have reported as there are wilds, each
        // result position becomes icon 11, both on screen through ChangeIconPic and in the slots
        // DB. The child list must line up with V_UseWildResult because both are read at index i.
        if (m_WildPropScpListCount >= m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult.Count)
        {
            int tmpBigWild = 11;
            List<int> tmpInt = m_ControlMgr.m_DBMgr.m_slotsDB.V_UseWildResult;
            for (int i = 0; i < tmpInt.Count; i++ )
            {
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPic, tmpInt[i].ToString(), tmpBigWild.ToString());
                m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(tmpInt[i], tmpBigWild);
                GameObject.Destroy(m_WildPropScpList[i].gameObject);
                
            }
            m_WildPropScpList.Clear();
            // Releases the atlases tagged WildProp, the tag under which the children build their
            // animation atlas.
            m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("WildProp", false);
            m_Father.SendMessage("EndWildProp");
        }
    }
    private void initSoundEff()
    {
      }

    private void PlayDiamondStartEff(int index)
    {
        // The sound plays only when effects are on; otherwise m_Source keeps its earlier value.
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_Audios[index],false);
        }
    }
    private void StopDiamondStartEff()
    {
        if (m_Source != null)
        {
            if (m_Source.isPlaying)
            {
                m_Source.Stop();
            }
        }
    }
    private void PlayDiamondStartEffWait()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_SourceWait = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioWait, false);
        }
    }
    private void StopDiamondStartEffWait()
    {
        if (m_SourceWait != null)
        {
            if (m_SourceWait.isPlaying)
            {
                m_SourceWait.Stop();
            }
        }
    }
}
