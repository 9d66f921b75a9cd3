// Stand-in for NGUI's UIButtonScale: the hover/press scale feedback of a button. The headless start sends no hover or press, so it has nothing to scale; the game only switches it on and off.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
