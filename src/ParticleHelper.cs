/*
 * On Awake, loads texture PicName and its companion PicName + "al" from the resource pack named by
 * V_NowMission.name. They go into PicMatwrial as _MainTex and _MainTexAlpha.
 */
using UnityEngine;

public class ParticleHelper : ViewBase 
{
    public string PicName;
    public Material PicMatwrial;
    string PicNameAlpha = string.Empty;
	// Use this for initialization
	void Awake () 
    {
        safeUseDB();

        string cacheName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(cacheName, PicName);
        if (tex2 != null)
        {           
            PicMatwrial.SetTexture("_MainTex", tex2);
            // The companion is looked up only when the main texture was found.
            PicNameAlpha = PicName + "al";
            tex2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(cacheName, PicNameAlpha);
            PicMatwrial.SetTexture("_MainTexAlpha", tex2);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
