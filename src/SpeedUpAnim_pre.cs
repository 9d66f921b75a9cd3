/*
 * Shows a speed-up highlight over one reel row, either as a sprite animation built from a pack
 * resource or as a prefab effect from SpeedEffList. F_Init chooses between the two through
 * m_IfPlayEff and prepares the chosen one without showing it. F_StartAnim and F_StopAnim then show
 * or hide it, and need F_Init to have run first. In sprite mode the AnimHandle restarts itself
 * every m_AnimMaxCount callbacks, so it loops until stopped.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeedUpAnim_pre : ViewBase
{
    public UIAtlas m_speedUpAtlas;
    public UISprite SpecAnimImg;


	private Vector3 m_IconPos;

	private bool m_PlayAnim;
	private AnimHandle m_SpeedUpAnim=new AnimHandle();
	/// <summary>
	/// Number of PlayAnimLastFrame callbacks before F_PlayAnimEnd restarts the handle.
	/// </summary>
	private int m_AnimMaxCount=15;
	private int m_AnimCount=0;

    /// <summary>
    /// True selects the prefab effect; false selects the sprite animation.
    /// </summary>
    private bool m_IfPlayEff = false;
    public List<GameObject> SpeedEffList;
    private GameObject tempEff;

	public void F_Init(int rowNum)
	{
        safeUseDB();
        int curRowAddNum;
        curRowAddNum = m_ControlMgr.m_DBMgr.m_slotsDB.V_AddIconEachRow[rowNum];

        // A non-empty V_SpeedUpType always uses the prefab effect; otherwise a missing resource
        // falls back to it.
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpType != string.Empty)
        {
            m_IfPlayEff = true;
        }
        else
        {
            string SpeedUpName = m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpAnimName;
            UIAtlas tempAtlas = InitWildAnimRes(SpeedUpName, m_speedUpAtlas);
            if (tempAtlas == null)
            {
                m_IfPlayEff = true;
            }
            else
            {
                // Moves to the middle of the row: 4 icons per row and RowPexW 100 give (4 - 1) / 2
                // * 100 = 150, added to the y of the row's anchor icon; the result is truncated to
                // int.
                int YAddNum = (int)((m_ControlMgr.m_DBMgr.m_slotsDB.V_IconEachRow[rowNum] - 1) / 2.0f * m_ControlMgr.m_DBMgr.m_slotsDB.V_RowPexW);
                Vector3 tempLocalPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(curRowAddNum);
                float y = tempLocalPos.y + YAddNum;
                this.SpecAnimImg.transform.localPosition = new Vector3(tempLocalPos.x, y, -0.5f);

                SpecAnimImg.atlas = InitWildAnimRes(SpeedUpName, m_speedUpAtlas);
                SpecAnimImg.spriteName = "01";//资源关键帧起始数值
                SpecAnimImg.MakePixelPerfect();
                m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
                m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
                m_SpeedUpAnim.AnimPlaySpeed = 15;
            }
        }
      
        if(m_IfPlayEff)
        {//如果资源为空，启用通用加速图标特效
            if(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpType != string.Empty)
            {
                // V_SpeedUpType is one-based: "2" picks SpeedEffList[1]. A value that is not a
                // number throws in int.Parse.
                int AnimNum = int.Parse(m_ControlMgr.m_DBMgr.m_slotsDB.V_SpeedUpType);
                tempEff = (GameObject)GameObject.Instantiate(SpeedEffList[AnimNum-1]);
            }
            else
            {
               tempEff = (GameObject)GameObject.Instantiate(SpeedEffList[0]);
            }
            m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(curRowAddNum);

            tempEff.name = "SpeedEff";
            tempEff.transform.parent = this.transform;
            // On this panel layout the effect is squashed on outer rows. Rows 0 and 4 get y scale
            // 0.6 at y 20, rows 1 and 3 get 0.8 at y 10, and row 2 and any other row are full size
            // at y 0.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeFourFiveFourThree)
            {
                switch (rowNum)
                {
                    case 0:
                        tempEff.transform.localScale = new Vector3(1, 0.6f, 1);
                        tempEff.transform.localPosition = new Vector3(m_IconPos.x, 20, -20);
                        break;
                    case 1:
                        tempEff.transform.localScale = new Vector3(1, 0.8f, 1);
                        tempEff.transform.localPosition = new Vector3(m_IconPos.x, 10, -20);
                        break;
                    case 2:
                        tempEff.transform.localScale = new Vector3(1, 1, 1);
                        tempEff.transform.localPosition = new Vector3(m_IconPos.x, 0, -20);
                        break;
                    case 3:
                        tempEff.transform.localScale = new Vector3(1, 0.8f, 1);
                        tempEff.transform.localPosition = new Vector3(m_IconPos.x, 10, -20);
                        break;
                    case 4:
                        tempEff.transform.localScale = new Vector3(1, 0.6f, 1);
                        tempEff.transform.localPosition = new Vector3(m_IconPos.x, 20, -20);
                        break;
                    default:
                        tempEff.transform.localScale = new Vector3(1, 1, 1);
                        tempEff.transform.localPosition = new Vector3(m_IconPos.x, 0, -20);
                        break;
                }
            }
            else
            {
                tempEff.transform.localScale = new Vector3(1, 1, 1);
                tempEff.transform.localPosition = new Vector3(m_IconPos.x, 0, -20);
            }
            tempEff.gameObject.SetActive(false);
        }
	}


	public void F_StartAnim()
	{
        if (m_IfPlayEff)
        {
            if (!tempEff.gameObject.activeSelf)
            {
                tempEff.gameObject.SetActive(true);
            }
        }
        else
        {
            // Restarting is skipped while the handle already plays; PlayAnimLastFrame is named as
            // the callback on this object.
            if (!m_SpeedUpAnim.IsPlayingAnim)
            {   
                m_PlayAnim = true;
                SpecAnimImg.enabled = true;
                m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
            }
        }
	}

	public void F_StopAnim()
	{
        if (m_IfPlayEff)
        {
            tempEff.gameObject.SetActive(false);
        }
        else
        {
            // Clearing m_PlayAnim also stops Update from advancing the handle.
            m_PlayAnim = false;
            SpecAnimImg.enabled = false;
            m_SpeedUpAnim.F_StopPlayAnim();       
        }
	}

    void Start()
    {
        
    }

    void Update()
    {
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
    }

    /// <summary>
    /// Looks the atlas up by name in the atlas manager's dictionary, else builds it from the
    /// texture of that name in the current mission's pack with modelAtlas as template. It returns
    /// null when the texture is missing, which F_Init turns into the prefab fallback.
    /// </summary>
    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        UIAtlas _tempAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (_tempAtlas == null)
        {
            string _PicResName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(_PicResName, resName);
            if (tempTexture == null)
            {
                return null;
            }
            _tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture, resName, modelAtlas,string.Empty);
        }
        return _tempAtlas;
    }

	/// <summary>
	/// Counts callbacks; at m_AnimMaxCount (15) the animation is restarted.
	/// </summary>
	private void PlayAnimLastFrame()
	{
		m_AnimCount++;
		if(m_AnimCount>=m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}

	/// <summary>
	/// Resets the counter and restarts the handle with the same callback, so the cycle repeats
	/// until F_StopAnim.
	/// </summary>
	public void F_PlayAnimEnd()
	{
		m_AnimCount=0;
		m_SpeedUpAnim.F_StopPlayAnim();
		m_SpeedUpAnim.F_StartPlayAnim(true,true,this.gameObject,"PlayAnimLastFrame");
	}

}
