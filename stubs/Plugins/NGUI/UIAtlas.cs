// Stand-in for NGUI's UIAtlas: a list of named sprite rects over one material's texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name = "";
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
    }

    public List<Sprite> spriteList = new List<Sprite>();

    Material m_Material;

    // A blank atlas (a placeholder) still carries a blank material, as every atlas asset does.
    public Material spriteMaterial
    {
        get { if (m_Material == null) m_Material = new Material(Shader.Find("Unlit/Transparent Colored")); return m_Material; }
        set { m_Material = value; }
    }

    public Sprite GetSprite(string name)
    {
        foreach (Sprite s in spriteList)
            if (s.name == name) return s;
        return null;
    }

    public List<string> GetListOfSprites()
    {
        List<string> names = new List<string>();
        foreach (Sprite s in spriteList) names.Add(s.name);
        return names;
    }
}
