using UnityEngine;


public class StopAnimation : MonoBehaviour {

	UISpriteAnimation SpriteAnim;
	float WaitTime = 5.0f;//time to waite
	float WaitTimeGo = 5.0f;
	// Update is called once per frame
	void Update () {

		// It starts at WaitTime, so the first frame at once creates the animation.
		WaitTimeGo+=Time.deltaTime;//waitingtime
		
		if (WaitTimeGo>=WaitTime) {//delete the animation and add a new one;
		
			// Every 5 seconds the component is destroyed and replaced, which restarts a
			// non-looping animation at 8 fps.
			Destroy(SpriteAnim);
			WaitTimeGo=0f;
			SpriteAnim=gameObject.AddComponent<UISpriteAnimation>() as UISpriteAnimation;
			SpriteAnim.loop= false;
			SpriteAnim.framesPerSecond=8;
		
		}
	
	
	
	}
}
