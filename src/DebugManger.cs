/*
 * Keeps the first instance as a static singleton. Each message becomes a copy of the label
 * template under a grid, which is re-laid out every frame.
 */
using UnityEngine;

public class DebugManger : MonoBehaviour {

    public static DebugManger instance;

    public UILabel text;
    public UIGrid grid;

    void Awake()
    {
        if (instance == null)
        { 
            instance = this;
        }
    }

    void Update()
    {
        grid.repositionNow = true;
    }

    public void MyDebug(string info)
    {
        GameObject test = NGUITools.AddChild(this.gameObject, text.gameObject);
        test.GetComponent<UILabel>().text = info;
        grid.repositionNow = true;
    }
}
