using UnityEngine;

/// <summary>
/// One coin pack slot of the shop pop-up: ShopNew2_pre.Item1 to Item6 show packs 1 to 6 of
/// ShopDB. Its button buys the slot's pack through the shop's OnSelItem.
/// </summary>
public class ShopItem_pre : MonoBehaviour
{
    void OnClick()
    {
        ShopNew2_pre shop = null;
        for (Transform t = transform; shop == null && t != null; t = t.parent)
        {
            shop = t.GetComponent<ShopNew2_pre>();
        }
        ShopItem_pre[] items = { shop.Item1, shop.Item2, shop.Item3, shop.Item4, shop.Item5, shop.Item6 };
        shop.SendMessage("OnSelItem", System.Array.IndexOf(items, this) + 1);
    }
}
