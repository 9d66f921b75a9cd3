/*
 * Swaps the background sprite's texture for the current mission's resource pack and sizes it to
 * the screen, but only when IfChangeAlertsPic is set. Awake clears the flag, applies the texture,
 * and then, if V_SlotIcon holds "1", replaces the sprite's atlas with BackgroundAlert.
 */
using UnityEngine;

public class BackGround_16_10 : ViewBase 
{
    public Transform BackgroundTrans;
    public UIAtlas BackgroundAlert;
    public GameObject FullScreenHeiDi;//黑边
    public bool IfChangeAlertsPic = false; //是否是切换背景图
	
	void Awake () 
    {        
        safeUseDB();
        if (IfChangeAlertsPic==true)
        {
            IfChangeAlertsPic = false;
            ChangeAlertsSprite();
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
            {
                ChangeBackgroundAlert();
            }
        }
	}

    void ChangeBackgroundAlert()
    {
        BackgroundTrans.GetComponent<UISprite>().atlas = BackgroundAlert;
    }

    void ChangeAlertsSprite()
    {
        string PackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        
            UISprite bg = BackgroundTrans.GetComponent<UISprite>();
            Texture2D spp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, "slots3");
            // The lookup falls back from "slots3" to "slots2" to "slots". If all three are
            // missing, a null texture is passed on to F_ChangeImageTexture.
            if (spp == null)
            {
                 spp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, "slots2");
                if (spp == null)
                {
                    spp = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(PackName, "slots");
                }
            }
            m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(bg, spp); 


            // A FullScreenHeight of 1560 hides the black border and scales the background to
            // 1560x1000. Any other height keeps the border and uses 1280x800.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.FullScreenHeight == 1560)
            {
                FullScreenHeiDi.SetActive(false);
                BackgroundTrans.localScale = new Vector3(1560, 1000, 0);
            }
            else
            {
                BackgroundTrans.localScale = new Vector3(1280, 800, 0);
            }
         
    }
}
