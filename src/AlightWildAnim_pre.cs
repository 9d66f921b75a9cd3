/*
 * Gives the wild-symbol sprite an animation atlas built from the current mission's resource pack,
 * so one shared sprite can show each mission's art. Start asks InitWildAnimRes for the "WildAnim"
 * atlas, which reuses one the atlas manager already holds or converts the mission texture using
 * WildAtlas as the model.
 */
using UnityEngine;

public class AlightWildAnim_pre : ViewBase {
	public UISprite AlightWildBg;
	public UIAtlas WildAtlas;
	void Start () {
		safeUseDB();
		string resName="WildAnim";
		AlightWildBg.atlas=InitWildAnimRes(resName,WildAtlas,false);//删除最后的1行
		AlightWildBg.MakePixelPerfect();

	}
	
	/// <summary>
	/// Inits the wild anim res.
	/// 初始化wild的动画
	/// 因为2张图片通用，所以这里动态换下
	/// </summary>
	UIAtlas InitWildAnimRes(string resName,UIAtlas modelAtlas,bool ifDel,bool ifBox=false)
	{
		
		//返回值
		UIAtlas tmpAtlas=null;
		
		tmpAtlas=m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
		// The mission texture is loaded only when no atlas is cached under this name; if the pack
		// lacks the texture, null is returned.
		if(tmpAtlas==null)
		{
			string NowMissionName=m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

			
			Texture2D tmpUT2D=m_ControlMgr.m_ResHelper.F_GetTextureInResPack(NowMissionName,resName);
			if(tmpUT2D!=null)
			{
				if(ifDel)
				{
					tmpAtlas=m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpUT2D,resName,modelAtlas,"line");//4个字符用line，内建没有就converted
				}
				else
				{
					tmpAtlas=m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpUT2D,resName,modelAtlas,string.Empty);//4个字符用line，内建没有就converted
				}
			}
		}
		
		return tmpAtlas;
	}
}
