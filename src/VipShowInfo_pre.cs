/*
 * Shows the player-info dialog, with a personal-stats page, a VIP progress page and a VIP level-up
 * panel, and lets the player pick an avatar from paged icon slots. Start reads the VIP and level
 * databases once and fills every label. The avatar picker is opened by OnClickChangeIcon, which
 * turns on per-frame swipe polling in Update. Swipes or buttons move between pages, and a click
 * marks one slot with a frame. On close, the selection is applied to HeadIcon, saved to
 * PlayerPrefs and posted to the server. Closing the dialog always goes through OnClickClose, which
 * reports the alert result.
 */
using UnityEngine;
using System.Collections;
using Facebook;

public class VipShowInfo_pre : ViewBase, AlertHandler, EventHandler
{
    public GameObject ChangeIconObj;
    public GameObject ChooseObj;
    public UILabel PageNum;
    public GameObject PageObj;

    // 头像
    public UITexture HeadIcon;//头像
    public GameObject InformationObj;
    public GameObject VipObj;
    public GameObject PersonalObj;
    public GameObject VipLvUp;
    public UISprite HideVip;
    public UISprite HidePersonal;

    public UILabel startDate;
    public UILabel coins;
    public UILabel spins;
    public UILabel wins;
    public UILabel gw;
    public UILabel htw;
    public UILabel VipLv;

    public GameObject FBButton;//FBbutton
    public UILabel FBCoins;//FBcoins的文本

    //当前VIPlv
    public UILabel NowVipLv;
    //下一级VIPlv
    public UILabel NextVipLv;
    //当前vip经验/下级vip经验
    public UILabel VipExpProg;
    //当前vip经验进度条
    public UISlider VipExpSlider;
    //距离下级需要经验
    public UILabel NeedExp;
    //Vip特权的描述 标题
    public UILabel Title1;
    //Vip当前等级
    public UILabel TitleNow;
    //Vip下级等级
    public UILabel TitleNext;
    //vip特权第一条描述
    public UILabel vipDesc1;
    //vip特权第一条现在的
    public UILabel vipNow1;
    //vip特权第一条下级的
    public UILabel vipNext1;
    //vip特权第二条描述
    public UILabel vipDesc2;
    //vip特权第二条现在的
    public UILabel vipNow2;
    //vip特权第二条下级的
    public UILabel vipNext2;
    //vip特权第三条描述
    public UILabel vipDesc3;
    //vip特权第三条现在的
    public UILabel vipNow3;
    //vip特权第三条下级的
    public UILabel vipNext3;
    //vip特权第四条描述
    public UILabel vipDesc4;
    //vip特权第四条现在的
    public UILabel vipNow4;
    //vip特权第四条下级的
    public UILabel vipNext4;

    public UILabel VipUp_Lv;
    public UILabel VipUp_TitleDesc;
    public UILabel VipUp_TitleNow;
    public UILabel VipUp_Desc1;
    public UILabel VipUp_Desc2;
    public UILabel VipUp_Desc3;
    public UILabel VipUp_Desc4;
    public UILabel VipUp_Now1;
    public UILabel VipUp_Now2;
    public UILabel VipUp_Now3;
    public UILabel VipUp_Now4;

    /// <summary>
    /// Ten visible icon slots; slot i on page p shows the resource named i + p*10.
    /// </summary>
    public UITexture[] IconArr = new UITexture[10];

    /// <summary>
    /// Local cache path of the downloaded Facebook profile picture, used as icon index 0 when
    /// logged in.
    /// </summary>
    private string PathFile = "PlayerIcon/FBIcon.png";

    /// <summary>
    /// Set from the alert parameter in F_ShowAlert and read in Start to choose between the level-up
    /// panel and the normal pages.
    /// </summary>
    bool m_IsLvUp = false;
    ScenceView ScenceViewObj;

    #region slideUpdate

    private Vector2 lastPos;
    private Vector2 currentPos;
    //滑动的方向
    private enum slideVector
    {
        nullVector,
        left,
        right,
    }
    /// <summary>
    /// Direction of the last page turn caused by a swipe; a second swipe in the same direction is
    /// ignored until one goes the other way.
    /// </summary>
    private slideVector currentVector = slideVector.nullVector;
    private slideVector lastVector = slideVector.nullVector;
    private float timer = 0f;
    /// <summary>
    /// Seconds between swipe samples, so drag distance is measured over intervals of at least this
    /// length rather than single frames.
    /// </summary>
    public float offsetTime = 0.1f;

    #endregion

    //翻页音效
    public AudioClip huadong;

    private void Update()
    {
        // Swipe polling runs only while the icon picker is open.
        if (beginChangeIcon)
            TestTouchChoose();

    }

    /// <summary>
    /// 点击vip延用方法
    /// </summary>
    private void OnClickVip()
    {
        if (!HideVip.enabled)
        {
            HideVip.enabled = true;
            HidePersonal.enabled = false;
            PersonalObj.SetActive(false);

            VipObj.SetActive(true);
        }
    }
    /// <summary>
    /// 点击个人信息延用方法
    /// </summary>
    private void OnClickPersonal()
    {
        //个人信息
        if (!HidePersonal.enabled)
        {
            HidePersonal.enabled = true;
            HideVip.enabled = false;

            PersonalObj.SetActive(true);
            VipObj.SetActive(false);

        }
        //改頭像的位置检索
        page = 0;
        InfoIcon();
        // Cached so ChangeIcon and ChangeFBIcon can toggle the scene's coin icon; it stays null if
        // no "Camera" with a ScenceView exists.
        if (GameObject.Find("Camera") && GameObject.Find("Camera").GetComponent<ScenceView>())
            ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
    }

    private bool beginChangeIcon = false;
    private int maxPage = 2;
    private int page = 0;

    int ChooseIconNum = -1;
    private GameObject ChooseKuangObj;

    /// <summary>
    /// Samples the pointer every offsetTime seconds while held, and compares x positions with a
    /// 10-pixel dead zone. Moving left turns to the previous page and moving right turns to the
    /// next.
    /// </summary>
    void TestTouchChoose()
    {
        if (Input.GetMouseButtonDown(0))
        {
            lastPos = Input.mousePosition;
            currentPos = Input.mousePosition;
            timer = 0;
        }
        if (Input.GetMouseButton(0))
        {
            currentPos = Input.mousePosition;
            timer += Time.deltaTime;
            if (timer > offsetTime)
            {
                if (currentPos.x < lastPos.x - 10)
                {
                    // Returning here leaves lastPos and timer unchanged, so the comparison keeps
                    // growing from the old sample point.
                    if (currentVector == slideVector.left)
                        return;
                    lastVector = slideVector.left;
                    currentVector = slideVector.left;
                    OnClickUpIcon();
                }
                if (currentPos.x > lastPos.x + 10)
                {
                    if (currentVector == slideVector.right)
                        return;
                    lastVector = slideVector.right;
                    currentVector = slideVector.right;
                    OnClickNextIcon();
                }
                lastPos = currentPos;
                timer = 0;
            }

        }
    }

    private void OnClickIcon0()
    {
        ChooseIconNum = 0;
        ChooseKuang();
    }
    private void OnClickIcon1()
    {
        ChooseIconNum = 1;
        ChooseKuang();
    }
    private void OnClickIcon2()
    {
        ChooseIconNum = 2;
        ChooseKuang();
    }
    private void OnClickIcon3()
    {
        ChooseIconNum = 3;
        ChooseKuang();
    }
    private void OnClickIcon4()
    {
        ChooseIconNum = 4;
        ChooseKuang();
    }
    private void OnClickIcon5()
    {
        ChooseIconNum = 5;
        ChooseKuang();
    }
    private void OnClickIcon6()
    {
        ChooseIconNum = 6;
        ChooseKuang();
    }
    private void OnClickIcon7()
    {
        ChooseIconNum = 7;
        ChooseKuang();
    }
    private void OnClickIcon8()
    {
        ChooseIconNum = 8;
        ChooseKuang();
    }
    private void OnClickIcon9()
    {
        ChooseIconNum = 9;
        ChooseKuang();
    }
    /// <summary>
    /// Keeps at most one selection frame by destroying the previous one before it parents a new
    /// copy of ChooseObj at the centre of the chosen slot's parent.
    /// </summary>
    private void ChooseKuang()
    {
        if (ChooseKuangObj != null)
        {
            Destroy(ChooseKuangObj);
            ChooseKuangObj = null;
        }
        ChooseKuangObj = Instantiate(ChooseObj) as GameObject;
        ChooseKuangObj.transform.parent = IconArr[ChooseIconNum].transform.parent;
        ChooseKuangObj.transform.localScale = Vector3.one;
        ChooseKuangObj.transform.localPosition = Vector3.zero;
    }

    private void OnClickNextIcon()
    {
        // With maxPage 2 the pages are 0 and 1, so this stops on page 1.
        if (page == maxPage - 1)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(huadong, false);
        page++;
        InfoIcon();
    }

    //点击上一个icon 页数
    private void OnClickUpIcon()
    {
        if (page == 0)
        {
            return;
        }
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(huadong, false);
        page--;
        InfoIcon();
    }
   


    /// <summary>
    /// Loads the ten textures for the current page, e.g. page 1 fills slots with "Icon/10" to
    /// "Icon/19". Index 0 on page 0 uses the cached Facebook picture when the player is logged in
    /// and the file exists. It then clears any selection, because the same slot number would now
    /// mean a different icon.
    /// </summary>
    private void InfoIcon()
    {
        for (int i = 0; i < 10; i++)
        {
            string PrefabName;
            int iconIndex = i + page * 10;
            PrefabName = iconIndex.ToString();
            if (PrefabName == "0" && m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin && m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(PathFile))
            {
                IconArr[0].material.mainTexture = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(PathFile);
            }
            else
            {
                IconArr[i].material.mainTexture = Resources.Load("Icon/" + PrefabName) as Texture2D;
            }

        }
        PageNum.text = (page + 1).ToString() + "/" + maxPage.ToString();
        // Turning the page object off and on runs its disable and enable handlers after the
        // textures change.
        PageObj.SetActive(false);
        PageObj.SetActive(true);
        if (ChooseKuangObj != null)
        {
            Destroy(ChooseKuangObj);
            ChooseKuangObj = null;
            ChooseIconNum = -1;
        }
    }

    /// <summary>
    /// 点击FB事件
    /// </summary>
    private void OnClickFb()
    {
        m_ControlMgr.m_FbHelper.FB_CallFBLogin(null);
    }

    #region 头像编辑

    private void OnClickChangeIcon()
    {
        ChooseIconNum = -1;
        ChangeIconObj.SetActive(true);
        beginChangeIcon = true;
    }
    /// <summary>
    /// SetIcon runs before page is reset to 0 because it combines ChooseIconNum with the page to
    /// get the icon index.
    /// </summary>
    private void OnClickChangeIconClose()
    {
        if (ChooseIconNum != -1)
        {
            SetIcon();
        }
        ChangeIconObj.SetActive(false);
        page = 0;
        InfoIcon();
        beginChangeIcon = false;

    }

    /// <summary>
    /// Slot 0 on page 0 is the Facebook or default avatar and goes through SetInfo. Any other slot
    /// loads its numbered resource, e.g. slot 4 on page 1 loads "13". The same index is then sent
    /// to the server.
    /// </summary>
    private void SetIcon()
    {
        //第一张图片是FB
        if (ChooseIconNum == 0 && page == 0)
        {
            SetInfo();
        }
        else //其他图片
        {
            ChangeIcon((ChooseIconNum + page * 10).ToString());
        }
        SendChooseIconNum();
    }
    private void SendChooseIconNum()
    {
        Hashtable retval = new Hashtable();
        // The server receives the absolute icon index, so the Facebook avatar is sent as 0.
        retval["avatar"] = ChooseIconNum + page * 10;
        m_ControlMgr.m_WebHelper.F_PostInfoGetResult("updateAvatar", retval, null, false);
    }

    /// <summary>
    /// 头像设置
    /// </summary>
    private void SetInfo()
    {
        if (m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            if (!m_ControlMgr.m_ResHelper.F_IsExitsFileInRes(PathFile))
            {
                ChangeIcon("0");
                FB.API(FaceBookHelper.GetPictureURL(m_ControlMgr.m_DBMgr.m_LvDB.InformationFBID, 512, 512, null), HttpMethod.GET, Picture_Callback, null);
            }
            else
            {
                ChangeFBIcon();
            }
        }
        else
        {
            ChangeIcon("0");
        }
    }
    void Picture_Callback(FBResult result)
    {
        // On a failed download the default icon stays in place, so HeadIcon never holds a blank
        // texture.
        if (result.Error != null)
        {
            Debug.LogError("头像获取失败，错误信息为：" + result.Error);

            ChangeIcon("0");
            return;
        }

        // The view may be destroyed before the request returns; the picture is then neither saved
        // nor shown.
        if (HeadIcon == null)
            return;

        m_ControlMgr.m_ResHelper.F_SaveImgFromTexture(PathFile, result.Texture);
        ChangeFBIcon();
    }

    public void ChangeFBIcon()
    {
        Texture2D t = m_ControlMgr.m_ResHelper.F_LoadImgFromResFile(PathFile);
        HeadIcon.material.mainTexture = t;
        HeadIcon.transform.localScale = new Vector3(185, 185, 1);
        HeadIcon.gameObject.SetActive(false);
        HeadIcon.gameObject.SetActive(true);
        if (ScenceViewObj != null)
            ScenceViewObj.CoinsIconOpen(false);
        // The Facebook avatar is stored under the same value as the default icon, "0".
        PlayerPrefs.SetString("PlayIconNum", "0");
        PlayerPrefs.Save();
        Debug.Log("头像加载完成");
    }

    public void ChangeIcon(string PrefabName)
    {
        // An icon name with no resource keeps the current texture, but the name is still saved to
        // PlayerPrefs below.
        if (Resources.Load("Icon/" + PrefabName) != null)
            HeadIcon.material.mainTexture = Resources.Load("Icon/" + PrefabName) as Texture2D;
        HeadIcon.transform.localScale = new Vector3(185, 185, 1);
        HeadIcon.gameObject.SetActive(false);
        HeadIcon.gameObject.SetActive(true);
        if (ScenceViewObj != null)
        {
            // The scene's coin icon is shown only for the default icon "0" and hidden for any
            // other icon or the Facebook picture.
            if(PrefabName == "0")
                ScenceViewObj.CoinsIconOpen(true);
            else
                ScenceViewObj.CoinsIconOpen(false);
        }
        PlayerPrefs.SetString("PlayIconNum", PrefabName);
        PlayerPrefs.Save();
        Debug.Log("头像加载完成");
    }

    #endregion

    public void F_ShowAlert(string Parameter)
    {
        if (Parameter == "1")
            m_IsLvUp = true;
        else
            m_IsLvUp = false;
    }

    public void F_ClosedAlert()
    {
        safeUseDB();
        OnClickClose();
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.EscCloseAlert)
        {
            OnClickClose();
        }
    }

    void Start()
    {
        safeUseDB();

        RegisterEventHandle(EM_GAMEEVENT.EscCloseAlert, this);

        if (m_IsLvUp)
        {
            VipLvUp.SetActive(true);
            SetVipInfo(0);
        }
        else
        {
            // A level below 0 means no VIP level yet, so the display is shifted up by one: level
            // -1 shows as 0 with 1 as the next level.
            if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv < 0)
            {
                InformationObj.SetActive(true);
                SetVipInfo(1);
            }
            else
            {
                InformationObj.SetActive(true);
                SetVipInfo(0);
            }
            SetPersonal();
            OnClickPersonal();
        }
    }
    /// <summary>
    /// 個人簿抬頭
    /// </summary>
    private void SetPersonal()
    {
        // Keeps only the text before the first space, i.e. the date part of a date-time string.
        startDate.text = m_ControlMgr.m_DBMgr.m_LvDB.InformationStartDate.Split(' ')[0];
        // Stored as strings; "n0" adds group separators with no decimals, e.g. "1234567" becomes
        // "1,234,567" in an English culture.
        coins.text = "$" + long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.InformationCoins).ToString("n0");
        spins.text = long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.InformationSpins).ToString("n0");
        wins.text = "$" + long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.InformationWins).ToString("n0");
        gw.text = "$" + long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.InformationGw).ToString("n0");
        htw.text = "$" + long.Parse(m_ControlMgr.m_DBMgr.m_LvDB.InformationHtw).ToString("n0");

        // Level -1 leaves the label with its default text.
        if (m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv != -1)
            VipLv.text = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo.Lv.ToString();

        // The Facebook button and its bonus amount appear only for players who are not logged in.
        if (!m_ControlMgr.m_DBMgr.m_LvDB.V_IsFbLogin)
        {
            FBButton.SetActive(true);
            FBCoins.text = int.Parse(m_ControlMgr.m_DBMgr.m_LvDB.V_fbShowBonus).ToString("n0");
        }
    }
    /// <summary>
    /// 设置VIP等级信息
    /// </summary>
    /// <param name="AddNum"></param>
    private void SetVipInfo(int AddNum)
    {
        VIPDB.VIPInfo temp = m_ControlMgr.m_DBMgr.m_VipDB.V_VipInfo;

        //Vip等级标题 当前
        string tempStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30022), temp.Lv + AddNum);
        NowVipLv.text = tempStr;
        TitleNow.text = tempStr;
        VipUp_Lv.text = tempStr;
        VipUp_TitleNow.text = tempStr;

        //Vip等级标题 下级
        tempStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30022), temp.Lv + 1 + AddNum);
        NextVipLv.text = tempStr;
        TitleNext.text = tempStr;

        //Vip升级进度计算
        tempStr = string.Format("{0}/{1}", temp.NowExp, temp.NextExp);
        VipExpProg.text = tempStr;
        // Both values are cast to float so that, e.g., 250/1000 gives 0.25 rather than integer
        // division's 0.
        float tempFlo = (float)temp.NowExp / (float)temp.NextExp;
        VipExpSlider.sliderValue = tempFlo;

        tempStr = string.Format(m_ControlMgr.m_DBMgr.F_GetStrById(30023), (temp.NextExp - temp.NowExp).ToString("n0"), temp.Lv + 1 + AddNum);
        NeedExp.text = tempStr;

        //Vip特权描述 标题
        tempStr = m_ControlMgr.m_DBMgr.F_GetStrById(30028);
        Title1.text = tempStr;
        VipUp_TitleDesc.text = tempStr;

        vipDesc1.text = m_ControlMgr.m_DBMgr.F_GetStrById(30024);
        vipNow1.text = temp.Discount;
        vipNext1.text = temp.NextDiscount;

        // The level-up panel repeats the description and current value of each perk, but never the
        // next-level value.
        VipUp_Desc1.text = vipDesc1.text;
        VipUp_Now1.text = vipNow1.text;

        vipDesc2.text = m_ControlMgr.m_DBMgr.F_GetStrById(30025);
        vipNow2.text = temp.RaceReward;
        vipNext2.text = temp.NextRaceReward;

        VipUp_Desc2.text = vipDesc2.text;
        VipUp_Now2.text = vipNow2.text;

        vipDesc3.text = m_ControlMgr.m_DBMgr.F_GetStrById(30026);
        vipNow3.text = temp.AddExp;
        vipNext3.text = temp.NextAddExp;

        VipUp_Desc3.text = vipDesc3.text;
        VipUp_Now3.text = vipNow3.text;

        vipDesc4.text = m_ControlMgr.m_DBMgr.F_GetStrById(10291);
        vipNow4.text = temp.MedaSpin;
        vipNext4.text = temp.NextMedaSpin;

        VipUp_Desc4.text = vipDesc4.text;
        VipUp_Now4.text = vipNow4.text;
    }

    private void OnClickClose()
    {
        // Unregisters from the Esc event before reporting the result, so a later Esc does not
        // reach this closed view.
        UnregisterObjEvent(this);
        m_ControlMgr.m_AlertMgr.F_SetAlertRetVal(EM_AlertRetVal.forgo, string.Empty, string.Empty);
    }

    private void OnClickOpenShop()
    {
        // Opens the shop alert before closing this one.
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ShopNew2, "0", null, string.Empty, true);
        OnClickClose();
    }

}
