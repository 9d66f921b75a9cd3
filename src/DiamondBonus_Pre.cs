/*
 * Shows the result popup for a collection bar in a slots level: it fills the counts from slots
 * data, picks a title effect and label by bonus name, bar name or level name, and plays a collect
 * sound after a short delay. Genie and Hatter bars go straight to the mini game: the popup is
 * hidden and OnClickClose resets the mini game and changes scene. Other bars close by stopping the
 * sound and cancelling the alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondBonus_Pre : ViewBase, AlertHandler
{
    // 宝石背景
    public GameObject Father;
    // 钻石点亮个数
    public UILabel DiamondLab;
    // 宝石当前个数
    public UILabel BonusLab;
    public UILabel BonusTex;
    public UILabel DiamondTex;
	public UILabel MiniGameTex;
	//声音
    public AudioClip CollectBonus;
    // 特效进度条上的标题
    public GameObject[] TitleEff;
    // 声音's
    AudioClip m_CollectBonus;
    /// <summary>
    /// Kept so OnClickClose can stop the collect clip.
    /// </summary>
    AudioSource m_EffSource;

    
    //延时进入声音bool
    bool m_IfSound = false;
    //延时时间
    float m_SoundTime = 0.8f;
    public void F_ShowAlert(string Parameter)
    {
        
		safeUseDB ();
        // The clip is chosen here, before Update's delay runs out, so the level's own clip is
        // ready in time.
        initSoundEff();
        //当前开奖个数
        DiamondLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconFullNumOld.ToString("n0");
        //当前获得个数
        string mBonus = m_ControlMgr.m_DBMgr.m_slotsDB.V_IconColl.ToString("n0");
        BonusLab.text = mBonus;
		MiniGameTex.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60025));

		//特效进度条的标题

        // 宝石背景
        // 奖励名为"" 表示该宝石背景不是奖励
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBonusName != string.Empty)
        {
            // A non-empty bonus name takes precedence over every bar name; in that branch only
            // AlohaBeach and WalletBar get a title effect.
            BonusTex.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBonusName;
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "AlohaBeach")
            {
                TitleEff[1].SetActive(true);
            }
            else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "WalletBar")
            {
                TitleEff[5].SetActive(true);
            }
        }
        // 钻石背景
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "DiamondBar")
        {
            BonusTex.text = "Diamonds collected:";
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name == "CupidsDay")
            {
                TitleEff[4].SetActive(true);
            }
            else
            {
                TitleEff[2].SetActive(true);
            }
        }
        // 冰柱背景
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "ArcticBar")
        {
            BonusTex.text = "Icicles collected:";
            TitleEff[3].SetActive(true);
        }
        //幸运币背景
        else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "TellersBar")
        {
            BonusTex.text = "Lucky charms collected:";
            TitleEff[0].SetActive(true);
        }
        //「 神灯背景
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar")
        {
            // Setting m_IfSound keeps Update from playing the collect clip, and OnClickClose
            // leaves for the mini game scene at once; the label writes below still run.
            m_IfSound = true;
            OnClickClose();
            Father.SetActive(false);
            BonusTex.text = "Genies collected:";
            TitleEff[6].SetActive(true);
            DiamondTex.text = "MiniGame awarded:";
            //神灯的背景奖励次数默认为1
            BonusLab.text = "1";
			MiniGameTex.text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10111));
        }
        //「 帽子背景
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
        {
            m_IfSound = true;
            OnClickClose();
            Father.SetActive(false);
            BonusTex.text = "Hatters collected:";
            TitleEff[7].SetActive(true);

            DiamondTex.text = "MiniGame awarded:";
            //帽子的背景奖励次数默认为1
            BonusLab.text = "1";
			MiniGameTex.text = string.Format (m_ControlMgr.m_DBMgr.F_GetStrById (10111));
        }
    }

    void CloseMiniGame()
    {
        //设置钻石栏背景种类为空
        m_ControlMgr.m_DBMgr.m_RedoubleDB.F_InitMiniGame();
        //返回刮刮乐界面
        m_ControlMgr.m_DBMgr.F_ChangeScence("MiniGame", false, false, true, false);
    }

    void OnClickClose()
    {
        //神灯或帽子背景
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "GeniesBar" || m_ControlMgr.m_DBMgr.m_slotsDB.V_DiamondBarName == "HattersBar")
        {

            // Genie and Hatter bars change to the mini game scene instead of cancelling the alert.
            CloseMiniGame();
            return;
        }
        
        if (m_EffSource != null)
        {
            m_EffSource.Stop();
        }
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        return;
    }

    void Start()
    {
    }

    void Update()
    {
        if (!m_IfSound)
        {
            // Counts down 0.8 s, then plays the collect clip once if effects are on.
            m_SoundTime -= Time.deltaTime;
            if (m_SoundTime < 0)
            {
                m_IfSound = true;
                if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
                {
                    m_EffSource = m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_CollectBonus, false);
                }
            }
        }
    }
    void initSoundEff()
    {
        string mPackageName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Uses the level pack's CollectBonus clip when the lookup returns one, otherwise the
        // Inspector clip; on success the lookup runs twice.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mPackageName, "CollectBonus"))
        {
            m_CollectBonus = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(mPackageName, "CollectBonus");
        }
        else
        {
            m_CollectBonus = CollectBonus;
        }
    }
}
