/*
 * Renders one day's tile of a five-day bonus strip. Start reads the collected-day count from
 * V_PlayerDayPayBonus.day and chooses a collected, collectable or pending look for the tile's
 * DayNum. It then fills the day and coins labels from string ids 10043 and 10044.
 */
using UnityEngine;

public class DayBonusItem_pre : ViewBase {

    public UISprite BackGround;
    public UISprite Collected;
    public UISprite GoldDay;
	
    public UILabel DayNumStr;
    public UILabel BonusStr;
    public UILabel CoinsStr;

    private int m_CollectDay;
	/// <summary>
	/// Tile position, 1 to 5 as the checks below read it; day 1 gets the First background variants.
	/// </summary>
	public int DayNum = 1;

    private string m_notCollect = "DefaultBg";
    private string m_CanCollect = "CanCollectBg";
    private string m_notCollectFirst = "DefaultBgFirst";
    private string m_CanCollectFirst = "CanCollectBgFirst";

	// Use this for initialization
	void Start () {
		safeUseDB ();
        ShowDayBonusInfo();
        ShowCanGetGold();

		DayNumStr.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(10043),DayNum);
		CoinsStr.text = m_ControlMgr.m_DBMgr.F_GetStrById (10044);
	}
	
    void ShowDayBonusInfo()
    {
        m_CollectDay = m_ControlMgr.m_DBMgr.m_LvDB.V_PlayerDayPayBonus.day;
        // Example with 2 days collected: tiles 1 and 2 show collected, tile 3 is collectable, and
        // tiles 4 and 5 are pending.
        if(m_CollectDay < 5)
        {
            if (m_CollectDay >= DayNum)
            {
                ShowCollected();
            }
            else if (m_CollectDay + 1 == DayNum)
            {
                ShowCanCollect();
            }
            else
            {
                ShowNotCollect();
            }
        }
        else
        {
            // At 5 or more collected days only tile 5 stays collectable, and every other tile
            // shows collected.
            if (this.DayNum == 5)
            {
                ShowCanCollect();
            }
            else
            {
                ShowCollected();
            }
        }
    }

    void ShowCollected()
    {
        ShowBGImg(false);
        // Greys the background to half brightness, 128 of 255 per channel, and shows the collected
        // mark in place of the bonus labels.
        this.BackGround.color = new Color( 128/255.0f, 128/255.0f, 128/255.0f);
        this.Collected.enabled = true;
        this.BonusStr.enabled = false;
        this.CoinsStr.enabled = false;
    }

    void ShowCanCollect()
    {
        ShowBGImg(true);
        this.Collected.enabled = false;
        this.BonusStr.enabled = true;
        this.CoinsStr.enabled = true;
    }

    void ShowNotCollect()
    {
        ShowBGImg(false);
        this.Collected.enabled = false;
        this.BonusStr.enabled = true;
        this.CoinsStr.enabled = true;
    }

    /// <summary>
    /// Collectable and pending tiles differ only by background sprite here; only ShowCollected sets
    /// a colour.
    /// </summary>
    void ShowBGImg(bool canCollect)
    {
        if(DayNum == 1)
        {
            if (canCollect)
            {
                this.BackGround.spriteName = m_CanCollectFirst;
            }
            else
            {
                this.BackGround.spriteName = m_notCollectFirst;
            }
        }
        else
        {
            if (canCollect)
            {
                this.BackGround.spriteName = m_CanCollect;
            }
            else
            {
                this.BackGround.spriteName = m_notCollect;
            }
        }
    }

    void ShowCanGetGold()
    {

    }
}
