// Stand-in for NGUI's UILabel: a text widget holding its text and font.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public UIFont font;

    // Printed size in font-size units: x = longest line in characters, y = number of lines.
    public Vector2 relativeSize
    {
        get
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string l in lines) if (l.Length > longest) longest = l.Length;
            return new Vector2(longest, lines.Length);
        }
    }
}
