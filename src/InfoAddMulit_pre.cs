/*
 * Shows a multiplier label during a mini-game and, at game end, tweens it toward a target point,
 * then plays a change sprite animation and calls back. Colour, scale and the change image's
 * position come from the GameData table. In Start, StayScoreLab copies the label's colour, scale
 * and position. F_Init and F_ChangeToValue put the same text on both labels.
 * F_EndGameStartAddMutil starts the tweens and stores the callback; MoveEnd stops them, shows the
 * change animation and fires the callback with an empty string.
 */
using UnityEngine;
using System.Collections;

public class InfoAddMulit_pre : ViewBase
{
    public UILabel AddMulit;
    public UILabel StayScoreLab;


    private Vector2 m_addMulitPos;
    private Hashtable m_gameInfo;

    public TweenPosition MoveTween;
    public TweenRotation RotationTween;
    public UISprite ChangeImg;
    public UISpriteAnimation ChangeAnim;
    private NetManager.RequestCallbackStringTable m_moveEndCallBack;

    private bool m_IF16_9 = false;
    private float m_ScenceWidth;
    private float m_ScenceHigh;
    private string m_ChangeRes = "OpenBox";

    void Start()
    {
        safeUseDB();
        m_gameInfo = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_NewMiniGameInfo.GameData;

        string[] tempCed;

        if (m_gameInfo.ContainsKey("MutilLabColor"))
        {
            // MutilLabColor holds 0-255 channels as "r,g,b", so "255,128,0" becomes (1, about 0.5,
            // 0).
            tempCed = m_gameInfo["MutilLabColor"].ToString().Split(',');
            float x = float.Parse(tempCed[0]) / 255.0F;
            float y = float.Parse(tempCed[1]) / 255.0F;
            float z = float.Parse(tempCed[2]) / 255.0F;
            AddMulit.color = new Color(x, y, z);
        }

        if (m_gameInfo.ContainsKey("MutilLabSize"))
        {
            tempCed = m_gameInfo["MutilLabSize"].ToString().Split(',');
            float x = float.Parse(tempCed[0]);
            float y = float.Parse(tempCed[1]);
            AddMulit.transform.localScale = new Vector3(x, y, 1);

        }

        // Runs after the label's colour and scale are set and before m_addMulitPos is captured. It
        // needs m_gameInfo already loaded.
        initPlayAnim();

        StayScoreLab.color = AddMulit.color;
        StayScoreLab.transform.localScale = AddMulit.transform.localScale;
        StayScoreLab.transform.localPosition = AddMulit.transform.localPosition;

        // Saved as the tween's start point, so each end-game move begins from the label's starting
        // spot.
        m_addMulitPos = new Vector2(AddMulit.transform.localPosition.x, AddMulit.transform.localPosition.y);
    }

    private string m_LastInfo = string.Empty;
    public void F_Init(string lastInfo)
    {
        m_LastInfo = lastInfo;
        ShowInfo();
    }

    public void F_ChangeToValue(string num)
    {
        m_LastInfo = num;
        ShowInfo();
    }

    private void ShowInfo()
    {
        AddMulit.text = m_LastInfo;

        StayScoreLab.text = m_LastInfo;
    }

    public void F_EndGameStartAddMutil(Vector2 moveTo,NetManager.RequestCallbackStringTable callback)
    {
        // The target is moved into this object's local space by subtracting its own position:
        // moveTo (300, 200) with this object at (100, 50) tweens to (200, 150).
        MoveTween.from.x = m_addMulitPos.x;
        MoveTween.from.y = m_addMulitPos.y;
        MoveTween.from.z = this.transform.localPosition.z;

        MoveTween.to.x = moveTo.x - transform.localPosition.x;
        MoveTween.to.y =  moveTo.y - transform.localPosition.y;
        MoveTween.to.z = transform.localPosition.z;

        MoveTween.enabled = true;
        RotationTween.enabled = true;
        StayScoreLab.enabled = true;
        m_moveEndCallBack = callback;
    }

    //移动结束
    void MoveEnd()
    {
        AddMulit.enabled = false;
        MoveTween.enabled = false;
        RotationTween.enabled = false;
        playChangeAnim();
        // The callback may be null; when set, it receives an empty string.
        if (m_moveEndCallBack != null)
        {
            m_moveEndCallBack(string.Empty);
        }

    }

    private void initPlayAnim()
    {
        m_ScenceWidth = m_ControlMgr.m_DBMgr.V_ScreenW;
        m_ScenceHigh = m_ControlMgr.m_DBMgr.V_ScreenH;

        // Aspect ratios up to 1.65 use ScoreLabPosA when it is present: 1280x800 (1.6) qualifies,
        // 1920x1080 (about 1.78) does not.
        if (m_ScenceWidth / m_ScenceHigh <= 1.65f)
        {
            m_IF16_9 = true;
        }

        // The change texture is looked up under m_ChangeRes in the current mission's resource
        // pack.
        string pickName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;

        Texture2D changeTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(pickName, m_ChangeRes);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageTexture(ChangeImg, changeTex);

        string[] posCutStr;
        if (m_gameInfo.ContainsKey("ScoreLabPosA"))
        {
            if (m_IF16_9)
            {
                posCutStr = m_gameInfo["ScoreLabPosA"].ToString().Split(',');
            }
            else
            {
                posCutStr = m_gameInfo["ScoreLabPos"].ToString().Split(',');
            }
        }
        else
        {
            // ScoreLabPos must exist whenever ScoreLabPosA is missing or the screen is wider than
            // 1.65.
            posCutStr = m_gameInfo["ScoreLabPos"].ToString().Split(',');
        }


        // The configured position is made relative to this object, the same way the end-game move
        // target is.
        float FreePosX = float.Parse(posCutStr[0]) - transform.localPosition.x;
        float FreePosY = float.Parse(posCutStr[1]) - transform.localPosition.y;

        ChangeImg.transform.localPosition = new Vector3(FreePosX, FreePosY, -1);
    }

    void playChangeAnim()
    {
        ChangeImg.enabled = true;
        ChangeAnim.enabled = true;
    }
}
