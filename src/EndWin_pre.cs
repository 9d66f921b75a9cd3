/*
 * Builds and shows an end-of-round result window from values in the redouble game-position record.
 * At start it places the window, button, info image and total-score label, then sizes the button's
 * collider to match the button sprite. If a light sprite name is configured, it loads that light
 * from the current mission's resource pack, and Update then spins it each frame. A bonus sound
 * plays when the effects setting is non-zero.
 */
using UnityEngine;

public class EndWin_pre : ViewBase
{
    public BoxCollider EndBtn;

    public UISprite ImgEndBtn;

    public UISprite ImgEndWin;

    public UILabel LabAllScore;

    public UISprite EndLight;

    private Vector2 m_winPos;

    private Vector2 m_endBtn;

    private Vector2 m_ImgEndWin;

    private Vector2 m_allScorePos;

    /// <summary>
    /// Filled from the button sprite's scale after MakePixelPerfect, then copied into the
    /// collider's size.
    /// </summary>
    private Vector3 m_BtnImgSize;

    private bool m_IfEndLight = false;

    public AudioClip BonusSound;


    void Start()
    {
        safeUseDB();

        // Must run before SetBtnSize, because m_BtnImgSize is only filled in here; swapping the
        // calls would leave the collider at a zero size.
        SetImgSizeAndPos();
        SetBtnSize();
        if (m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight != string.Empty)
        {
            InitLight();
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(BonusSound, false);
        }
    }

    private void Update()
    {
        if (m_IfEndLight)
        {
            // Spins about the sprite's own position on the screen-facing z axis at 20 degrees per
            // second, for example one full turn every 18 seconds.
            EndLight.transform.RotateAround(EndLight.transform.position, Vector3.forward, 20 * Time.deltaTime);
        }
    }

    private void InitLight()
    {
        EndLight.gameObject.SetActive(true);
        m_IfEndLight = true;
        string MissionName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
        // The texture is looked up in the pack named after the current mission, using the
        // configured light name as the entry name.
        UnityEngine.Texture2D ResPackBgtex2 = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(MissionName, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight);
        m_ControlMgr.m_AtlasMgr.F_ChangeImageAtlasFromResPack(EndLight, m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.EndLight, ResPackBgtex2);
        EndLight.transform.localScale = new Vector3(820,820);
    }

    void SetBtnSize()
    {
        EndBtn.size = m_BtnImgSize;
    }
    void SetImgSizeAndPos()
    {

        m_winPos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endWinPos;
        m_endBtn = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endBtnPos;
        m_ImgEndWin = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endInfoPos;
        m_allScorePos = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetGamePos.endScorePos;

        // Only x and y come from the stored positions; each object keeps its own z, so its depth
        // order is left as it was.
        this.transform.localPosition = new Vector3(m_winPos.x,m_winPos.y,this.transform.localPosition.z) ;
        EndBtn.transform.localPosition = new Vector3(m_endBtn.x,m_endBtn.y,EndBtn.transform.localPosition.z);


        ImgEndBtn.spriteName = "endBtn";
        ImgEndBtn.MakePixelPerfect();
        m_BtnImgSize = ImgEndBtn.transform.localScale;

        ImgEndWin.transform.localPosition = new Vector3(m_ImgEndWin.x,m_ImgEndWin.y,ImgEndWin.transform.localPosition.z);
        ImgEndWin.spriteName = "endWin";

        LabAllScore.transform.localPosition = new Vector3(m_allScorePos.x, m_allScorePos.y, LabAllScore.transform.localPosition.z);
        // The "n0" format groups thousands and drops decimals in the current culture, for example
        // 1234567 becomes "1,234,567" under en-US.
        LabAllScore.text = m_ControlMgr.m_DBMgr.m_RedoubleDB.V_GetAllReward.ToString("n0");


    }

}
