/*
 * A pick-based bonus mini game driven by the current mission's AllPoseidonMiniGame strings. Awake
 * parses those strings into a level table, a prize list, a start pick count, a reveal order and
 * three preset totals. It then builds a covered and an opened copy of each button, loads the
 * mission audio, starts looping music and swaps the atlas texture. Once F_ShowAlert unlocks input,
 * each click reveals the next prize in the reveal order and adds it to WinNow. It also sets the
 * progress-bar targets that Update animates, and SetLevelUp runs half a second later to award any
 * reached level's picks and multiplier. When picks reach zero, every slot is revealed, the bonus
 * effects start two seconds later, and OnClickClose reports the preset win total.
 */
using UnityEngine;

public class PoseidonMiniGame_pre : ViewBase, AlertHandler, EventHandler
{
    private MissionDB.MissionInfo m_myMission;

    private SlotsWinLineMgr slotsWinLineMgr;

    private SlotsRewardMgr slotsRewardMgr;

    public UIAtlas PoseidonAtlas;

    public GameObject[] GameBgEff;

    public AudioClip ClickAudio;

    public GameObject BonusEff1;

    public GameObject BonusEff2;

    public GameObject BonusEff3;

    public Animator BonusAnim;

    public GameObject BonusObj;

    public UISlider[] sliderObj;

    public GameObject[] sliderEff;

    public GameObject[] sliderHei;

    public GameObject[] buttonKObj;

    public GameObject[] buttonGObj;

    public GameObject[] buttonC;

    public UILabel[] buttonL;

    public UILabel[] Levels;

    public UILabel[] Mults;

    public UILabel[] Picks;

    public GameObject[] LevelEffs;

    public UILabel Coins;

    public UILabel Pick;

    public UILabel Mult;

    public UILabel AllWin;

    /// <summary>
    /// Each entry has the form "threshold-multiplier-extraPicks", for example "50000-2-3"; index 0
    /// is the lowest level.
    /// </summary>
    private string[] PoseidonMiniGameLevel;

    /// <summary>
    /// Holds one instance per buttonC slot, filled by InitButton. The twelve entries match the
    /// twelve click handlers, so buttonC must not be longer.
    /// </summary>
    private GameObject[] buttonK = new GameObject[12];

    private GameObject[] buttonG = new GameObject[12];

    /// <summary>
    /// Prize amounts as strings. PoseidonMiniGameGoldOrderList holds indices into this list in
    /// reveal order.
    /// </summary>
    private System.Collections.Generic.List<string> PoseidonMiniGameGoldList;

    private string PoseidonMiniGamePicksNow;

    private System.Collections.Generic.List<string> PoseidonMiniGameGoldOrderList;

    private string PoseidonMiniGamePicksAll;

    private string PoseidonMiniGameMultAll;

    private string PoseidonMiniGameWinAll;

    /// <summary>
    /// Multiplier of the highest level reached so far, applied to WinNow only for the AllWin label.
    /// </summary>
    private float MultNow = 1f;

    private int PickNow = 1;

    private long WinNow;

    /// <summary>
    /// Starts locked until UnLock runs three seconds after F_ShowAlert. ChangeIcon relocks it so a
    /// second click cannot land before SetLevelUp finishes.
    /// </summary>
    private bool LockButton = true;

    /// <summary>
    /// Target fill for each progress bar; Update moves the real slider value up toward these.
    /// </summary>
    private float NowSliderValue1;

    private float NowSliderValue2;

    private float NowSliderValue3;

    private float NowSliderValue4;

    /// <summary>
    /// Each flag lets its level's extra picks and multiplier be awarded only once.
    /// </summary>
    private bool AddPick1 = true;

    private bool AddPick2 = true;

    private bool AddPick3 = true;

    private int buttonIndex;

    /// <summary>
    /// Position in the reveal order of the next prize; it advances only after a pick that leaves
    /// picks remaining.
    /// </summary>
    private int index;

    private AudioSource m_Source;

    private AudioClip m_MiniGameBGM;

    private AudioClip m_AudioMiniGameLevelUp;

    private AudioClip m_AudioMiniGameBouns;

    private AudioClip m_AudioMiniGameClick;

    public void Awake()
    {
        safeUseDB();
        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        m_myMission = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        slotsWinLineMgr = GameObject.Find("LinePanel").GetComponent<SlotsWinLineMgr>();
        slotsRewardMgr = GameObject.Find("RewardPanel").GetComponent<SlotsRewardMgr>();
        // AllPoseidonMiniGame must hold at least seven entries, and entries 2, 3 and the level
        // fields must parse as numbers, or Awake throws.
        PoseidonMiniGameLevel = m_myMission.AllPoseidonMiniGame[0].Split(',');
        PoseidonMiniGameGoldList = new System.Collections.Generic.List<string>(m_myMission.AllPoseidonMiniGame[1].Split(','));
        PickNow = int.Parse(m_myMission.AllPoseidonMiniGame[2]);
        PoseidonMiniGameGoldOrderList = new System.Collections.Generic.List<string>(m_myMission.AllPoseidonMiniGame[3].Split(','));
        PoseidonMiniGamePicksAll = m_myMission.AllPoseidonMiniGame[4];
        PoseidonMiniGameMultAll = m_myMission.AllPoseidonMiniGame[5];
        PoseidonMiniGameWinAll = m_myMission.AllPoseidonMiniGame[6];
        Mult.text = "1";
        Coins.text = "0";
        AllWin.text = "0";
        Pick.text = PickNow.ToString();
        sliderObj[0].sliderValue = NowSliderValue1;
        sliderObj[1].sliderValue = NowSliderValue2;
        sliderObj[2].sliderValue = NowSliderValue3;
        // Levels, Mults and Picks need at least as many labels as there are level entries. The
        // entry "50000-2-3" shows "50K", "2X" and "+3 PICKS", and an extra-pick count of "0" shows
        // an empty label.
        for (int i = 0; i < PoseidonMiniGameLevel.Length; i++)
        {
            Levels[i].text = ChangeKM(long.Parse(PoseidonMiniGameLevel[i].Split('-')[0]));
            Mults[i].text = PoseidonMiniGameLevel[i].Split('-')[1] + "X";
            if (PoseidonMiniGameLevel[i].Split('-')[2] == "0")
            {
                Picks[i].text = string.Empty;
            }
            else
            {
                Picks[i].text = "+" + PoseidonMiniGameLevel[i].Split('-')[2] + " PICKS";
            }
        }

        // This mission name selects variant 1 for both the background effect and the button
        // prefabs; every other mission uses variant 0.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "FabulousPeter")
        {
            buttonIndex = 1;
        }

        GameBgEff[buttonIndex].SetActive(value: true);
        InitButton();
        initSoundEff();
        PlayDiamondStartEff();
        string param = "PoseidonMiniGamePic";
        PoseidonAtlas.spriteMaterial.mainTexture = InitWildAnimRes(param);
    }

    private Texture2D InitWildAnimRes(string resName)
    {
        string v_NewTaskLogo = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        return m_ControlMgr.m_ResHelper.F_GetTextureInResPack(v_NewTaskLogo, resName);
    }

    private void InitButton()
    {
        for (int i = 0; i < buttonC.Length; i++)
        {
            // Both copies sit at the same local position under the slot's parent. The covered copy
            // is visible at first, and the opened copy appears once the slot is picked.
            buttonG[i] = Object.Instantiate(buttonGObj[buttonIndex]) as GameObject;
            buttonG[i].transform.SetParent(buttonC[i].transform.parent);
            buttonG[i].transform.localPosition = new Vector3(5f, 6f, 0f);
            buttonG[i].transform.localScale = Vector3.one;
            buttonG[i].SetActive(value: true);
            buttonK[i] = Object.Instantiate(buttonKObj[buttonIndex]) as GameObject;
            buttonK[i].transform.SetParent(buttonC[i].transform.parent);
            buttonK[i].transform.localPosition = new Vector3(5f, 6f, 0f);
            buttonK[i].transform.localScale = Vector3.one;
            buttonK[i].SetActive(value: false);
        }
    }

    /// <summary>
    /// Each bar rises by 5 per second of frame time until it reaches its target, and nothing lowers
    /// it. A target of zero or less, such as a level not yet entered, leaves the bar still.
    /// </summary>
    private void Update()
    {
        if (NowSliderValue1 > 0f && sliderObj[0].sliderValue < NowSliderValue1)
        {
            sliderObj[0].sliderValue += Time.deltaTime * 5f;
        }

        if (NowSliderValue2 > 0f && sliderObj[1].sliderValue < NowSliderValue2)
        {
            sliderObj[1].sliderValue += Time.deltaTime * 5f;
        }

        if (NowSliderValue3 > 0f && sliderObj[2].sliderValue < NowSliderValue3)
        {
            sliderObj[2].sliderValue += Time.deltaTime * 5f;
        }

        if (NowSliderValue4 > 0f && sliderObj[3].sliderValue < NowSliderValue4)
        {
            sliderObj[3].sliderValue += Time.deltaTime * 5f;
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
        }
    }

    public void F_ShowAlert(string Parameter)
    {
        // UnLock is found by its name string; input stays blocked for the first three seconds.
        Invoke("UnLock", 3f);
        m_ControlMgr.m_AlertMgr.F_SetAlertBackAlpha(0f);
    }

    public void UnLock()
    {
        LockButton = false;
    }

    /// <summary>
    /// The twelve click handlers differ only in the slot index they pass, and each does nothing
    /// while LockButton is set.
    /// </summary>
    public void ClickMiniGameButton0()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(0);
        }
    }

    public void ClickMiniGameButton1()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(1);
        }
    }

    public void ClickMiniGameButton2()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(2);
        }
    }

    public void ClickMiniGameButton3()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(3);
        }
    }

    public void ClickMiniGameButton4()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(4);
        }
    }

    public void ClickMiniGameButton5()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(5);
        }
    }

    public void ClickMiniGameButton6()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(6);
        }
    }

    public void ClickMiniGameButton7()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(7);
        }
    }

    public void ClickMiniGameButton8()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(8);
        }
    }

    public void ClickMiniGameButton9()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(9);
        }
    }

    public void ClickMiniGameButton10()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(10);
        }
    }

    public void ClickMiniGameButton11()
    {
        if (!LockButton)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(ClickAudio, playLoop: false);
            ChangeIcon(11);
        }
    }

    /// <summary>
    /// A pick uses up one pick, with the count floored at zero. It shows the prize chosen by the
    /// current reveal position: with an order list of "3,0,…" and index 0, the slot shows
    /// GoldList[3]. That prize is then added to WinNow.
    /// </summary>
    public void ChangeIcon(int i)
    {
        LockButton = true;
        PickNow--;
        if (PickNow < 0)
        {
            PickNow = 0;
        }

        buttonK[i].SetActive(value: true);
        buttonC[i].SetActive(value: false);
        buttonL[i].text = "$" + long.Parse(PoseidonMiniGameGoldList[int.Parse(PoseidonMiniGameGoldOrderList[index])]).ToString("n0");
        buttonL[i].gameObject.SetActive(value: true);
        buttonG[i].SetActive(value: false);
        WinNow += long.Parse(PoseidonMiniGameGoldList[int.Parse(PoseidonMiniGameGoldOrderList[index])]);
        Invoke("SetLevelUp", 0.5f);
        // The first bar is WinNow over the first threshold, so 25000 against 50000 gives 0.5; each
        // bar is capped at 1.
        NowSliderValue1 = (float)WinNow / float.Parse(PoseidonMiniGameLevel[0].Split('-')[0]);
        if (NowSliderValue1 > 1f)
        {
            NowSliderValue1 = 1f;
        }

        // The second bar measures progress between the first and second thresholds: with 50000 and
        // 150000, a WinNow of 100000 gives 0.5. Below the first threshold the value is negative,
        // so Update leaves the bar empty.
        NowSliderValue2 = ((float)WinNow - float.Parse(PoseidonMiniGameLevel[0].Split('-')[0])) / (float.Parse(PoseidonMiniGameLevel[1].Split('-')[0]) - float.Parse(PoseidonMiniGameLevel[0].Split('-')[0]));
        if (NowSliderValue2 > 1f)
        {
            NowSliderValue2 = 1f;
        }

        NowSliderValue3 = ((float)WinNow - float.Parse(PoseidonMiniGameLevel[1].Split('-')[0])) / (float.Parse(PoseidonMiniGameLevel[2].Split('-')[0]) - float.Parse(PoseidonMiniGameLevel[1].Split('-')[0]));
        if (NowSliderValue3 > 1f)
        {
            NowSliderValue3 = 1f;
        }

        // The fourth bar measures WinNow beyond the third threshold, divided by that same
        // threshold.
        NowSliderValue4 = ((float)WinNow - float.Parse(PoseidonMiniGameLevel[2].Split('-')[0])) / float.Parse(PoseidonMiniGameLevel[2].Split('-')[0]);
        if (NowSliderValue4 > 1f)
        {
            NowSliderValue4 = 1f;
        }

        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameClick, playLoop: false);
    }

    /// <summary>
    /// The else-if chain awards at most one level per call. If one pick crosses two thresholds, the
    /// higher level is only checked on a later call.
    /// </summary>
    private void SetLevelUp()
    {
        if (WinNow >= long.Parse(PoseidonMiniGameLevel[0].Split('-')[0]) && AddPick1)
        {
            AddPick1 = false;
            PickNow += int.Parse(PoseidonMiniGameLevel[0].Split('-')[2]);
            MultNow = float.Parse(PoseidonMiniGameLevel[0].Split('-')[1]);
            sliderEff[0].SetActive(value: true);
            sliderHei[0].SetActive(value: false);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, playLoop: false);
            // SetTextLate runs 1.5 seconds later to refresh the labels and clear LockButton after
            // the level-up effect.
            Invoke("SetTextLate", 1.5f);
            LockButton = true;
        }
        else if (WinNow >= long.Parse(PoseidonMiniGameLevel[1].Split('-')[0]) && AddPick2)
        {
            AddPick2 = false;
            PickNow += int.Parse(PoseidonMiniGameLevel[1].Split('-')[2]);
            MultNow = float.Parse(PoseidonMiniGameLevel[1].Split('-')[1]);
            sliderEff[1].SetActive(value: true);
            sliderHei[1].SetActive(value: false);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, playLoop: false);
            Invoke("SetTextLate", 1.5f);
            LockButton = true;
        }
        else if (WinNow >= long.Parse(PoseidonMiniGameLevel[2].Split('-')[0]) && AddPick3)
        {
            AddPick3 = false;
            PickNow += int.Parse(PoseidonMiniGameLevel[2].Split('-')[2]);
            MultNow = float.Parse(PoseidonMiniGameLevel[2].Split('-')[1]);
            sliderEff[2].SetActive(value: true);
            sliderHei[2].SetActive(value: false);
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameLevelUp, playLoop: false);
            Invoke("SetTextLate", 1.5f);
            LockButton = true;
        }
        else
        {
            SetTextLate();
        }

        // With no picks left the board is revealed and the bonus follows two seconds later.
        // Otherwise index advances to the next prize in the reveal order.
        if (PickNow == 0)
        {
            LockButton = true;
            OpenAllAtEnd();
            Invoke("MiniGameBouns", 2f);
        }
        else
        {
            index++;
            LockButton = false;
        }
    }

    /// <summary>
    /// AllWin shows WinNow times MultNow, so 120000 at multiplier 2 shows "$240,000".
    /// </summary>
    private void SetTextLate()
    {
        LockButton = false;
        Pick.text = PickNow.ToString();
        Mult.text = MultNow.ToString();
        Coins.text = "$" + WinNow.ToString("n0");
        AllWin.text = "$" + (WinNow * MultNow).ToString("n0");
    }

    /// <summary>
    /// buttonC, buttonK, buttonL and buttonG need at least as many entries as the prize list.
    /// Unpicked slots show the prize at their own slot position, not the reveal order, and their
    /// child named "Sprite" is enabled.
    /// </summary>
    private void OpenAllAtEnd()
    {
        for (int i = 0; i < PoseidonMiniGameGoldList.Count; i++)
        {
            buttonC[i].GetComponent<BoxCollider>().enabled = false;
            if (!buttonK[i].activeSelf)
            {
                buttonL[i].text = "$" + long.Parse(PoseidonMiniGameGoldList[i]).ToString("n0");
                buttonG[i].SetActive(value: false);
                buttonK[i].transform.parent.FindChild("Sprite").GetComponent<UISprite>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Integer division truncates, so 1500 gives "1K", 2500000 gives "2M" and 999 gives "999".
    /// Negative amounts fall through to the "n0" format.
    /// </summary>
    public string ChangeKM(long money)
    {
        string text = string.Empty;
        text = (!(money / 1000L >= 1L) ? string.Empty : ((money / 1000000L >= 1L) ? "M" : "K"));
        if (text == "K")
        {
            money /= 1000L;
            return money + text;
        }

        if (text == "M")
        {
            money /= 1000000L;
            return money + text;
        }

        return money.ToString("n0");
    }

    private void MiniGameBouns()
    {
        StopDiamondStartEff();
        m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_AudioMiniGameBouns, playLoop: false);
        BonusObj.SetActive(value: true);
        BonusEff1.SetActive(value: true);
        BonusEff2.SetActive(value: true);
        BonusEff3.SetActive(value: true);
        BonusAnim.enabled = true;
    }

    /// <summary>
    /// Each clip is looked up twice. A clip missing from the resource pack stays null, and the
    /// later play calls receive that null.
    /// </summary>
    private void initSoundEff()
    {
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameLevelUp") != null)
        {
            m_AudioMiniGameLevelUp = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameLevelUp");
        }
        else
        {
            m_AudioMiniGameLevelUp = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameBouns") != null)
        {
            m_AudioMiniGameBouns = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameBouns");
        }
        else
        {
            m_AudioMiniGameBouns = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameClick") != null)
        {
            m_AudioMiniGameClick = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "AudioMiniGameClick");
        }
        else
        {
            m_AudioMiniGameClick = null;
        }

        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "MiniGameBGM") != null)
        {
            m_MiniGameBGM = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(m_myMission.name, "MiniGameBGM");
        }
        else
        {
            m_MiniGameBGM = null;
        }
    }

    /// <summary>
    /// With effects off, m_Source is never assigned. StopDiamondStartEff checks V_Effect before it
    /// touches m_Source, so that order matters.
    /// </summary>
    private void PlayDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_Source = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_MiniGameBGM, playLoop: true);
        }
    }

    private void StopDiamondStartEff()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0 && m_Source.isPlaying)
        {
            m_Source.Stop();
        }
    }

    /// <summary>
    /// Sends the preset total PoseidonMiniGameWinAll rather than the locally summed WinNow.
    /// Spinning is re-enabled only when StartRewardTopCollectNum is zero. The mission's mini-game
    /// data is then cleared, and the alert closes with forgo.
    /// </summary>
    public void OnClickClose()
    {
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, PoseidonMiniGameWinAll, "true");
        if (m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum == 0)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
        }
        else
        {
            Debuger.LogError("无法Spin：" + m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum);
        }

        m_myMission.AllPoseidonMiniGame = null;
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }
}
