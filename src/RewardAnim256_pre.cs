using UnityEngine;

/// <summary>
/// Looping 256-pixel symbol animation on one cell of the reward panel (the stand icon). The frames
/// come from the mission pack's texture named by InitRewardAnim, laid out like WildAtlas256.
/// </summary>
public class RewardAnim256_pre : ViewBase
{
    public UISprite WildSpr;
    public UIAtlas WildAtlas256;

    private AnimHandle m_RewardAnim = new AnimHandle();
    private bool m_PlayAnim = false;

    public void InitRewardAnim(string animName)
    {
        safeUseDB();
        string missionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(missionName, animName);
        // Tagged "StandWild", so the panel's CleanStandWild frees it with the stand wilds.
        WildSpr.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tex, animName, WildAtlas256, "StandWild");
        WildSpr.spriteName = "01";
        WildSpr.transform.localScale = new Vector3(256f, 256f, 1f);
        WildSpr.enabled = true;

        m_RewardAnim.F_AddAnimAtlas(WildSpr.atlas);
        m_RewardAnim.F_SetPlayAnimObj(WildSpr);
        m_RewardAnim.AnimPlaySpeed = 8;
        m_RewardAnim.F_StartPlayAnim(true, true);
        m_PlayAnim = true;
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_RewardAnim.F_Update();
        }
    }
}
