/*
 * Echoes every message to the Unity console. While isDebug is on and a scene object named
 * DebugText exists, each message is also added as a label copy to the grid on the object named
 * Debug, and clicking a label destroys it.
 */
using UnityEngine;

public class MyDebug
{
	public static bool isDebug = true;
	public static UIGrid debug;
	public static GameObject text;

    public static void Log(System.Object info)
    {
        Debug.Log(info);
        if (!isDebug)
        {
            return;
        }
        
        if(GameObject.Find("DebugText") == null)
        {
            return;
        }
        // The template and the grid are looked up once and then cached in these static fields.
        if (text == null)
        {
            text = GameObject.Find("DebugText");
        }
        if (debug == null)
        {
            debug = GameObject.Find("Debug").GetComponent<UIGrid>();
        }
        GameObject test = NGUITools.AddChild(debug.gameObject, text.gameObject);
        test.GetComponent<UILabel>().text = info.ToString();
        UIEventListener.Get(test.gameObject).onClick += DestroyText;
        debug.repositionNow = true;
    }

	public static void DestroyText(GameObject go)
	{
		GameObject.Destroy(go);
		debug.repositionNow = true;
	}
}
