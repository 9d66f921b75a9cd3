// Stand-in for the Facebook SDK's FBResult: the answer to a request (text, error, picture).
using UnityEngine;

public class FBResult
{
    readonly string m_Text;
    readonly string m_Error;

    public FBResult(string text, string error = null)
    {
        m_Text = text;
        m_Error = error;
    }

    public string Text { get { return m_Text; } }
    public string Error { get { return m_Error; } }
    // A picture request's image; this stand-in never delivers one.
    public Texture2D Texture { get { return null; } }
}
