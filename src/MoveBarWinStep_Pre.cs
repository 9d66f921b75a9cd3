/*
 * Shows a win panel that reports either a coin reward or a free-spin count, chosen by the
 * parameter given to F_ShowAlert, and hands the reward on when it closes. F_ShowAlert fills the
 * three labels and picks the button background name. Start then loads both backgrounds from the
 * current mission's resource pack and schedules an automatic close. OnClickClose can be reached by
 * Esc, the timer or a click; it branches on label3's text to decide which reward events to send,
 * then re-enables spinning and releases the alert.
 */
using UnityEngine;

public class MoveBarWinStep_Pre : ViewBase, AlertHandler, EventHandler
{
    public UISprite BG;//UI面板背景
    public UISprite ButtonBG;
    public UILabel label1;
    public UILabel label2;
    public UILabel label3;

    /// <summary>
    /// Set only by F_ShowAlert and read by InitBG in Start, so the button texture matches the
    /// reward type only if F_ShowAlert ran first.
    /// </summary>
    string ButtonBGName = string.Empty;

    void Start()
    {
        safeUseDB();
        this.RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);
        this.InitBG();
        // Closes the panel by itself after 10 seconds, by the same path as a click.
        Invoke("OnClickGoto", 10);
    }

    void InitBG()
    {//初始化UI面板背景
        string atlasname = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string BGname = "WinStepBG";
        Texture2D BGpng = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(atlasname, BGname);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BG, BGname, BGpng, "AllPngWH");
        BG.MakePixelPerfect();

        string BGname2 = ButtonBGName;
        Texture2D BGpng2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(atlasname, BGname2);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(ButtonBG, BGname2, BGpng2, "AllPngWH");
        ButtonBG.MakePixelPerfect();
    }


    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
       if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            this.OnClickClose();
        }
    }

    public void F_ShowAlert(System.String Parameter)
    {
        // Keys 1, 3 and 5 give the coin layout and keys 2 and 4 the free-spin layout; any other
        // value leaves the labels and ButtonBGName untouched. The n0 format groups digits, so
        // 1234567 coins reads 1,234,567 under a culture that uses commas.
        switch (Parameter)
        {
            case "1":
                this.label1.text = "You Earned";
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                this.label3.text = "Coins";
                ButtonBGName = "WinStepCoinsBG";
                break;
            case "2":
                this.label1.text = "You Earned";
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinNum.ToString();
                this.label3.text = "Free Spins";
                ButtonBGName = "WinStepStartBG";
                break;
            case "3":
                this.label1.text = "You Earned";
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                this.label3.text = "Coins";
                ButtonBGName = "WinStepCoinsBG";
                break;
            case "4":
                this.label1.text = "You Earned";
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.FreeSpinNum.ToString();
                this.label3.text = "Free Spins";
                ButtonBGName = "WinStepStartBG";
                break;
            case "5":
                this.label1.text = "You Earned";
                this.label2.text = m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString("n0");
                this.label3.text = "Coins";
                ButtonBGName = "WinStepCoinsBG";
                break;
        }
    }

    public void OnClickClose()
    {
        m_ControlMgr.m_DBMgr.m_slotsDB.StartRewardTopCollectNum = 0;
        // The text of label3, set by F_ShowAlert, acts as the reward-type flag. Coins sends the
        // reward amount to be added. Free Spins grants the rank step only once, because it clears
        // V_IfTopFreeSpin before sending AddRank.
        if (label3.text == "Coins")
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.OnlyAddCoinAdmin, m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(), "true");
        }
        else if (label3.text == "Free Spins")
        {
            m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.OK);
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin)
            {
                m_ControlMgr.m_DBMgr.m_slotsDB.V_IfTopFreeSpin = false;
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddRank, "3");
            }
        }
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.CanSpin);
        this.UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo);
    }

    void OnClickGoto()
    {
        OnClickClose();
    }
}
