using UnityEngine;

/// <summary>
/// The race panel's "more" drawer; RaceingPanel_pre opens and closes it with its More button. Opening
/// it lays out the race's paid places (RaceReward_pre).
/// </summary>
public class RaceMorePanel_pre : MonoBehaviour
{
    public TweenPosition MoreTween;

    public RaceReward_pre RewardPanel;

    public void F_SetMorePanel(bool isOpen)
    {
        MoreTween.Play(isOpen);
        if (isOpen)
        {
            RewardPanel.F_InitAllReward();
        }
    }
}
