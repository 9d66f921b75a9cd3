using UnityEngine;

/// <summary>
/// The race panel's "more" drawer; RaceingPanel_pre opens and closes it with its More button.
/// </summary>
public class RaceMorePanel_pre : MonoBehaviour
{
    public TweenPosition MoreTween;

    public void F_SetMorePanel(bool isOpen)
    {
        MoreTween.Play(isOpen);
    }
}
