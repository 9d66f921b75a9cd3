// Stand-in for NGUI's SpringPanel: the spring a drag leaves on a panel. Headless nothing drags, so none is ever added; the type exists for the game's look-up and removal.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
}
