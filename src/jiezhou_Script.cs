using UnityEngine;

/// <summary>
/// A scroll (卷轴) on the big-win pop-up. BigWinNew_pre calls playAction when the player closes the
/// count-up, and the scroll plays its roll tween from the start.
/// </summary>
public class jiezhou_Script : MonoBehaviour
{
    public TweenScale ScrollTween;

    public void playAction()
    {
        ScrollTween.Reset();
        ScrollTween.Play(true);
    }
}
