// Stand-in for NGUI's UISpriteAnimation: steps its UISprite through its atlas's sprites (in name order) at framesPerSecond of game time.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;

    UISprite m_Sprite;
    UIAtlas m_NamesAtlas;
    readonly List<string> m_Names = new List<string>();
    float m_Delta;
    int m_Index;
    bool m_Active = true;

    void Update()
    {
        if (!m_Active || framesPerSecond <= 0 || !Frames()) return;
        m_Delta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (m_Delta >= rate && m_Active)
        {
            m_Delta -= rate;
            if (++m_Index >= m_Names.Count)
            {
                if (loop) m_Index = 0;
                else { m_Index = m_Names.Count - 1; m_Active = false; }
            }
            m_Sprite.spriteName = m_Names[m_Index];
        }
    }

    // Back to the first frame, playing again.
    public void Reset()
    {
        m_Active = true;
        m_Index = 0;
        m_Delta = 0f;
        if (Frames()) m_Sprite.spriteName = m_Names[0];
    }

    // The frame names of the sprite's current atlas, rebuilt when the atlas changes.
    bool Frames()
    {
        if (m_Sprite == null) m_Sprite = GetComponent<UISprite>();
        if (m_Sprite == null || m_Sprite.atlas == null) return false;
        if (m_NamesAtlas != m_Sprite.atlas)
        {
            m_NamesAtlas = m_Sprite.atlas;
            m_Names.Clear();
            m_Names.AddRange(m_NamesAtlas.GetListOfSprites());
            m_Names.Sort(System.StringComparer.Ordinal);
            if (m_Index >= m_Names.Count) m_Index = 0;
        }
        return m_Names.Count > 0;
    }
}
