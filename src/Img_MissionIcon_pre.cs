/*
 * Holds the same icon display as the other mission icon view, but without a Start step. It never
 * picks an icon itself: callers must call SetPicPrefab, SetPicFromStream or SetPicFromRes after
 * Awake has loaded the two NewIcon atlases. Kuang is switched on when the mission DB's
 * V_NeedMissionType is "3".
 */
using UnityEngine;
using System;

public class Img_MissionIcon_pre : ViewBase
{
    public UISprite MissionIcon;
    public GameObject Kuang;
    private Texture2D m_MissionTexture;
    /// <summary>
    /// Searched in index order by SetPicPrefab, so index 0 wins when both atlases hold the name.
    /// </summary>
    UIAtlas[] PrefabIconAtlas = new UIAtlas[2];
    // Use this for initialization
    void Awake()
    {
        safeUseDB();

        for (int i = 0; i < PrefabIconAtlas.Length; i++)
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/8新UI/NewIcon" + (i + 1));
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3" && Kuang != null)
            Kuang.SetActive(true);
    }

    void OnDestroy()
    {
        PrefabIconAtlas = null;
        MissionIcon.atlas = null;
    }
    public void SetPicPrefab(string missionName)
    {
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(missionName))
            {
                MissionIcon.atlas = PrefabIconAtlas[i];
                break;
            }
        }
        // Applied whether or not an atlas matched, leaving the sprite's current atlas unchanged on
        // a miss.
        MissionIcon.spriteName = missionName;
    }
    public void SetPicFromStream(string m_MissionIconPath, string m_IconId)
    {
        // Stream and resource loads differ only in which resource helper call reads the image;
        // both register it under "AllPngWH" with the given id.
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(m_MissionIconPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }
    public void SetPicFromRes(string m_MissionIconPath, string m_IconId, string Add = "")
    {
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_MissionIconPath);
        // Add changes only the registration key, not the file that is read.
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, Add + m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }
}
