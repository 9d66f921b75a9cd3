/*
 * On start, loads the "FreeSpinAdd" texture from the current mission's resource pack and switches
 * AlightIconBg to that atlas.
 */
using UnityEngine;

public class AlightFreeSpinAddAnim_pre : ViewBase {

    public UISprite AlightIconBg;
    public UILabel AlightIconLabel;

	void Start () {

        safeUseDB();
        string AtlasName = "FreeSpinAdd";
        string ResPackName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        Texture2D tex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ResPackName, AtlasName);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(AlightIconBg, AtlasName, tex, "AllPngWH", string.Empty);
	}
}
