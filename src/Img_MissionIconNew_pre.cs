/*
 * Shows the current mission's icon on a UISprite, taking it from one of two prebuilt atlases when
 * possible and otherwise from a loose image file. Awake loads the atlases and turns on Kuang when
 * the mission DB's V_NeedMissionType is "3". Start then looks up "<mission name>_1" in either
 * atlas. If it finds it, SetPicPrefab selects the atlas; if not, SetPicFromRes loads the image and
 * hands it to the atlas manager.
 */
using UnityEngine;
using System;

public class Img_MissionIconNew_pre : ViewBase
{
    public UISprite MissionIcon;
    public GameObject Kuang;
    private Texture2D m_MissionTexture;
    /// <summary>
    /// Awake fills these from "NewIcon1" and "NewIcon2". Both searches run in index order, so a
    /// name found in both atlases resolves to index 0.
    /// </summary>
    UIAtlas[] PrefabIconAtlas = new UIAtlas[2];
    MissionDB.MissionInfo m_missionInfo;
    // Use this for initialization
    void Awake()
    {
        safeUseDB();

        for(int i = 0; i < PrefabIconAtlas.Length; i++)
            PrefabIconAtlas[i] = Resources.Load<UIAtlas>("Game/8新UI/NewIcon" + (i + 1));
        if (m_ControlMgr.m_DBMgr.m_MissionDB.V_NeedMissionType == "3" && Kuang != null)
            Kuang.SetActive(true);
    }
    void Start()
    {
        // Relies on Awake having already filled PrefabIconAtlas, which Unity runs before Start.
        m_missionInfo = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission;
        bool Have = false;
        for (int i = 0; i < PrefabIconAtlas.Length; i++)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_missionInfo.name + "_1"))
                Have = true;
        }
        if (Have)
            SetPicPrefab(m_missionInfo.name + "_1");
        else
        {
            // For a mission named "A" the path is "icon/A_1.png", registered under the id "icon".
            string IconPath = "icon/" + m_missionInfo.name + "_1.png";
            SetPicFromRes(IconPath, "icon");
        }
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
        // The sprite name is set even when no atlas matched, and MissionIcon then keeps whatever
        // atlas it already had.
        MissionIcon.spriteName = missionName;
    }
    public void SetPicFromStream(string m_MissionIconPath, string m_IconId)
    {
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromStreamFile(m_MissionIconPath);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }
    public void SetPicFromRes(string m_MissionIconPath, string m_IconId, string Add = "")
    {
        m_MissionTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_MissionIconPath);
        // Add is prefixed only to the key given to the atlas manager, not to the path the texture
        // is loaded from.
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIcon, Add + m_MissionIconPath, m_MissionTexture, "AllPngWH", m_IconId);
    }
}
