/*
 * Spawns two touch effects under FatherTf at the pointer on each press and keeps the second
 * following the pointer while held.
 */
using UnityEngine;

public class FingerEFF : MonoBehaviour
{
	public Transform FatherTf;
	
	public GameObject touchEff1;
	public GameObject touchEff2;
	
	private	bool	touchingScreen;
	
	private	float 	x;
	private	float	y;
	
	private	Vector3 mousePositionOnScreen;
	private	Vector3	mousePositionInWorld;
	
	private GameObject Eff;
	private GameObject Eff2;
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Eff = Instantiate(touchEff1) as GameObject;
			Eff2 = Instantiate(touchEff2) as GameObject;
			Eff.transform.parent = FatherTf;
			Eff2.transform.parent = FatherTf;
			
			mousePositionOnScreen = Input.mousePosition;
			// The pointer is converted to world space at z -1.7 and that result is assigned as
			// local position under FatherTf.
			mousePositionOnScreen.z = -1.7f;
			mousePositionInWorld = Camera.main.ScreenToWorldPoint(mousePositionOnScreen);
			
			Eff.transform.localPosition = mousePositionInWorld;
			Eff2.transform.localPosition = mousePositionInWorld;
		}
		// Eff2 keeps its last reference after release, so it is moved only while the button is
		// down.
		if(Input.GetMouseButton(0) && Eff2 != null)
		{
			mousePositionOnScreen = Input.mousePosition;
			mousePositionOnScreen.z = -1.7f;
			mousePositionInWorld = Camera.main.ScreenToWorldPoint(mousePositionOnScreen);
			
			Eff2.transform.localPosition = mousePositionInWorld;
		}
	}
}
