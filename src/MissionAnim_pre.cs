/*
 * Plays a frame animation on a sprite. Either init method builds or reuses an atlas named after
 * the image, from the streaming files or from resources, and hands it to an AnimHandle.
 * F_StartPlay begins playback, and Update ticks the handle only while playback is on. The handle
 * calls PlayingCallBack, which wraps the frame index after m_PlayMaxPic frames and stops
 * everything once m_AllMaxPic loops have finished.
 */
using UnityEngine;

public class MissionAnim_pre : ViewBase
{
    public UIAtlas AnimAtlas;
    public UISprite AnimSprite;
    /// <summary>
    /// 18 frames per loop and one loop in all, so playback stops the first time the index reaches
    /// 18.
    /// </summary>
    int m_PlayMaxPic = 18;
    int m_playSpeed = 10;
    int m_countMax;
    int m_AllMaxPic = 1;

    bool m_IsStartPlay = false;

    AnimHandle m_AddAnim = new AnimHandle();
	// Use this for initialization
    void Start()
    {
        safeUseDB();
    }
	void Update () {
		if(m_IsStartPlay)
		{
			m_AddAnim.F_Update();
		}
	}

    public void StopPlay()
    {
        m_IsStartPlay = false;
        m_countMax = 0;
        AnimSprite.enabled = false;
        m_AddAnim.F_StopPlayAnim();
    }

    UIAtlas InitWildAnimStream(string resName, UIAtlas modelAtlas)
    {
        // The atlas manager caches atlases by resource name, so each image is loaded and converted
        // only once.
        UIAtlas m_modelAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (m_modelAtlas == null)
        {
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(resName);
            m_modelAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture, resName, modelAtlas);
        }
        return m_modelAtlas;
    }

    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {

        UIAtlas m_modelAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (m_modelAtlas == null)
        {
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(resName);
            m_modelAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture, resName, modelAtlas);
        }
        return m_modelAtlas;
    }

    public void F_StartPlay()
    {
        // Calls made while the animation is already playing are ignored rather than restarting it.
        if (!m_AddAnim.IsPlayingAnim)
        {
            m_AddAnim.F_StartPlayAnim(true, true, gameObject, "PlayingCallBack");
			AnimSprite.enabled = true ;
            m_IsStartPlay = true;
        }
    }

    public void F_InitAtlasFromStream(string animSpriteName)
    {
        // Called again here so the init works even when it runs before Start.
        safeUseDB();
        AnimSprite.atlas = InitWildAnimStream(animSpriteName, AnimAtlas);
        // Playback begins from the frame named "01".
        AnimSprite.spriteName = "01";
        AnimSprite.MakePixelPerfect();
        m_AddAnim.F_AddAnimAtlas(AnimSprite.atlas);
        m_AddAnim.F_SetPlayAnimObj(AnimSprite);
        m_AddAnim.AnimPlaySpeed = m_playSpeed;
    }

    public void F_InitAtlasFromRes(string animSpriteName)
    {
        safeUseDB();
        AnimSprite.atlas = InitWildAnimRes(animSpriteName, AnimAtlas);
        AnimSprite.spriteName = "01";
        AnimSprite.MakePixelPerfect();
        m_AddAnim.F_AddAnimAtlas(AnimSprite.atlas);
        m_AddAnim.F_SetPlayAnimObj(AnimSprite);
        m_AddAnim.AnimPlaySpeed = m_playSpeed;
    }

    void PlayingCallBack()
    {
        // Resetting the index to 0 restarts the loop; StopPlay then hides the sprite and clears
        // the loop count for the next start.
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic)
        {
            m_AddAnim.AnimPlayIndex = 0;
            m_countMax++;
            if (m_countMax >= m_AllMaxPic)
            {
                StopPlay();
            }
        }
    }

}
