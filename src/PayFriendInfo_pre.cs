/*
 * Paid gift entry; BagInfo formats title, bonus, VIP points and price, and the button forwards to
 * GiftSystem_pre.
 */
using UnityEngine;

public class PayFriendInfo_pre : MonoBehaviour {
	public UILabel Title;
	public UILabel Bonus;
	public UILabel VipPoint;
	public UILabel Button;
	GameObject father;
	public void BagInfo(string tmpTitle,string tmpBonus,string tmpVipPoint,string tmpButton,GameObject tmpFather)
	{
		Title.text=tmpTitle;
		// The bonus must parse as a long; "n0" adds group separators, e.g. 1500000 becomes
		// 1,500,000.
		Bonus.text=long.Parse(tmpBonus).ToString("n0");
		VipPoint.text="+"+tmpVipPoint+" VIP POINTS";
		Button.text="BUY $"+tmpButton;
		father=tmpFather;
	}
	void OnClickButton()
	{
		father.GetComponent<GiftSystem_pre>().OnClickPay();
	}
}
