using UnityEngine;

/// <summary>
/// A locked symbol on one cell of the reward panel. It shows the symbol that stopped there and
/// stays until the panel clears its locked icons.
/// </summary>
public class LockIcon_pre : MonoBehaviour
{
    public UISprite IconSprite;
    public GameObject LockEff;

    /// <summary>
    /// iconName is the symbol's sprite name (SlotsMachineDB.F_GetIconByIndex), as on the reels.
    /// </summary>
    public void InitLockIcon(string iconName)
    {
        IconSprite.spriteName = iconName;
        IconSprite.enabled = true;
        LockEff.SetActive(true);
    }
}
