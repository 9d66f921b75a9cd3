/*
 * Plays a frame animation for a reel icon of the current mission, either looping or once.
 * InitICONAnim sets the icon and end type. Start maps the icon to a texture name and atlas
 * template, builds the atlas and starts m_SpeedUpAnim, and Update advances it. After 16
 * PlayAnimLastFrame calls, F_PlayAnimEnd restarts playback when the end type is 1 and otherwise
 * destroys the object.
 */
using UnityEngine;

public class ICONAnim_pre : ViewBase {

    public UISprite WildSpr;
    public UIAtlas[] WildAtlasList;

    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    private int m_IconIndex = 0;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    private int m_AnimMaxCount = 16;
    private int m_EndType;

    public void InitICONAnim(int index,int EndType)
    {
        m_IconIndex = index;
        m_EndType = EndType;
    }

    void Start()
    {
        safeUseDB();
        string flagnMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string originImgName = string.Empty;
        int AtlasIndex = 0;
        // Icon 8 uses template 0 and icon 9 uses template 1. Icon 13 uses the scatter texture with
        // template 3, and any other index uses the wild texture with template 2, so WildAtlasList
        // needs at least four entries.
        if (m_IconIndex == 8)
        {
            originImgName = "icon_8_Anim";
            AtlasIndex = 0;
        }
        else if (m_IconIndex == 9)
        {
            originImgName = "icon_9_Anim";
            AtlasIndex = 1;
        }
        else if (m_IconIndex == 13)
        {
            originImgName = "ScatterAnim";
            AtlasIndex = 3;
        }
        else
        {
            originImgName = "WildAnim";
            AtlasIndex = 2;
        }

        Texture2D image = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(flagnMissionName, originImgName);
        UIAtlas m_tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(image, "ICONAnim" + originImgName, WildAtlasList[AtlasIndex], "IconWild");
        WildSpr.transform.localScale = new Vector3(256f, 256f, 1f);
        WildSpr.atlas = m_tempAtlas;
        WildSpr.spriteName = "01";

        //执行动画
        m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
        m_SpeedUpAnim.AnimPlaySpeed = 8;

        m_PlayAnim = true;
        WildSpr.enabled = true;
		if(m_SpeedUpAnim.IsPlayingAnim == false)
		{
	        m_AnimCount = 0;
	        m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
		}
    }
    void Update()
    {
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }
    void PlayAnimLastFrame()
    {
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }

    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;
        m_SpeedUpAnim.F_StopPlayAnim();
        // End type 1 loops forever, with the count restarting at 0 on each pass.
        if (m_EndType == 1)
        {
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
