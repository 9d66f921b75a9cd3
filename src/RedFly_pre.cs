/*
 * Tweens this object from its current local x and y to the point given to Init, by default (400,
 * -400), at z -25; MoveEnd then starts the fade and HideEnd destroys the object. Init must run
 * before Start to take effect.
 */
using UnityEngine;

public class RedFly_pre : MonoBehaviour {
	public TweenPosition MoveTween;
	public TweenAlpha HideTween;
	private float m_GoX = 400f;
	private float m_GoY = -400f;
	private float m_GoZ = -25f;
	public void Init(float GoX,float GoY)
	{
		m_GoX = GoX;
		m_GoY = GoY;
	}

	void Start () 
	{
		float MyPosX,MyPosY;

		Vector3 getV3 = this.gameObject.transform.localPosition;
		MyPosX = getV3.x;
		MyPosY = this.gameObject.transform.localPosition.y;

		MoveTween.from.x = MyPosX;
		MoveTween.from.y = MyPosY;
		MoveTween.from.z = m_GoZ;

		MoveTween.to.x = m_GoX;
		MoveTween.to.y = m_GoY;
		MoveTween.to.z = m_GoZ;

		MoveTween.enabled = true;
	}

	private void MoveEnd()
	{
		HideTween.enabled = true;
	}

	private void HideEnd()
	{
		GameObject.Destroy(this.gameObject);
	}

}
