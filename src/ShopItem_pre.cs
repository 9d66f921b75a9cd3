using UnityEngine;

/// <summary>
/// One item slot of the shop pop-up (ShopNew2_pre.Item1 to Item6). ShopNew2_pre only holds the
/// slots and calls nothing on them, so the slot has no members.
/// </summary>
public class ShopItem_pre : MonoBehaviour
{
}
