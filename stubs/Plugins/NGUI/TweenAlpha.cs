// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w == null) return;
        Color c = w.color;
        c.a = Mathf.Lerp(from, to, f);
        w.color = c;
    }
}
