using UnityEngine;

/// <summary>
/// The hot symbol sign beside the reels (SlotsAndRewardMgr.SymbolObj): the symbol that is hot, the
/// spins it stays hot and its multiplier, from the spin data. SlotsAndRewardMgr calls InitSymbol
/// on the first HotSymbol event and ShowSymbol on later ones.
/// </summary>
public class HotSymbol_pre : ViewBase
{
    public UISprite IconSprite;
    public UILabel TimeLab;
    public UILabel MultLab;
    public TweenScale ShowTween;

    public void InitSymbol()
    {
        safeUseDB();
        ShowSymbol();
    }

    /// <summary>
    /// Refreshes the sign and plays its show tween again.
    /// </summary>
    public void ShowSymbol()
    {
        IconSprite.spriteName = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolIcon.ToString();
        TimeLab.text = m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolTime.ToString();
        MultLab.text = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.V_HotSymbolBonusPer;
        ShowTween.Reset();
        ShowTween.Play(true);
    }
}
