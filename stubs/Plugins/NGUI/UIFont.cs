// Stand-in for NGUI's UIFont: a font asset a label refers to; glyphs are not needed headless.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
