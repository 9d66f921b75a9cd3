/*
 * Builds a level-progress strip from the values that InitCountLevel stores, and Start reads those
 * values once to lay it out. Start first resolves the left and right reward icons. It tries the
 * prefab atlases, then loose "icon/" image files. It shrinks the background for each icon it
 * cannot find. It then picks one of four layouts from the number of levels between the two ends,
 * marks the player's slot and fills the level labels. InitCountLevel therefore has to run before
 * Start, because Start reads only the stored fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CountLevel_pre: ViewBase
{
    
    public UILabel                          TitleLab;
    
    /// <summary>
    /// Shifted 90 units left in Start when no image can be found for the left icon.
    /// </summary>
    public GameObject                       MoveLeftObj;
    public UISprite                         BackGround;
    public Transform                        BackGroundLine;
    public UISprite                         MoveUpLeft;
    public UISprite                         MoveUpRight;
    public GameObject                       MoveDown;
    
    /// <summary>
    /// Searched in array order; the first atlas whose sprite list contains the wanted name supplies
    /// the icon.
    /// </summary>
    public UIAtlas[]                        PrefabIconAtlas;
    public UISprite                         MissionIconLeft;
    public UISprite                         MissionIconRight;
    public Transform                        CloseBtn;

    public GameObject                       RightIcon;
    public GameObject                       Move;
    public GameObject                       MoveUp;
    public UILabel                          LabExp;
    public UILabel                          LabBonus;
    public UILabel                          LabBet;

    /// <summary>
    /// ObjMiddle holds the three optional middle nodes. LabLevel, EffForm and EffTo are indexed by
    /// slot: slot 0 is the left end, slots 1–3 are the middle nodes and LabLevel/EffForm slot 4 is
    /// the right end. ImgMiddle is indexed by the player's position, 0 to 3.
    /// </summary>
    public List<GameObject>                 ObjMiddle;
    public List<GameObject>                 EffForm;
    public List<GameObject>                 EffTo;
    public List<UISprite>                   ImgMiddle;
    public List<UILabel>                    LabLevel;
    
    /// <summary>
    /// Count of levels strictly between the two ends; only 0 to 3 have a layout, and any other
    /// value leaves every slot as it is in the prefab.
    /// </summary>
    private int                             m_MiddleCount;
    private int                             m_StartLevel;
    /// <summary>
    /// Offset of the player's level from the left end, used to choose which node gets the m_Btn
    /// sprite and which effects light up.
    /// </summary>
    private int                             m_NowLevelPos;

    /// <summary>
    /// Sprite name given to the node that marks the player's current position.
    /// </summary>
    private string                          m_Btn = "Btn";
    private string                          m_LeftName = string.Empty;
    private string                          m_RightName = string.Empty;

    /// <summary>
    /// Cleared in Start when the matching icon cannot be found, so the end-of-Start step can switch
    /// off that end's effect (EffForm[0] or EffForm[4]).
    /// </summary>
    private bool                            m_IfLeftEff = true;
    private bool                            m_IfRightEff = true;

    /// <summary>
    /// Selects the background height (228 when true, 261 when false). When true the whole view is
    /// shifted instead of the close button.
    /// </summary>
    private bool                            m_ifLevel = false;
    private int                             m_MyLevel = 0;       

    /// <summary>
    /// Stores the parameters only; nothing is laid out until Start. The title is formatted from
    /// string 60063 with the 1-based level, so MyLevel 6 shows 7.
    /// </summary>
    public void InitCountLevel(int MyLevel, int leftLevel, int rightLevel, string leftName, string rightName, string NextLevelExp, string NextLevelBonus, string NextLevelBet, bool IfLevel = false)
    {
        TitleLab.text = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(60063), MyLevel + 1);

        m_MyLevel = MyLevel;
        m_ifLevel = IfLevel;
        m_StartLevel = leftLevel;
        // Example: leftLevel 4 and rightLevel 8 give 8 - 4 - 1 = 3 middle levels (5, 6, 7). Equal
        // or adjacent ends give 0 or less.
        m_MiddleCount = rightLevel - leftLevel - 1;
        m_LeftName = leftName;
        m_RightName = rightName;
        
        LabExp.text = NextLevelExp;
        LabBonus.text = NextLevelBonus;
        LabBet.text = NextLevelBet;
    }

	// Use this for initialization
	void Start () 
    {
        safeUseDB();
         string m_label = string.Empty;

        m_IfLeftEff = true;
        m_IfRightEff = true;

        bool mIfSucc = false;
        // The first pass only checks whether any atlas has the sprite. The second pass assigns the
        // first atlas that has it, so with duplicates the earlier atlas wins.
        for (int i = 0; i < PrefabIconAtlas.Length; ++i)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_LeftName))
            {
                mIfSucc = true;
            }
        }
        if (mIfSucc)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; ++i)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_LeftName))
                {
                    MissionIconLeft.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIconLeft.spriteName = m_LeftName;
        }
        else
        {
            // Fallback order when no atlas has the sprite: "icon/<name>.png", then
            // "icon/<name>Come.png", loaded from the resource pack into the "AllPngWH" atlas.
            m_label = "icon/" + m_LeftName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_label))
            {
                Texture2D mtempTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_label);
                if (m_ifLevel)
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, m_label, mtempTex, "AllPngWH", "icon");
                }
                else
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, m_label, mtempTex, "AllPngWH", "icon");
                }
            }
            else
            {
                m_label = "icon/" + m_LeftName + "Come.png";
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_label))
                {
                    Texture2D mtempTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_label);
                    if (m_ifLevel)
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, m_label, mtempTex, "AllPngWH", "icon");
                    }
                    else
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconLeft, m_label, mtempTex, "AllPngWH", "icon");
                    }
                }
                else
                {
                    // With no image at all, the icon is hidden and the strip's left part moves 90
                    // units left. The background loses 90 units of width and gets the fixed height
                    // for the current mode.
                    MissionIconLeft.enabled = false;
                    MoveLeftObj.transform.localPosition = new Vector3(MoveLeftObj.transform.localPosition.x - 90, MoveLeftObj.transform.localPosition.y, MoveLeftObj.transform.localPosition.z);
                    m_IfLeftEff = false;

                    if (m_ifLevel)
                    {
                        BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90, 228, 1);
                    }
                    else
                    {
                        CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x - 90, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
                        BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90, 261, 1);
                    }
                }
            }
        }

        // Applied whichever path was taken, so atlas sprites and loaded images both end up 180 by
        // 180.
        MissionIconLeft.transform.localScale = new Vector3(180, 180, 1);

        mIfSucc = false;
        for (int i = 0; i < PrefabIconAtlas.Length; ++i)
        {
            if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_RightName))
            {
                mIfSucc = true;
            }
        }
        if (mIfSucc)
        {
            for (int i = 0; i < PrefabIconAtlas.Length; ++i)
            {
                if (PrefabIconAtlas[i].GetListOfSprites().Contains(m_RightName))
                {
                    MissionIconRight.atlas = PrefabIconAtlas[i];
                    break;
                }
            }
            MissionIconRight.spriteName = m_RightName;
        }
        else
        {
            m_label = "icon/" + m_RightName + ".png";
            if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_label))
            {
                Texture2D mtempTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_label);
                if (m_ifLevel)
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, m_label, mtempTex, "AllPngWH", "icon");
                }
                else
                {
                    m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, m_label, mtempTex, "AllPngWH", "icon");
                }
            }
            else
            {
                m_label = "icon/" + m_RightName + "Come.png";
                if (m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(m_label))
                {
                    Texture2D mtempTex = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(m_label);
                    if (m_ifLevel)
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, m_label, mtempTex, "AllPngWH", "icon");
                    }
                    else
                    {
                        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(MissionIconRight, m_label, mtempTex, "AllPngWH", "icon");
                    }
                
                }
                else
                {
                    // Mirrors the left-side fallback, but the right icon object itself is not
                    // moved; only the background and the close button are adjusted.
                    MissionIconRight.enabled = false;
                    m_IfRightEff = false;
                    if (m_ifLevel)
                    {
                    BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90, 228, 1);
                    }
                    else
                    {
                        BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x - 90, 261, 1);
                        CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x - 90, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
                    }
                }
            
            }
        }

        MissionIconRight.transform.localScale = new Vector3(180, 180, 1);

        // Example: m_StartLevel 4 and m_MyLevel 6 give position 2. A player level outside the
        // range matches no position branch, so no node is marked.
        m_NowLevelPos = m_MyLevel - m_StartLevel;
        // Layout with the two ends only: all middle nodes are hidden, the labels read start and
        // start + 1, and both end effects are switched on.
        if (m_MiddleCount == 0) //在一处
        {
            ObjMiddle[0].SetActive(false);
            ObjMiddle[1].SetActive(false);
            ObjMiddle[2].SetActive(false);

            ImgMiddle[0].spriteName = m_Btn;
            EffForm[0].SetActive(true);
            EffForm[4].SetActive(true);
            LabLevel[0].text = m_StartLevel.ToString("n0");
            LabLevel[4].text = (m_StartLevel+1).ToString("n0");
            // MoveDown is pushed 150 units right whenever the player sits at the last position
            // (position equal to m_MiddleCount), as in the other layouts.
            MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);

            // In level mode the whole view is moved right, by 100 units here and in the one-node
            // layout, 50 units in the two-node layout and not at all in the three-node layout.
            if (m_ifLevel)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 100, transform.localPosition.y, transform.localPosition.z);
            }
        }
        else if (m_MiddleCount == 1)
        {
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(false);
            ObjMiddle[2].SetActive(false);

            // In every layout, position p lights EffForm[p] and the next slot's EffForm, plus
            // EffTo[p]. When p is the last position, the next slot is the right end, EffForm[4].
            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                // With one middle node, LabLevel[2] and [3] are not set here; the right end label
                // shows start + 2.
                LabLevel[4].text = (m_StartLevel + 2).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                // At the last position the up marker switches from the left sprite to the right
                // one.
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;

                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[1].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 2).ToString("n0");
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }

            if (m_ifLevel)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 100, transform.localPosition.y, transform.localPosition.z);
            }
			 
        }
        else if (m_MiddleCount == 2)
        {
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(true);
            ObjMiddle[2].SetActive(false);

            if (m_ifLevel)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 50, transform.localPosition.y, transform.localPosition.z);
                // The background grows by 100 units for each middle node beyond the first. The
                // connecting line is set to 510 wide here and 610 for three nodes, and the right
                // icon moves to match.
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 100, 228, 1);
            }
            else
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 100, 261, 1);
                CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x + 100, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
            }
            BackGroundLine.localScale = new Vector3(510, 3, 1);
            BackGroundLine.localPosition = new Vector3(BackGroundLine.localPosition.x + 50, BackGroundLine.localPosition.y, BackGroundLine.localPosition.z);
            RightIcon.transform.localPosition = new Vector3(100, 0, 0);

            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[2].SetActive(true);
                EffTo[1].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");
                // Move is placed at a fixed x of 100 for position 1 here. In the three-node layout
                // it is at 100 for position 1 and 200 for positions 2 and 3.
                Move.transform.localPosition = new Vector3(100, 0, 0);
            }
            else if (m_NowLevelPos == 2)
            {
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;

                ImgMiddle[2].spriteName = m_Btn;
                EffForm[2].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[2].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 3).ToString("n0");
                Move.transform.localPosition = new Vector3(100, 0, 0);
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }
            
        }
        else if (m_MiddleCount == 3)
        {
            ObjMiddle[0].SetActive(true);
            ObjMiddle[1].SetActive(true);
            ObjMiddle[2].SetActive(true);

            if (m_ifLevel)
            {
                // Three nodes: the background grows by 200 units and the close button moves 200
                // units in the non-level mode.
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 200, 228, 1);
            }
            else
            {
                BackGround.transform.localScale = new Vector3(BackGround.transform.localScale.x + 200, 261, 1);
                CloseBtn.localPosition = new Vector3(CloseBtn.localPosition.x + 200, CloseBtn.localPosition.y, CloseBtn.localPosition.z);
            }
            BackGroundLine.localScale = new Vector3(610, 3, 1);
            BackGroundLine.localPosition = new Vector3(BackGroundLine.localPosition.x + 100, BackGroundLine.localPosition.y, BackGroundLine.localPosition.z);
            RightIcon.transform.localPosition = new Vector3(200, 0, 0);

            if (m_NowLevelPos == 0)
            {
                ImgMiddle[0].spriteName = m_Btn;
                EffForm[0].SetActive(true);
                EffForm[1].SetActive(true);
                EffTo[0].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
            }
            else if (m_NowLevelPos == 1)
            {
                ImgMiddle[1].spriteName = m_Btn;
                EffForm[1].SetActive(true);
                EffForm[2].SetActive(true);
                EffTo[1].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
                Move.transform.localPosition = new Vector3(100, 0, 0);
            }
            else if (m_NowLevelPos == 2)
            {
                ImgMiddle[2].spriteName = m_Btn;
                EffForm[2].SetActive(true);
                EffForm[3].SetActive(true);
                EffTo[2].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
                Move.transform.localPosition = new Vector3(200, 0, 0);
            }
            else if (m_NowLevelPos == 3)
            {
                MoveUpLeft.enabled = false;
                MoveUpRight.enabled = true;

                ImgMiddle[3].spriteName = m_Btn;
                EffForm[3].SetActive(true);
                EffForm[4].SetActive(true);
                EffTo[3].SetActive(true);
                LabLevel[0].text = m_StartLevel.ToString("n0");
                LabLevel[1].text = (m_StartLevel + 1).ToString("n0");
                LabLevel[2].text = (m_StartLevel + 2).ToString("n0");
                LabLevel[3].text = (m_StartLevel + 3).ToString("n0");
                LabLevel[4].text = (m_StartLevel + 4).ToString("n0");
                Move.transform.localPosition = new Vector3(200, 0, 0);
                MoveDown.transform.localPosition = new Vector3(MoveDown.transform.localPosition.x + 150, MoveDown.transform.localPosition.y, MoveDown.transform.localPosition.z);
            }
        }

        // Runs after the layout branch so that it can turn off an end effect the branch just
        // switched on. In level mode each missing icon also moves the view 45 units right.
        if (m_IfLeftEff == false)
        {
            EffForm[0].SetActive(false);
            if (m_ifLevel)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 45, transform.localPosition.y, transform.localPosition.z);
            }
        }
        if (m_IfRightEff == false)
        {
            EffForm[4].SetActive(false);
            if (m_ifLevel)
            {
                transform.localPosition = new Vector3(transform.localPosition.x + 45, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }

    private void OnClickClose()
    {
        // Passes the close request to the parent; DontRequireReceiver keeps SendMessage from
        // logging an error if no parent component handles it.
        transform.parent.SendMessage("OnClickClose", SendMessageOptions.DontRequireReceiver);
    }
}
