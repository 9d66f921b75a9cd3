/*
 * Shows one play offer with an icon, title and countdown, forwarding its button to GiftSystem_pre.
 * BagInfo sets icon and starting seconds; a coroutine started in Start ticks once per second.
 */
using UnityEngine;
using System;
using System.Collections;

public class PlayFriendInfo_pre :ViewBase {
	public UILabel Title;
	public UILabel Time;
	public UISprite Icon;
	int lastTime=0;
	GameObject father;
	private UIAtlas[] PrefabIconAtlas = new UIAtlas[2];

	void Start () {
		StartCoroutine(CountDownLeftTime());
	}
	public void BagInfo(string tmpIcon,string tmpTitle,string tmpTime,GameObject tmpFather)
	{
		for(int ii=0;ii<PrefabIconAtlas.Length;ii++)
		{
			PrefabIconAtlas[ii]=Resources.Load<UIAtlas>("Game/8新UI/NewIcon"+(ii+1));
		}

		for(int j=0;j<PrefabIconAtlas.Length;j++)
		{
			// The icon must exist as name plus "_1" in a NewIcon atlas; if both hold it the second
			// wins.
			if(PrefabIconAtlas[j].GetListOfSprites().Contains(tmpIcon+"_1"))
			{
				Icon.atlas=PrefabIconAtlas[j];
				Icon.spriteName=tmpIcon+"_1";
			}
		}

		safeUseDB();

		lastTime=int.Parse(tmpTime);
		Title.text=tmpTitle+":";
		father=tmpFather;
	}
	TimeSpan ts;
	void InitTime(int tmpTime)
	{
		ts = new TimeSpan(0, 0, lastTime);
		// Hours are total hours, so 3725 seconds shows 01:02:05.
		Time.text= ((int)ts.TotalHours).ToString().PadLeft(2,'0')+":"+ts.Minutes.ToString().PadLeft(2,'0')+":"+ts.Seconds.ToString().PadLeft(2,'0');
	}
	IEnumerator CountDownLeftTime()
	{
		while(true)
		{
			// Decrementing before display makes the first value one second below the given time;
			// it then holds at zero.
			lastTime--;
			if(lastTime<=0)
			{
				lastTime=0;
			}

			InitTime(lastTime);

			yield return new WaitForSeconds(1);
		}
	}
	void OnClickButton()
	{
		father.GetComponent<GiftSystem_pre>().OnClickPlay();
	}
}
