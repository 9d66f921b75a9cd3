/*
 * Sets up and plays a looping sprite animation for a free-spin wild or long icon at one reel
 * position. F_Init takes one of two paths: a long icon placed along a row when startIndex is zero
 * or more, or a single-cell wild otherwise. The single-cell path may also show a multiplier effect
 * and rewrite the stored icon to 11. Each path gets an atlas through InitWildAnimRes, binds it to
 * the AnimHandle and places Father. F_Init must run before Unity calls Start, which starts the
 * handle; Update then advances it every frame.
 */
using UnityEngine;

public class FreeSpinAniAnim_pre : ViewBase
{
    public UIAtlas LongIconAtlas;
     public UIAtlas SpecAnimAtlas;
     public UIAtlas SpecAnimAtlas256; 
    public UIAtlas SpecAnimAtlas256_5; 
	public UISprite SpecAnimImg;
    public UISprite SpecAnimImgOnce;

    public GameObject EffX2;
    public GameObject EffX3;
    public GameObject EffX5;
    public GameObject EffX7;

    public GameObject Father;

    /// <summary>
    /// Frame player shared by F_Init, which loads its atlas and speed, Start, which starts it, and
    /// Update, which advances it.
    /// </summary>
    private AnimHandle m_FreeSpinLongIconAnim = new AnimHandle();

    private Vector3 m_IconPos;

    private bool m_PlayAnim;

    /// <summary>
    /// pos is used only by the single-cell path, and RowNum only by the long-icon path; any
    /// startIndex of -1 or less selects the single-cell path.
    /// </summary>
    public void F_Init(int pos,int RowNum,int startIndex)
    {
        safeUseDB();
        if(startIndex > -1)
        {
            string LongIconName = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconFreeSpinAniName;
            SpecAnimImg.atlas = InitWildAnimRes(LongIconName, LongIconAtlas);
            SpecAnimImg.spriteName = "01";//资源关键帧起始数值
            SpecAnimImg.MakePixelPerfect();
            m_FreeSpinLongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
            m_FreeSpinLongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
            m_FreeSpinLongIconAnim.AnimPlaySpeed = 10;

            Vector3 FatherPos = Vector3.zero;
            float SinglePosY = 0;
            // The row's anchor is the position of the icon index stored in V_AddIconEachRow for
            // this row.
            FatherPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[RowNum]);
            // Shifts by whole rows from startIndex, plus a half row back when the row holds an
            // even count. With RowPexW 100, 4 icons per row and startIndex 2, this gives 100 * (1
            // + (0 - 1) * 0.5) = +50; with 3 icons the half-row term is 0, giving +100.
            SinglePosY = FatherPos.y + m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW * ((startIndex - 1) + (m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[RowNum] % 2 - 1) * 0.5f);

            Father.transform.localPosition = new Vector3(FatherPos.x, SinglePosY, 5);
        }
        else
        {
            // A non-empty V_FreeSpinChangeWild keeps the icon already at pos and only picks its
            // animation; otherwise the position is turned into icon 11.
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinChangeWild != string.Empty)
            {//玩家可以选择变成什么图标
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_MutilHigh != string.Empty 
                    && m_ControlMgr.m_DBMgr.m_slotsDB.V_MutliHighValue == 11)
                {//随机飞入的wild
                    // Multiplier badges show only for these effect types and only for v_MutilWild
                    // 2, 3, 5 or 7; any other value shows none.
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 9
                       ||m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 6
                       ||m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 4
                       ||m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 3
                       ||m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 1
                        ||m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinSelectEffType == 0)
                    {
                        if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 2)
                        {
                            EffX2.SetActive(true);
                        }
                        else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 3)
                        {
                            EffX3.SetActive(true);
                        }
                        else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 5)
                        {
                            EffX5.SetActive(true);
                        }
                        else if(m_ControlMgr.m_DBMgr.m_slotsDB.v_MutilWild == 7)
                        {
                            EffX7.SetActive(true);
                        }
                    }
                }
                // Only icons 8 and 9 get an atlas here; any other icon leaves SpecAnimImg.atlas as
                // it was. Here any V_New256 other than "0", empty included, uses the 256_5
                // template.
                if(m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 8)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimEff", SpecAnimAtlas256);
                    }
                    else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 9)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimEff", SpecAnimAtlas256);
                    }
                }
                else
                {
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 8)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_8_AnimEff", SpecAnimAtlas256_5);
                    }
                    else if(m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconIntByIndex(pos) == 9)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("icon_9_AnimEff", SpecAnimAtlas256_5);
                    }
                }
            }
            else
            {
                // Announces the change to icon 11 at pos as strings, then records it in the slot
                // data, so later lookups of pos return 11.
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeIconPicAlpha, pos.ToString(), 11.ToString());
                m_ControlMgr.m_DBMgr.m_slotsDB.F_SetIconIntByIndex(pos, 11);
                // Empty V_New256 uses SpecAnimAtlas, "0" uses the 256 atlas and any other value
                // the 256_5 atlas; a non-empty V_FreeSpinIconName picks the WildAnimFree resource
                // over WildAnim.
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == string.Empty)
                {
                    SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecAnimAtlas);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_New256 == "0")
                {
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecAnimAtlas256);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecAnimAtlas256);
                    }
                }
                else
                {
                    if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinIconName != string.Empty)
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnimFree", SpecAnimAtlas256_5);
                    }
                    else
                    {
                        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", SpecAnimAtlas256_5);
                    }
                }
            }
            SpecAnimImg.spriteName = "01";//资源关键帧起始数值
            SpecAnimImg.MakePixelPerfect();
            m_FreeSpinLongIconAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
            m_FreeSpinLongIconAnim.F_SetPlayAnimObj(SpecAnimImg);
            m_FreeSpinLongIconAnim.AnimPlaySpeed = 7;

            m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(pos);
			// When either icon-number list has entries, each position gets its own depth.
			// V_AddIconDList[pos] of 30 gives 5 - 0.03 - 0.2 = 4.77, so higher values sit at lower
			// z; otherwise every wild uses z 5.
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumLow.Count>0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotsIconNumHigh.Count>0)
			{
				float tempDepthZ = 5.0f- m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconDList[pos]*0.001f-0.2f;
				Father.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y,tempDepthZ);
			}
			else
			{
		        Father.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, 5);
			}
        }		
    }

    private void CreateAnimOnce(string AnimString,UIAtlas AnimAtlas)
    {
    }

    private void Start()
    {
        safeUseDB();
        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        // Does not restart a handle that is already playing; no callback object or method name is
        // given.
        if (!m_FreeSpinLongIconAnim.IsPlayingAnim)
        {
            m_FreeSpinLongIconAnim.F_StartPlayAnim(true, true, null, string.Empty);
        }
    }

    private void Update()
    {
        if (m_PlayAnim)
        {
            m_FreeSpinLongIconAnim.F_Update();
        }
    }

    /// <summary>
    /// Returns the atlas named resName from the atlas manager's dictionary if it is there.
    /// Otherwise it loads the texture of that name from the current mission's pack and builds an
    /// atlas from it, with modelAtlas as template and the tag "FreeSpinAni".
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {		
        UIAtlas _tempAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (_tempAtlas == null)
        {
            string _PicResName= m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _PicResName,resName);			
			_tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture,resName, modelAtlas,"FreeSpinAni");
        }
        return _tempAtlas;
    }
}
