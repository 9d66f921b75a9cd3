/*
 * Sets the scatter extra sprite name and label text given by the caller.
 */
using UnityEngine;

public class ScattarExtra_pre : MonoBehaviour {

    public UILabel ExtraLab;
    public UISprite ExtraSprite;

    public void InitScatarExtra(string SpriteName,string LabName)
    { 
    ExtraSprite.spriteName=SpriteName;
    ExtraLab.text = LabName;
	}
}
