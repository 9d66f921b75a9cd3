/*
 * Plays a wild-symbol frame animation for the current mission, either looping or once. Start picks
 * the frame layout from V_LongAnimNew256, builds an atlas from the mission's BigRankWild texture,
 * points WildSpr at it and starts m_SpeedUpAnim. Update advances the handle each frame while
 * m_PlayAnim is set. Each PlayAnimLastFrame call is counted, and after m_AnimMaxCount calls
 * F_PlayAnimEnd restarts or destroys the object, according to the end type given by
 * InitBigRankWildAnim.
 */
using UnityEngine;

public class BigRankWildAnim_pre : ViewBase
{
    public UISprite WildSpr;
    public UIAtlas WildAtlas;
    public UIAtlas WildAtlas256;

    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
	/// <summary>
	/// Number of PlayAnimLastFrame calls before F_PlayAnimEnd runs; Start sets it to 16 for the
	/// 256-wide frames and 22 otherwise.
	/// </summary>
	private int m_AnimMaxCount = 0;
    /// <summary>
    /// A value of 1 makes the animation restart after each run; any other value, including the
    /// default 0, destroys the object.
    /// </summary>
    private int m_EndType;

    public void SetDeep(int index)
    {
        WildSpr.depth = index;
    }

    public void InitBigRankWildAnim(int EndType)
    {
        m_EndType = EndType;
    }

    void Start()
    {
        safeUseDB();
        string flagnMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string originImgName = "BigRankWild";

        // A non-empty V_LongAnimNew256 selects the 256-wide atlas template, its scale and a speed
        // of 8; otherwise the 184-wide template runs at speed 11.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew256 != string.Empty)
        {
            m_AnimMaxCount = 16;
            Texture2D image = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(flagnMissionName, originImgName);
            UIAtlas m_tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(image, "BigRankWildAnim256" + originImgName, WildAtlas256, "BigRankWild");
            WildSpr.transform.localScale = new Vector3(256, 552f, 1f);
            WildSpr.atlas = m_tempAtlas;
            WildSpr.spriteName = "01";
            
            //执行动画
            m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
            m_SpeedUpAnim.AnimPlaySpeed = 8;
        }
        else
        {
            m_AnimMaxCount = 22;
            Texture2D image = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(flagnMissionName, originImgName);
            UIAtlas m_tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(image, "BigRankWildAnim" + originImgName, WildAtlas, "BigRankWild");
            WildSpr.transform.localScale = new Vector3(184, 552f, 1f);
            WildSpr.atlas = m_tempAtlas;
            WildSpr.spriteName = "01";

            //执行动画
            m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
            m_SpeedUpAnim.AnimPlaySpeed = 11;
        }

        m_PlayAnim = true;
        WildSpr.enabled = true;
        // Resets the count and starts playback only when the handle is not already running.
        if (m_SpeedUpAnim.IsPlayingAnim == false)
        {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }

        PlayLockWildSoundEff();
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
        if (m_EndType == 1)
        {
            m_SpeedUpAnim.F_StartPlayAnim(true, true, gameObject, "PlayAnimLastFrame");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void PlayLockWildSoundEff()
    {
        string flagnMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // Nothing plays when the mission's resource pack has no LongIconChange clip.
        if (m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(flagnMissionName, "LongIconChange") != null)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(flagnMissionName, "LongIconChange"), false);
        }
    }
}
