/*
 * Plays a one-shot icon animation for the current mission. Start builds an atlas from the
 * icon_8_Anim or icon_9_Anim texture and starts m_SpeedUpAnim on WildSpr, and Update advances it
 * each frame. After 16 PlayAnimLastFrame calls, F_PlayAnimEnd stops the handle and destroys the
 * object.
 */
using UnityEngine;

public class FreeBetAnim_pre : ViewBase {

    public UISprite WildSpr;
    public UIAtlas WildAtlas;

    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    private int m_index = 0;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    private int m_AnimMaxCount = 16;

    /// <summary>
    /// Must run before Start, which reads m_index; index 8 picks icon_8_Anim and every other value
    /// picks icon_9_Anim.
    /// </summary>
    public void Init(int index)
    {
        m_index = index;
    }

    void Start()
    {
        safeUseDB();
        string flagnMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string originImgName = string.Empty;
        if (m_index == 8)
        {
            originImgName = "icon_8_Anim";
        }
        else
        {
            originImgName = "icon_9_Anim";
        }

        Texture2D image = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(flagnMissionName, originImgName);
        UIAtlas m_tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(image, originImgName, WildAtlas, "FreeBetAnim");
        WildSpr.transform.localScale = new Vector3(256f, 256f, 1f);
        WildSpr.atlas = m_tempAtlas;
        WildSpr.spriteName = "01";

        //执行动画
        m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
        m_SpeedUpAnim.AnimPlaySpeed = 8;

        m_PlayAnim = true;
        WildSpr.enabled = true;
        // Resets the count and starts playback only if the handle is not already playing.
        if (m_SpeedUpAnim.IsPlayingAnim == false)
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

    /// <summary>
    /// Ends the animation early when called directly, without waiting for the count.
    /// </summary>
    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;
        m_SpeedUpAnim.F_StopPlayAnim();

        Destroy(gameObject);
    }
}
