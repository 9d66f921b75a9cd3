/*
 * Runs a pick-one bonus screen: the player taps one of three boxes, the box reveals the first
 * entry of the shared ScatterSelectIcon list, and a win or fail sound is chosen by whether that
 * entry is "13". Two seconds later EndBonus reveals the remaining boxes with the following list
 * entries. Two seconds after that, OnClickClose stops the looping background sound, clears the
 * list and reports the pop-up as closed. UILock is shown for the first 2.5 seconds and again from
 * the first reveal onward.
 */
using UnityEngine;

public class TwoScatterSelect_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject[] SelectBox;
    public UIAtlas SlotsAtlas;
    public UISprite[] IconSprite;
    public GameObject UILock;
 
    /// <summary>
    /// Found through the scene object named "LinePanel" in Start; a winning pick sets its
    /// m_showBoxAnimTimeAll to 2 seconds.
    /// </summary>
    SlotsWinLineMgr slotsWinLineMgr;

    MissionDB.MissionInfo m_myMission = null;

    void Start()
    {
        safeUseDB();
        Invoke("UnLock", 2.5f);
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        TwoScatterSelectBGSound();
    }

    #region 事件处理
    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

    }
    #endregion
    void UnLock()
    {
        UILock.SetActive(false);
    }
    /// <summary>
    /// Read position in ScatterSelectIcon, advanced only by GetIconNum and not reset here, so each
    /// reveal takes the next entry.
    /// </summary>
    int index;
    public void F_ShowAlert(string Parameter)
    {

    }
    public void OnClickClose()
    {
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        // Clearing the shared list before reporting the result leaves it empty for the next bonus.
        m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Clear();
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, "", "");
    }
    /// <summary>
    /// Each click handler tests entry 0, which is the entry ClickIcon hands to the tapped box on
    /// the first reveal; the three handlers differ only in the box index.
    /// </summary>
    void ClickIcon1()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
        {
            TwoScatterSelectWinSound();
            slotsWinLineMgr.m_showBoxAnimTimeAll = 2f;
        }
        else
        {
            PlayTwoBirdWildEndSound();
        }
        ClickIcon(0);
        Invoke("EndBonus", 2f);
    }
    void ClickIcon2()
    {
        if (m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
        {
            TwoScatterSelectWinSound();
            slotsWinLineMgr.m_showBoxAnimTimeAll = 2f;
        }
        else
        {
            PlayTwoBirdWildEndSound();
        }
        ClickIcon(1);
        Invoke("EndBonus", 2f);
    }
    void ClickIcon3()
    {

        if (m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[0] == "13")
        {
            TwoScatterSelectWinSound();
            slotsWinLineMgr.m_showBoxAnimTimeAll = 2f;
        }
        else
        {
            PlayTwoBirdWildEndSound();
        }
        ClickIcon(2);
        Invoke("EndBonus", 2f);
    }

    /// <summary>
    /// Returns entries in list order and "0" once they run out; with the list {"13","5","7"},
    /// successive calls give "13", "5", "7", then "0".
    /// </summary>
    string GetIconNum()
    {
        if (index < m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon.Count)
        {
            index++;
            return m_ControlMgr.m_DBMgr.m_slotsDB.ScatterSelectIcon[index - 1];
        }
        return "0";
    }


    /// <summary>
    /// Shows the lock, plays the box's TweenScale, then swaps the sprite to the "slots3" atlas with
    /// the next list entry as its sprite name, sized to its pixel size.
    /// </summary>
    void ClickIcon(int i)
    {
        UILock.SetActive(true);
        SelectBox[i].GetComponent<TweenScale>().Play(true);
        string resName = "slots3";
        IconSprite[i].atlas = InitWildAnimRes(resName, SlotsAtlas, false);
        IconSprite[i].spriteName = GetIconNum();
        IconSprite[i].MakePixelPerfect();
        IconSprite[i].gameObject.SetActive(true);
    }

    /// <summary>
    /// Reveals every box whose scale is not zero through ClickIcon, each taking the next list
    /// entry; SelectBox needs at least as many elements as IconSprite.
    /// </summary>
    void EndBonus()
    {
        for (int i = 0; i < IconSprite.Length;i++ )
        {
            if (SelectBox[i].transform.localScale != Vector3.zero)
            {
                ClickIcon(i);
            }
        }
        Invoke("OnClickClose", 2f);
    }

   
    /// <summary>
    /// Reuses an atlas already registered under resName. Otherwise it builds one from the texture
    /// of that name in the current mission's resource pack, with modelAtlas as the template, and
    /// adds the "line" argument when ifDel is true. Returns null when neither the cache nor the
    /// pack has it.
    /// </summary>
    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas, bool ifDel, bool ifBox = false)
    {
        UIAtlas a = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (a == null)
        {
            string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(packName, resName);
            if (texture != null)
            {
                if (ifDel)
                {
                    a = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture, resName, modelAtlas, "line");
                }
                else
                {
                    a = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture, resName, modelAtlas);
                }
            }
        }
        return a;
    }
    AudioClip m_TwoScatterSelectBGAudio;
    AudioClip m_TwoScatterSelectWinAudio;
    AudioClip m_TwoScatterSelectFailAudio;
    AudioSource m_Source;
    /// <summary>
    /// Stops any sound held in m_Source, then starts the background clip looping and keeps its
    /// source so OnClickClose can stop it; nothing plays while the effect setting is 0.
    /// </summary>
    public void TwoScatterSelectBGSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_Source != null && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
        // If the pack lacks the clip, the field keeps its earlier value, which is null on first
        // use.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectBGAudio") != null)
        {
            m_TwoScatterSelectBGAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectBGAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectBGAudio, true);
        }
    }
    /// <summary>
    /// Win and fail sounds play once and their sources are not kept, so OnClickClose does not stop
    /// them.
    /// </summary>
    public void TwoScatterSelectWinSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectWinAudio") != null)
        {
            m_TwoScatterSelectWinAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectWinAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectWinAudio, false);
        }
    }
    public void PlayTwoBirdWildEndSound()
    {
        string packName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectFailAudio") != null)
        {
            m_TwoScatterSelectFailAudio = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(packName, "TwoScatterSelectFailAudio");
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_TwoScatterSelectFailAudio, false);
        }
    }
}
