/*
 * Holds references to the game's manager and helper components and drives the rewarded-video flow.
 * StartAd and StartAdFirst mark a request as pending, ask PhoneHelper whether an ad is available,
 * and report the outcome as a MoneyNotEnoughAd event with a code string. Other handlers report
 * errors and close results with further codes. When PlatformType is EM_PlatformType.Amazon, Update
 * times out a pending request after m_AdTime seconds, and Start creates the game-circle object 15
 * seconds after startup.
 */
using UnityEngine;
using System;
using NetManager;

public class ControlManager : MonoBehaviour {
	/// <summary>
	/// Manager集合
	/// </summary>
	public EventManager m_EventMgr;
	public DBManager m_DBMgr;
	public AtlasManager m_AtlasMgr;
    public AlertManager m_AlertMgr;
    public GameSoundManager m_SoundMgr;
    public PhoneHelper m_PhoneHelper;
    public WebHelper m_WebHelper;
    public FBHelper m_FbHelper;
    public ResHelper m_ResHelper;
    public GoogleServerHelper m_GoogleServerHelper;
    public AmazonHelper m_AmazonHelper;

    public GameObject AmazonGameCircleManager;
    /// <summary>
    /// 要在SelScence的全局脚本上将该枚举初始化,且必须每次在关卡中生成这个对象时都要循环检测，如果有这个对象且平台不一致，就要销毁之
    /// </summary>
    [NonSerialized][HideInInspector]
    public EM_PlatformType PlatformType = EM_PlatformType.Google;


    /// <summary>
    /// True while a video request is pending; m_AdTimeGo counts its seconds against the 15-second
    /// m_AdTime.
    /// </summary>
    private bool m_IfStartAd;
    private float m_AdTime = 15;
    private float m_AdTimeGo;

    public bool IfChange;

    /// <summary>
    /// Selects the event codes: first-mode requests send "6" when an ad is available and "7" on
    /// timeout; normal requests send "1" and play the ad, or "2" on timeout.
    /// </summary>
    private bool m_IfAdFirst;

    void Awake() {
        Application.targetFrameRate = 50; 
    }

	void Start () {
        if (IfChange) {
            // The scene load is requested, but the platform switch below still runs in this Start.
            Application.LoadLevel("UserLogin");
        }
        switch(PlatformType){
            case EM_PlatformType.Amazon:
                if (AmazonGameCircleManager != null) {
                    // Invoked by method name after 15 seconds, only when a prefab is assigned.
                    Invoke("GetAmazonGameCircle", 15);
                }
                break;
                case EM_PlatformType.Google:
                break;
            default:
                break;
        }
	}

    void GetAmazonGameCircle() {
        Instantiate(AmazonGameCircleManager);
    }

    void Update() {
        switch(PlatformType){
            case EM_PlatformType.Amazon:
                // The timeout is counted only for EM_PlatformType.Amazon; on Google, Update
                // ignores a pending request.
                if (m_IfStartAd) {
                    m_AdTimeGo += Time.deltaTime;
                    if (m_AdTimeGo > m_AdTime) {
                        m_IfStartAd = false;
                        m_AdTimeGo = 0;
                        Debug.LogError("请求播放视频失败：");
                        if (m_IfAdFirst) {
                            m_IfAdFirst = false;
                            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "7");
                        } else {
                            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "2");
                        }
                    }
                }
        break;
                case EM_PlatformType.Google:
        break;
        default:
        break;
    }
}
    #region Advertise Fyber
    /// <summary>
    /// CheckAd returns a bool, so the response handler runs inside this call rather than later.
    /// </summary>
    public void RequestBrandEngageOffers(bool IfNotEnough) {
        if (m_PhoneHelper.CheckAd(IfNotEnough)) {
            OnSPBrandEngageResponseReceived(true);
        } else {
            OnSPBrandEngageResponseReceived(false);
        }
    }

    public void StartBrandEngage() {
        m_PhoneHelper.StartADPlay();
    }

    public void StartAd() {
        m_IfAdFirst = false;
        m_IfStartAd = true;
        m_AdTimeGo = 0;
        RequestBrandEngageOffers(false);
    }

    /// <summary>
    /// Same as StartAd but in first mode, passing IfNotEnough on to CheckAd.
    /// </summary>
    public void StartAdFirst(bool IfNotEnough) {
        m_IfAdFirst = true;
        m_IfStartAd = true;
        m_AdTimeGo = 0;
        RequestBrandEngageOffers(IfNotEnough);
    }
    #endregion


    #region Fyber Message
    void OnNativeExceptionReceivedFromSDK(string message) {
        Debug.LogError("登录fyber失败：" + message);
    }

    /// <summary>
    /// With an ad available, first mode sends "6" without playing, and normal mode sends "1" and
    /// starts playback. With none available, both send "7". If no request is pending and an ad is
    /// available, nothing is sent.
    /// </summary>
    void OnSPBrandEngageResponseReceived(bool offersAvailable) {
        if (offersAvailable) {
            if (m_IfStartAd) {
                if (m_IfAdFirst) {
                    m_IfAdFirst = false;
                    m_IfStartAd = false;
                    m_AdTimeGo = 0;
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "6");
                } else {
                    m_IfStartAd = false;
                    m_AdTimeGo = 0;
                    m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "1");
                    StartBrandEngage();
                }
            }
        } else {
            m_IfStartAd = false;
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "7");
        }
    }


    /// <summary>
    /// Any error clears the pending request and sends code "4".
    /// </summary>
    public void OnSPBrandEngageErrorReceived(string message) {
        m_IfStartAd = false;
        m_AdTimeGo = 0;
        Debug.LogError("请求播放视频错误：" + message);
        m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "4");
    }

    /// <summary>
    /// Maps close results to codes: "CLOSE_FINISHED" to "3", "CLOSE_DAILYFINISHED" to "8", and
    /// anything else to "40".
    /// </summary>
    public void OnMBEResultReceived(string message) {
        if (message == "CLOSE_FINISHED") {
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "3");
        } else if (message == "CLOSE_DAILYFINISHED") {
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "8");
        } else {
            m_EventMgr.SendEvent(EM_GAMEEVENT.MoneyNotEnoughAd, "40");
        }
    }
    #endregion
}
