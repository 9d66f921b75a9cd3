/// <summary>
/// The older win-line display: a line sprite and a label with the line's details, shown
/// together, line only, or not at all. SlotsWinLineMgr keeps a list of these that nothing fills.
/// </summary>
public class ShowRewardRule_pre : ViewBase
{
    // The won line.
    public UISprite LineSprite;

    // The line's details.
    public UILabel DetailedInfoLab;

    // Line only, details hidden.
    public void F_OnlyShowLine(bool isShow)
    {
        SetShow(isShow, false);
    }

    // Line and details together.
    public void F_ShowDetailedInfo(bool isShow)
    {
        SetShow(isShow, isShow);
    }

    public void F_Close()
    {
        SetShow(false, false);
    }

    private void SetShow(bool isShowLine, bool isShowInfo)
    {
        if (LineSprite != null)
        {
            LineSprite.gameObject.SetActive(isShowLine);
        }
        if (DetailedInfoLab != null)
        {
            DetailedInfoLab.gameObject.SetActive(isShowInfo);
        }
    }
}
