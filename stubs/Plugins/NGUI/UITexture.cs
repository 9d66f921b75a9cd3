// Stand-in for NGUI's UITexture: a widget drawing one material's texture.
using UnityEngine;

public class UITexture : UIWidget
{
    Material m_Material;

    // A widget without an assigned material (a placeholder) gets a blank one.
    public Material material
    {
        get { if (m_Material == null) m_Material = new Material(Shader.Find("Unlit/Transparent Colored")); return m_Material; }
        set { m_Material = value; }
    }
}
