/*
 * Runs a pick-a-tile mini game. Each click reveals the next multiplier from
 * slotsDB.TopCollectMinigame on the clicked tile and lights one marker in the matching x2, x3 or
 * x5 row. The first row to reach three markers ends the game: the unpicked tiles are revealed, the
 * scale tween plays back, and the object is destroyed after 2.2 seconds. OnDestroy then sends the
 * reward coins, reports Cancel and opens the MoveBarWinStep alert. Every texture is looked up in a
 * resource pack named after the current mission.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveBarMniGame_pre : ViewBase, AlertHandler, EventHandler
{

	/// <summary>
	/// Main[i] is a clickable tile and Multiple[i] is its reveal sprite. OnClickGoto expects a
	/// tile's name to be "Icon" followed by its 1-based index.
	/// </summary>
	public GameObject[] Main;
	/// <summary>
	/// Three rows: index 0 for x2, 1 for x3 and 2 for x5. Each row has marker children named "1" to
	/// "3".
	/// </summary>
	public GameObject[] Title;
	public GameObject[] Multiple;
	public UISprite BG;
	public UISprite x5bgBG;
	public UISprite x3bgBG;
    public UISprite x2bgBG;
    public UILabel WinNumLab;
    /// <summary>
    /// 0-based indices of the tiles already picked. GameEnd skips these.
    /// </summary>
    List<int> HasOpen = new List<int>();
    /// <summary>
    /// Each row counter names the next marker child to show. Starting at 1, it reaches 4 after
    /// three markers, which ends the game.
    /// </summary>
    int red = 1;
    int green = 1;
    int bule = 1;
    /// <summary>
    /// Number of picks so far, which is also the index of the next value in TopCollectMinigame.
    /// </summary>
    int Num = 0;

    void Start()
    {
        safeUseDB();
        InitBG();
        for (int i = 0; i < Multiple.Length; i++)
        {
            // Names each reveal sprite's object after its list value, for example "x3".
            // TopCollectMinigame must have at least as many entries as Multiple.
            Multiple[i].GetComponent<UISprite>().name = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[i];
        }
        // Formatted with group separators, for example 12500 becomes $12,500 in an English
        // culture.
        WinNumLab.text = "$"+m_ControlMgr.m_DBMgr.m_slotsDB.OnlyRewardCoins.ToString("n0");
    }

    private void InitBG()
    {
        //根据传入的地图视频文件名来设定地图资源
        string MapResName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string ResKeyStr1 = "MiniGamebg";
        // MakePixelPerfect resizes BG and each tile to its new texture's size.
        Texture2D CurTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MapResName, ResKeyStr1);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(BG, ResKeyStr1, CurTexture, "AllPngWH", string.Empty);
        BG.MakePixelPerfect();

        string ResKeyStr4 = "x2bg";
        CurTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MapResName, ResKeyStr4);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(x2bgBG, ResKeyStr4, CurTexture, "AllPngWH", string.Empty);

        string ResKeyStr3 = "x3bg";
        CurTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MapResName, ResKeyStr3);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(x3bgBG, ResKeyStr3, CurTexture, "AllPngWH", string.Empty);

        string ResKeyStr2 = "x5bg";
        CurTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MapResName, ResKeyStr2);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(x5bgBG, ResKeyStr2, CurTexture, "AllPngWH", string.Empty);


        string ResKeyStr5 = "MiniGameIcon";
        CurTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MapResName, ResKeyStr5);
        for (int i = 0; i < Main.Length; i++)
        {
            m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Main[i].GetComponent<UISprite>(), ResKeyStr5, CurTexture, "AllPngWH", string.Empty);
            Main[i].GetComponent<UISprite>().MakePixelPerfect();
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {

    }

    public void F_ShowAlert(string Parameter)
    {

    }


    void Update()
    {
        // Runs every frame while the mini game exists, hiding all of MoveBarObj's collect sprites.
        MoveBar_pre move = GameObject.Find("MoveBarObj").GetComponent<MoveBar_pre>();
        for (int i = 0; i < move.SpriteCollects.Length; i++)
        {
            move.SpriteCollects[i].SetActive(false);
        }
    }


    void OnClickGoto(GameObject indexObj)
    {
        // The collider is disabled first, so the same tile cannot be picked twice.
        indexObj.GetComponent<BoxCollider>().enabled = false;
        int num = int.Parse(indexObj.name.Replace("Icon",""));
        HasOpen.Add(num - 1);
        
        // The value comes from the pick count, not from which tile was clicked, so values are
        // dealt in list order. For example, the second click always shows TopCollectMinigame[1].
        string ResKeyStr5 = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[Num];
        string MapResName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        //根据传入的地图视频文件名来设定地图资源
        Texture2D CurTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MapResName, ResKeyStr5);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Multiple[num - 1].GetComponent<UISprite>(), ResKeyStr5, CurTexture, "AllPngWH", string.Empty);
        Multiple[num - 1].GetComponent<UISprite>().MakePixelPerfect();
        Multiple[num - 1].SetActive(true);
        indexObj.GetComponent<TweenAlpha>().enabled = true;
        // Only x2, x3 and x5 advance a row. Any other value is revealed but ends nothing.
        switch (ResKeyStr5)
        {
            case "x2":
				Title[0].transform.FindChild(bule.ToString()).gameObject.SetActive(true);
                bule++;
                if (bule == 4)
                {
                    GameEnd();
                }
                break;
            case "x3":
                Title[1].transform.FindChild(green.ToString()).gameObject.SetActive(true);
                green++;
                if (green == 4)
                {
                    GameEnd();
                }
                break;
            case "x5":
				Title[2].transform.FindChild(red.ToString()).gameObject.SetActive(true);
                red++;
                if (red == 4)
                {
                    GameEnd();
                }
                break;

        }

        Num++;
    }

    //收尾判断
    private void GameEnd()
    {
        string MapResName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        string ResKeyStr5 = string.Empty;
        // The current pick has not yet advanced Num, so the unused values start at Num + 1.
        int next = Num + 1;
        // Every tile that was not picked is revealed with the next unused value in sequence and
        // locked against further clicks.
        for (int i = 0; i < Multiple.Length; i++)
        {
            if (!HasOpen.Contains(i))
            {
                ResKeyStr5 = "x" + m_ControlMgr.m_DBMgr.m_slotsDB.TopCollectMinigame[next++];
                //根据传入的地图视频文件名来设定地图资源
                Texture2D CurTexture = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MapResName, ResKeyStr5);
                m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(Multiple[i].GetComponent<UISprite>(), ResKeyStr5, CurTexture, "AllPngWH", string.Empty);
                Multiple[i].GetComponent<UISprite>().MakePixelPerfect();
                Main[i].GetComponent<BoxCollider>().enabled = false;
                Main[i].GetComponent<TweenAlpha>().enabled = true;
                Multiple[i].SetActive(true);
            }
        }
        HasOpen.Clear();
        // The scale tween plays in reverse. Destroying the object after 2.2 seconds triggers
        // OnDestroy, which closes the alert.
        GetComponent<TweenScale>().Play(false);
        GameObject.Destroy(this.gameObject, 2.2f);
    }

    private void OnDestroy()
    {
        // Sends slotsDB.RewardCoins as an AddCoin event, then reports Cancel and opens the
        // win-step alert with "5".
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.AddCoin, m_ControlMgr.m_DBMgr.m_slotsDB.RewardCoins.ToString(),null);
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.Cancel, string.Empty, string.Empty);
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.MoveBarWinStep, "5", null,string.Empty,true);
    }
}
