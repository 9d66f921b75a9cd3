// Stand-in for NGUI's UIGrid: lays its active children out in one row of 200-wide cells when repositionNow is set.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int x = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf) t.localPosition = new Vector3(200f * x++, 0f, t.localPosition.z);
        }
    }
}
