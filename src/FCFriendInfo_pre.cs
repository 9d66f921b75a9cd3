/*
 * Invite-friend gift entry showing a bonus and forwarding its button to GiftSystem_pre.
 */
using UnityEngine;

public class FCFriendInfo_pre : MonoBehaviour {
	public UILabel bonus;
	GameObject father;
	public void BagInfo(string tmpBonus,GameObject tmpFather)
	{
		bonus.text=tmpBonus;
		father=tmpFather;
	}
	void OnClickButton()
	{
		father.GetComponent<GiftSystem_pre>().OnClickInviteFriend();
	}
	
}
