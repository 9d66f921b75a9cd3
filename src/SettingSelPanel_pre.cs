/*
 * Controls a settings popup menu. OnClickSet toggles the panel; on opening, TSOnEnable replays the
 * scale-in tween, sets the sound button sprite from the background volume and decides whether the
 * inbox badge shows. Each menu item has press and release handlers for a highlight sprite and a
 * click handler that opens an alert or phone action and reverses the tween. TSPlayEnd closes the
 * panel through OnClickSet once the reversed tween reaches scale 0, then sets the scale to 0.1 for
 * the next opening.
 */
using UnityEngine;

public class SettingSelPanel_pre : ViewBase
{

    public GameObject SettingEff;

    public UILabel RateUsLab;

    public UISprite SoundBG;

    private bool m_IsSoundOpen = false;


    public UISprite InBoxSelPic;
    public UISprite SettingPic;
    public UISprite RatePic;
    public UISprite AboutPic;
    public UISprite IsNewInBox;
    public UISprite QuitPic;
    public UISprite TrackPic;

    public UISprite BUYPic;
    public UISprite FANPic;

    public TweenScale TS;

    private bool m_ShowSetting = false;

    /// <summary>
    /// Sprite names used for the sound button when sound is on and off.
    /// </summary>
    private string m_OnSet = "SetNo";
    private string m_OffSet = "SetOf";

    // Use this for initialization
    void Start () {

        // The rate button text depends on whether a store address is set; OnClickRate uses the
        // same test to choose between the store page and a PigCoins alert.
        if (m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
        {
            RateUsLab.text = m_ControlMgr.m_DBMgr.F_GetStrById(10054);
        }
        else
        {
            RateUsLab.text = "PIGGY";
        }
	}

    void TSOnEnable()
    {
        // The tween is reset only when it is not already at its 0.1 start scale, then played
        // forward.
        if (TS.transform.localScale.x != 0.1f)
        {
            TS.Reset();
        }

        TS.Play(true);

        // The sound state is taken from the background volume alone; the effect volume is not
        // consulted.
        if (m_ControlMgr.m_SoundMgr.V_BGSoundVolume > 0)
        {
            m_IsSoundOpen = true;
        }
        else
        {
            m_IsSoundOpen = false;
        }

        if (m_IsSoundOpen)
        {
            SoundBG.spriteName = m_OnSet;
        }
        else
        {
            SoundBG.spriteName = m_OffSet;
        }

        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0)
        {
            System.Collections.Generic.List<int> tmpTime1 = new System.Collections.Generic.List<int>();
                string[] timeParts = m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime.Split('_');
                // A stored news time whose first part is "0" shows the badge and returns before
                // any date parsing.
                if (timeParts[0] == "0")
                {
                    IsNewInBox.enabled = true;
                    return;
                }

                // The stored value is "year_month_day_hour_minute_second". Both loops add every
                // part, so the list holds twelve values and the DateTime uses the first six. Fewer
                // than six parts or any non-numeric part makes this code throw.
                foreach (string part in timeParts)
                {
                    tmpTime1.Add(int.Parse(part));
                }


                for (int i = 0; i < timeParts.Length; i++)
                {
                    tmpTime1.Add(int.Parse(timeParts[i]));
                }
                System.DateTime dt1 = new System.DateTime(tmpTime1[0], tmpTime1[1], tmpTime1[2],
                    tmpTime1[3], tmpTime1[4], tmpTime1[5]);

                // The same parsing is applied to the time string of the first news entry.
                timeParts = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetNewByIndex(0).NewsTime.Split('_');

                tmpTime1.Clear();

                foreach (string part in timeParts)
                {
                    tmpTime1.Add(int.Parse(part));
                }


                for (int i = 0; i < timeParts.Length; i++)
                {
                    tmpTime1.Add(int.Parse(timeParts[i]));
                }
                System.DateTime dt2 = new System.DateTime(tmpTime1[0], tmpTime1[1], tmpTime1[2],
                    tmpTime1[3], tmpTime1[4], tmpTime1[5]);
		}
    }

    void OnPressInBox()
    {
        InBoxSelPic.enabled = true;
    }

    void OnReleaseInBox()
    {
        InBoxSelPic.enabled = false;
    }

    void OnClickInBox()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_NewInfoNum > 0)
        {
            IsNewInBox.enabled = false;

            // Stamps the inbox visit with the local time, which TSOnEnable later reads from
            // V_NewsTime.
            System.DateTime tmpDT = System.DateTime.Now;

            System.Collections.Generic.List<int> tmpTime1 = new System.Collections.Generic.List<int>();


            tmpTime1.Add(tmpDT.Year);
            tmpTime1.Add(tmpDT.Month);
            tmpTime1.Add(tmpDT.Day);
            tmpTime1.Add(tmpDT.Hour);
            tmpTime1.Add(tmpDT.Minute);
            tmpTime1.Add(tmpDT.Second);

            string tmpstr = string.Empty;

            // Parts are joined with "_" without zero padding, so 09:05:03 contributes "9_5_3".
            for (int i = 0; i < tmpTime1.Count; i++)
            {
                tmpstr += tmpTime1[i].ToString();
                if (i < tmpTime1.Count - 1)
                {
                    tmpstr += "_";
                }
            }

            m_ControlMgr.m_DBMgr.m_SettingDB.V_NewsTime = tmpstr;
        }

        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.InBoxInfo, string.Empty, null, string.Empty, true);
        TS.Play(false);
    }

    void OnPressSetting()
    {
        SettingPic.enabled = true;
    }

    void OnReleaseSetting()
    {
        SettingPic.enabled = false;
    }

    void OnClickSetting()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.SettingGame, string.Empty, null, string.Empty, true);
        TS.Play(false);
    }



    void OnPressRate()
    {
        RatePic.enabled = true;
    }

    void OnReleaseRate()
    {
        RatePic.enabled = false;
    }

    void OnClickRate()
    {
        if (m_ControlMgr.m_PhoneHelper.m_GooglePlayAdd != string.Empty)
        {
            m_ControlMgr.m_PhoneHelper.F_GotoPlayLike();
        }
        else
        {
            m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PigCoins, 1.ToString(),
                null, string.Empty, true);
        }
        TS.Play(false);
    }



    void OnPressAbout()
    {
        AboutPic.enabled = true;
    }

    void OnReleaseAbout()
    {
        AboutPic.enabled = false;
    }

    void OnClickAbout()
    {
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.AboutUs, string.Empty, null, string.Empty, true);
        TS.Play(false);
    }

    void OnPressQuit()
    {
        QuitPic.enabled = true;
    }

    void OnReleaseQuit()
    {
        QuitPic.enabled = false;
    }

    void OnClickQuit()
    {
        TS.Play(false);
        m_ControlMgr.m_PhoneHelper.GetTimingTrackQuit();
        m_ControlMgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.QuitConfirm, string.Empty, null, string.Empty, true);
    }

    void OnPressBUY()
    {
        BUYPic.enabled = true;
    }

    void OnReleaseBUY()
    {
        BUYPic.enabled = false;
    }

    void OnClickBUY()
    {
        m_ControlMgr.m_PhoneHelper.F_GooglePlayPay();

        TS.Play(false);
    }

    void OnPressFAN()
    {
        FANPic.enabled = true;
    }

    void OnReleaseFAN()
    {
        FANPic.enabled = false;
    }

    void OnClickFAN()
    {
        m_ControlMgr.m_PhoneHelper.F_LikeUs();
        TS.Play(false);
    }

    void OnClickSound()
    {
        m_IsSoundOpen = !m_IsSoundOpen;

        if (m_IsSoundOpen)
        {
            // Turning sound on or off changes both stored flags and both live volumes together, to
            // 1 or to 0.
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 1;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 1;

            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 1;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 1;
        }
        else
        {
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Sound = 0;
            m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect = 0;

            m_ControlMgr.m_SoundMgr.V_BGSoundVolume = 0;
            m_ControlMgr.m_SoundMgr.V_EffSoundVolume = 0;
        }

        if (m_IsSoundOpen)
        {
            SoundBG.spriteName = m_OnSet;
            // The ChangeSound event carries "1" when on and the integer of EM_SwitchStyle.Off when
            // off.
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, 1.ToString());
        }
        else
        {
            SoundBG.spriteName = m_OffSet;
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.ChangeSound, ((int)EM_SwitchStyle.Off).ToString());
        }
        
    }

    void OnPressTrack()
    {
        TrackPic.enabled = true;
        // Pressing Track already starts closing the panel, before any click arrives.
        TS.Play(false);
    }

    void OnReleaseTrack()
    {
        TrackPic.enabled = false;
    }

    void OnClickTrack()
    {
        TS.Play(false);
    }

    public void OnClickSet()
    {
        m_ShowSetting = !m_ShowSetting;
        if (m_ShowSetting)
        {
            TS.gameObject.SetActive(true);
            SettingEff.SetActive(true);
            TSOnEnable();
        }
        else
        {
            TS.gameObject.SetActive(false);
            SettingEff.SetActive(false);
        }
    }


    public void OnClickClose()
    {
        TS.Play(false);
    }

    public void TSPlayEnd()
    {
        // Only the reversed tween ends at scale 0, so a finished forward play leaves the panel
        // open.
        if (TS.transform.localScale.x == 0)
        {
            OnClickSet();
            // Setting the scale to 0.1 means the next TSOnEnable finds the start scale and skips
            // Reset.
            TS.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        }
    }
}
