// Stand-in for NGUI's UIButtonSound: holds the clip a click plays (headless there is no sound output).
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
    public AudioClip audioClip;
}
