// Stand-in for NGUI's UIDraggablePanel: a scrolled list with its scroll bar and a drag-finished hook (headless there is no drag, so the hook only runs when the game calls it).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public UIScrollBar verticalScrollBar;
    public OnDragFinished onDragFinished;
}
