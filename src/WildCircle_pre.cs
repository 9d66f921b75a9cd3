/*
 * Animates the circle behind a wild symbol by swapping its sprite's atlas. Start loads "WildAnim"
 * looping at 16 frames per second. StopCircleAnim loads "StopCircleWild" plus the given suffix,
 * restarts it and plays it once at 8 frames per second. Atlases come from the atlas manager's
 * cache or are built from a texture in the current mission's resource pack, with WildAtlas as
 * template.
 */
using UnityEngine;

public class WildCircle_pre : ViewBase
{
	public UISprite CircleBg;
	
	public UIAtlas WildAtlas;
	private void Start()
	{
		safeUseDB();
		string WildCircleAnim = "WildAnim";
		CircleBg.atlas = InitWildAnimRes(WildCircleAnim,WildAtlas);
		CircleBg.MakePixelPerfect();
		GetComponentInChildren<UISpriteAnimation>().framesPerSecond = 16;
	}
	
	public void StopCircleAnim(string StopNum)
	{
		Debuger.LogError("WILD转动停止");
		string WildCircleAnim = "StopCircleWild" + StopNum;
		CircleBg.atlas = InitWildAnimRes(WildCircleAnim,WildAtlas);
		CircleBg.MakePixelPerfect();
		GetComponentInChildren<UISpriteAnimation>().Reset();
		GetComponentInChildren<UISpriteAnimation>().framesPerSecond = 8;
		GetComponentInChildren<UISpriteAnimation>().loop = false;
	}
	
	private UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas)
    {
        UIAtlas atlas =  m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        // Returns null when neither the cache nor the resource pack has the resource.
        if(atlas == null)
        {
            string ImgModelName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D texture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ImgModelName, resName);
            if(texture != null)
            {
                atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(texture, resName ,modelAtlas, string.Empty);
            }
        }
        return atlas;
	}
}
