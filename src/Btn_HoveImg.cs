/*
 * Shows obj_img while the object is pressed and hides it on release.
 */
using UnityEngine;

public class Btn_HoveImg : MonoBehaviour {
    public UISprite obj_img;

	void OnPress (bool isPressed) {
        if (obj_img != null)
        {
            bool b_hide = false;
            if (isPressed)
                b_hide = true;

            // Assigns only when the state changes.
            if (obj_img.enabled != b_hide)
                obj_img.enabled = b_hide;
        }
	}

}
