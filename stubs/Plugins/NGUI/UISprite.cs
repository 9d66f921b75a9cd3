// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";

    // The widget's size is its scale (NGUI 2 style): set it to the sprite's pixel rect.
    public override void MakePixelPerfect()
    {
        if (atlas == null) return;
        UIAtlas.Sprite sp = atlas.GetSprite(spriteName);
        if (sp == null) return;
        transform.localScale = new Vector3(Mathf.RoundToInt(sp.outer.width), Mathf.RoundToInt(sp.outer.height), 1f);
    }
}
