/*
 * Picks the wild cylinder's effect and base sprite by mission: "FabulousPeter" uses the second
 * effect and "di1", any other mission the first and "di0".
 */
using UnityEngine;

public class WildEffCylinder_pre : ViewBase {
	public UISprite di;
	public GameObject[] EffObj;
	void Start()
	{
		safeUseDB();
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name=="FabulousPeter")
		{
			EffObj[1].SetActive(true);
			di.spriteName="di1";
		}
		else
		{
			EffObj[0].SetActive(true);
			di.spriteName="di0";
		}
	}
	public void SetDiFalse()
	{
		di.enabled=false;
	}
}
