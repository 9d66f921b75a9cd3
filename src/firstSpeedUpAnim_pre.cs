/*
 * Plays a short speed-up animation over one reel position after a 0.2 second delay, then hides it.
 * F_Init loads the atlas for the chosen type, and StartAnim may swap to or from the gold atlas,
 * moves the sprite and arms the delay. Update starts the handle once the delay passes and advances
 * it, and PlayAnimLastFrame stops and hides it after m_AnimMaxCount callbacks.
 */
using UnityEngine;

public class firstSpeedUpAnim_pre : ViewBase
{
    public UIAtlas m_speedUpAtlas;
    public UIAtlas m_speedUpAtlas2;
    public UISprite SpecAnimImg;

	private Vector3 m_IconPos;

	private bool m_PlayAnim;
	private AnimHandle m_SpeedUpAnim=new AnimHandle();
	private int m_AnimMaxCount=7;
	private int m_AnimCount=0;

	private bool m_DelayPlayAnim;
	private float m_DelayPlayAnimTime = 0.2f;
	private float m_DelayPlayAnimGo;


	/// <summary>
	/// type 0 uses V_FirstSpeedUpAnimName, 1 uses V_FirstSpeedUpAnimName2 and any other value the
	/// first name plus "Free".
	/// </summary>
	public void F_Init(int type = 0)
	{
        string resName = string.Empty;
        if(type == 0)
        {
            resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName;
        }
        else if(type == 1)
        {
            resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName2;
        }
        else
        {
            resName = m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimName;
            resName += "Free";
        }

		UIAtlas tempAtlas = null;
		// A non-empty V_FirstSpeedUpAnimNameNew selects speed 12 with 11 callbacks and the second
		// template, else speed 8 with 7 callbacks. If no atlas is found, F_Init returns before the
		// sprite is set up.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_FirstSpeedUpAnimNameNew != string.Empty)
		{
			m_SpeedUpAnim.AnimPlaySpeed = 12;
			tempAtlas = InitWildAnimRes(resName,m_speedUpAtlas2);
			m_AnimMaxCount = 11;
		}
		else
		{
			m_SpeedUpAnim.AnimPlaySpeed = 8;
			tempAtlas = InitWildAnimRes(resName,m_speedUpAtlas);
			m_AnimMaxCount = 7;
		}
		if(tempAtlas == null)
		{
			return;
		}
        safeUseDB();
		SpecAnimImg.atlas = InitWildAnimRes(resName, m_speedUpAtlas);
        SpecAnimImg.spriteName = "01";//资源关键帧起始数值
		SpecAnimImg.MakePixelPerfect();
		m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
		m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
	}

	public void StartAnim(int PosNum)
	{
        // Positions holding icon "11" get no animation.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.F_GetIconByIndex(PosNum) == "11")
        {
            return;
        }
        // Switches to the gold atlas for positions in GoldSelectIcon, and back to firstSpeedUp
        // when the sprite's atlas is named firstSpeedUpGold from an earlier call. Both branches
        // reset the handle to speed 12 and 11 callbacks.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.GoldSelectIcon.Contains(PosNum.ToString()))
        {//图标啊变成越狱玛丽图标时
            m_SpeedUpAnim.F_ReSet();
            m_SpeedUpAnim.AnimPlaySpeed = 12;
            m_AnimMaxCount = 11;

            SpecAnimImg.atlas = InitWildAnimRes("firstSpeedUpGold", m_speedUpAtlas);
            SpecAnimImg.spriteName = "01";//资源关键帧起始数值
            SpecAnimImg.MakePixelPerfect();
            m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        }
        else if(SpecAnimImg.atlas.name == "firstSpeedUpGold")
        {//从越狱玛丽图标停下时
            m_SpeedUpAnim.F_ReSet();
            m_SpeedUpAnim.AnimPlaySpeed = 12;
            m_AnimMaxCount = 11;

            SpecAnimImg.atlas = InitWildAnimRes("firstSpeedUp", m_speedUpAtlas);
            SpecAnimImg.spriteName = "01";//资源关键帧起始数值
            SpecAnimImg.MakePixelPerfect();
            m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
            m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        }
 
		m_IconPos = m_ControlMgr.m_DBMgr.m_RewardConfig.F_GetPosByIconIndex(PosNum);
		SpecAnimImg.transform.localPosition = new Vector3(m_IconPos.x, m_IconPos.y, -10);

		m_DelayPlayAnim = true;
	}

	void Start()
    {
		
	}	
   
    void Update()
    {
		if(m_DelayPlayAnim)
		{
			m_DelayPlayAnimGo+=Time.deltaTime;
			// Once the accumulated time passes m_DelayPlayAnimTime, the sprite is shown and the
			// handle is restarted with a zero count.
			if(m_DelayPlayAnimGo > m_DelayPlayAnimTime)
			{
				m_DelayPlayAnim = false;
				m_PlayAnim = true;
				SpecAnimImg.enabled = true;
				m_AnimCount = 0;
				m_SpeedUpAnim.F_StopPlayAnim();
				m_SpeedUpAnim.F_StartPlayAnim(true,true,this.gameObject,"PlayAnimLastFrame");
			}
		}

        if (m_PlayAnim)
        {
			m_SpeedUpAnim.F_Update();
        }
    }

    private UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {		
        UIAtlas _tempAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);
        if (_tempAtlas == null)
        {
            string _PicResName= m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack( _PicResName,resName);
			if (tempTexture == null)
			{
				return null;
			}
			_tempAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture,resName, modelAtlas,string.Empty);
        }
        return _tempAtlas;
    }

	/// <summary>
	/// Counts callbacks; at m_AnimMaxCount the animation ends and the sprite is hidden rather than
	/// looping.
	/// </summary>
	private void PlayAnimLastFrame()
	{
		m_AnimCount++;
		if(m_AnimCount>=m_AnimMaxCount)
		{
			F_PlayAnimEnd();
		}
	}

	private void F_PlayAnimEnd()
	{
		m_AnimCount = 0;
		m_SpeedUpAnim.F_StopPlayAnim();
        SpecAnimImg.enabled = false;
	}
}
