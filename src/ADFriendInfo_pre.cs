using UnityEngine;

/// <summary>
/// The watch-a-video card of the gift box (GiftSystem_pre): it shows the coins the video gives,
/// and its button hands over to GiftSystem_pre.OnClickAD.
/// </summary>
public class ADFriendInfo_pre : MonoBehaviour
{
    public UILabel bonus;
    GameObject father;

    /// <summary>
    /// Bonus text is shown as given, without number formatting.
    /// </summary>
    public void BagInfo(string tmpBonus, GameObject tmpFather)
    {
        bonus.text = tmpBonus;
        father = tmpFather;
    }

    /// <summary>
    /// The parent must carry a GiftSystem_pre.
    /// </summary>
    void OnClickButton()
    {
        father.GetComponent<GiftSystem_pre>().OnClickAD();
    }
}
