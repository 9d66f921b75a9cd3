/*
 * Plays the PositionBonus animation once and then cleans up. Start builds an atlas from the
 * mission's PositionBonus texture and starts m_SpeedUpAnim on WildSpr, and Update advances it.
 * After 16 PlayAnimLastFrame calls, F_PlayAnimEnd stops playback, destroys the object and drops
 * the atlas resources tagged PositionBonus.
 */
using UnityEngine;


public class PositionBonusAnim_pre : ViewBase {

    public UISprite WildSpr;
    public UIAtlas WildAtlas;

    private bool m_PlayAnim = false;
    private int m_AnimCount = 0;
    private AnimHandle m_SpeedUpAnim = new AnimHandle();
    private int m_AnimMaxCount = 16;

    void Start()
    {
        safeUseDB();
        string flagnMissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D image = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(flagnMissionName, "PositionBonus");
        UIAtlas m_tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(image, "PositionBonus", WildAtlas, "PositionBonus");
        WildSpr.transform.localScale = new Vector3(256f, 256f, 1f);
        WildSpr.atlas = m_tempAtlas;
        WildSpr.spriteName = "01";

        //执行动画
        m_SpeedUpAnim.F_AddAnimAtlas(WildSpr.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(WildSpr);
        m_SpeedUpAnim.AnimPlaySpeed = 8;

        m_PlayAnim = true;
        WildSpr.enabled = true;
        if (m_SpeedUpAnim.IsPlayingAnim == false)
        {
            m_AnimCount = 0;
            // Starts only when the handle is idle, with the count at 0.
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
        // Unity's Destroy takes effect at the end of the frame, so the resource removal below
        // still runs.
        Destroy(gameObject);
        m_ControlMgr.m_AtlasMgr.F_DelResByTagetStr("PositionBonus", false);
    }
}
