// Stand-in for NGUI's UIWidget: base of the drawn widgets; holds colour and depth (nothing is drawn headless).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;

    // Sizes the widget to its content; widgets without a pixel size keep their scale.
    public virtual void MakePixelPerfect() { }

    // Asks for a redraw; there is no renderer, so the held state is already current.
    public void MarkAsChangedLite() { }
}
