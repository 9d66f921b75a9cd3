/*
 * Plays a standing wild or long-icon animation on one icon and loops part of it. F_Init stores the
 * parent SlotsRewardMgr and the icon id. Start uses them to choose the resource, build its atlas,
 * maybe play a matching sound and start the handle. Update advances the handle every frame, and
 * CheckNeedReptIndex rewinds it at m_MaxAnimIndex. F_Init must run before Unity calls Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class StandWildAnim_pre : ViewBase
{
    public UIAtlas StandWildStart;
    public UIAtlas StandWildLoop;
    public UIAtlas StandWildLoop256;
	public UISprite AnimSprite;
	public UIAtlas LongIconAtlas2;
	public UIAtlas LongIconAtlas;

    public GameObject EffMutil2;
    public GameObject EffMutil3;

	private AnimHandle m_animObj=new AnimHandle();

	private int m_IconId;

	/// <summary>
	/// Frame index at which CheckNeedReptIndex rewinds; the long-icon path in Start lowers it to 9
	/// or 10.
	/// </summary>
	private int m_MaxAnimIndex=22;
	private int m_NewStartAnimIndex=1;

	private SlotsRewardMgr m_Father;


	/// <summary>
	/// Only stores its arguments; nothing is loaded until Start.
	/// </summary>
	public void F_Init(SlotsRewardMgr Father,int RowNum,int IconId)
	{		
		m_Father = Father;
		m_IconId = IconId;
	}

    void Start()
    {
        safeUseDB();
		string ThisPicResName1 = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
		string AnimString = string.Empty;
		// Long-icon path: AnimString stays "BigAnim" unless a config entry lists this icon id in
		// its show list; when several do, the last one visited wins.
		if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LoneIconIcon != string.Empty)
		{
			AnimString ="BigAnim";
			Dictionary<int,SlotsMachineDB.LongIcon> longIconConfig = m_ControlMgr.m_DBMgr.m_slotsDB.V_LongIconConfig;
			foreach(KeyValuePair<int,SlotsMachineDB.LongIcon> kvp in longIconConfig)
			{
				for(int i=0;i<kvp.Value.show.Count;i++)
				{
					if(kvp.Value.show[i] == m_IconId.ToString())
					{
						// If the entry's icon is on the reels outside free spins, the parent also
						// gets a stand icon named "Icon" plus the active name at each position
						// F_IconContainsList returns.
						if(m_ControlMgr.m_DBMgr.m_slotsDB.F_IfIconContains(int.Parse(kvp.Value.icon))
						   &&	m_ControlMgr.m_DBMgr.m_slotsDB.V_InFreeSpin == false)
						{
							foreach (int ContainsIconNum in m_ControlMgr.m_DBMgr.m_slotsDB.F_IconContainsList(int.Parse(kvp.Value.icon)))
							{
								m_Father.CreateIconStand(ContainsIconNum,"Icon" + kvp.Value.active);									
							}
							AnimString = kvp.Value.active;
						}
						else
						{
							AnimString = kvp.Value.active;
						}
					}
				}
			}
			Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ThisPicResName1, AnimString);
			// A non-empty V_LongAnimNew uses the second template with rewind index 9 at speed 9;
			// otherwise the first template with 10 and 10.
			if (m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew != string.Empty)
			{
				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture, AnimString, LongIconAtlas2,"StandWild");
				m_MaxAnimIndex =9;
				m_animObj.AnimPlaySpeed=9;
			}
			else
			{
				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture, AnimString, LongIconAtlas,"StandWild");
				m_MaxAnimIndex =10;
                m_animObj.AnimPlaySpeed = 10;
			}
			string ThisPicResName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
			AudioClip _tempClip = m_ControlMgr.m_ResHelper.F_GetAudioClipInResPack(ThisPicResName, AnimString+"Sound");
			// The sound named AnimString plus "Sound" plays only if the pack has it.
			if(_tempClip)
			{
				m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(_tempClip,false);
			}
		}
		else
		{
			if(m_IconId == 8)
			{
				AnimString = m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName;
			}
			else if(m_IconId == 9)
			{
				AnimString = m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName1;
			}

			// Icons other than 8 and 9, or an empty name for icon 9, fall back to V_LoopResName.
			if(AnimString == string.Empty)
			{
				AnimString = m_ControlMgr.m_DBMgr.m_slotsDB.V_LoopResName;
			}
			if(m_ControlMgr.m_DBMgr.m_slotsDB.V_LongAnimNew256 != string.Empty)
			{
				Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ThisPicResName1, AnimString);			
				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture,AnimString, StandWildLoop256,"StandWild");
				m_animObj.AnimPlaySpeed = 11;
			}
			else
			{
				Texture2D tempTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(ThisPicResName1, AnimString);			
				AnimSprite.atlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tempTexture,AnimString, StandWildLoop,"StandWild");
				m_animObj.AnimPlaySpeed = 11;
			}
		}

		m_animObj.F_AddAnimAtlas(AnimSprite.atlas);
		m_animObj.F_SetPlayAnimObj(AnimSprite);
		m_animObj.F_StartPlayAnim(true,false,this.gameObject,"CheckNeedReptIndex");
		AnimSprite.MakePixelPerfect();
        
        ShowMutilWild();
    }

    private void ShowMutilWild()
    {
        if(m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildRate == 2)
        {
            EffMutil2.SetActive(true);
        }
        else if(m_ControlMgr.m_DBMgr.m_slotsDB.V_StandWildRate == 3)
        {
            EffMutil3.SetActive(true);
        }
    }
		
	void Update()
	{
		m_animObj.F_Update();
	}

	/// <summary>
	/// When the handle reaches m_MaxAnimIndex, it is set back to frame 1 and restarted with false
	/// as the first argument, unlike in Start, so the frames from 1 up to the maximum repeat.
	/// </summary>
	private void CheckNeedReptIndex()
	{
		if(m_animObj.AnimPlayIndex == m_MaxAnimIndex)
		{
			 m_animObj.AnimPlayIndex = m_NewStartAnimIndex;
			 m_animObj.F_StartPlayAnim(false,false,this.gameObject,"CheckNeedReptIndex");
		}
	}
}
