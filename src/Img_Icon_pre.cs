/*
 * Chooses the atlas and scale for a reel icon sprite once at Start, from the slot panel layout and
 * the icon list in slotsDB.
 */
using UnityEngine;

public class Img_Icon_pre : ViewBase {
    public UIAtlas IconAtlas;
    public UIAtlas IconAtlas2;
    public UIAtlas IconAtlas3;
    public UIAtlas IconAtlas4;
    public UISprite IconSprite;

	// Use this for initialization
	void Start () {
        safeUseDB();
        // Checks go in order. The ThreeThreeThree layout wins at 184. Otherwise a non-empty
        // V_SlotIcon gives 220, using IconAtlas4 if the list contains "1" and IconAtlas3 if not.
        // With neither, IconAtlas is used at 184.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            IconSprite.atlas = IconAtlas2;
            IconSprite.transform.localScale = new Vector3(184,184,1);
        }
        else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                IconSprite.atlas = IconAtlas4;
            }
            else
            {
                IconSprite.atlas = IconAtlas3;
            }
            IconSprite.transform.localScale = new Vector3(220, 220, 1);
        }
        else
        {
            IconSprite.atlas = IconAtlas;
            IconSprite.transform.localScale = new Vector3(184, 184, 1);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
