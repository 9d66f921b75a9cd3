/*
 * Shows one slot reel icon whose atlas, scale, tint and sprite change with the state held in the
 * slots database. Start picks the atlas and registers event handlers, and Update then polls the
 * database every frame. Events raise two flags, CanChangeICONAlpha and CanChangeWildIcon, which
 * Update reads to tint the icon or swap its sprite. StartPropWildAnim and AlphaAnimEnd run a
 * two-phase fade that turns the icon into a wild sprite and back, saving the first sprite name in
 * m_OldSpritName so that ResetPropWildAnim can restore it later.
 */
using UnityEngine;

public class SlotsIcon_pre : ViewBase ,EventHandler {

    public UIAtlas IconAtlas;
    public UIAtlas IconAtlas2;
    public UIAtlas IconAtlas3;
    public UIAtlas IconAtlas4;
    public UIAtlas PropAtlas;
    public UISprite IconSprite;
    public TweenAlpha IconAlpha;

    /// <summary>
    /// Holds the sprite name from before the wild animation; an empty string means there is nothing
    /// to restore.
    /// </summary>
    private string m_OldSpritName = "";

    /// <summary>
    /// Tween duration to put back once the wild animation finishes; StartPropWildAnim sets it to 2
    /// seconds.
    /// </summary>
    private float m_OldIconAlphaTime;

    /// <summary>
    /// True from StartPropWildAnim until the second phase of AlphaAnimEnd, and blocks a second
    /// animation on the same icon.
    /// </summary>
    private bool m_IfStartAnim = false;

    /// <summary>
    /// Tells AlphaAnimEnd whether it has reached the end of the fade-out (true) or the end of the
    /// fade-back (false).
    /// </summary>
    private bool m_IfStartAnimStart = false;

    private int m_TimesIndex = 0;

    private bool CanChangeICONAlpha = false;

    private bool CanChangeWildIcon = false;
	void Start () {
        // Chooses the atlas: a ThreeThreeThree panel uses IconAtlas2 at scale 184. Otherwise a
        // non-empty V_SlotIcon list uses IconAtlas4 if it contains "1", else IconAtlas3, both at
        // scale 220. An empty list falls back to IconAtlas at 184. ResetPropWildAnim and
        // AlphaAnimEnd repeat this same choice.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
        {
            IconSprite.atlas = IconAtlas2;
            IconSprite.transform.localScale = new Vector3(184f, 184f, 1);
        }
        else
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
            {
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
                {
                    IconSprite.atlas = IconAtlas4;
                }else
                {
                    IconSprite.atlas = IconAtlas3;
                }
                IconSprite.transform.localScale = new Vector3(220f, 220f, 1);
            }
            else
            {

                IconSprite.atlas = IconAtlas;
                IconSprite.transform.localScale = new Vector3(184f, 184f, 1);
            }
                
        }

        // Handlers are registered only for the modes this icon reacts to, so its other events
        // never reach HandleEventMsg.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew")
        {
            RegisterEventHandle(EM_GAMEEVENT.CanSpin, this);
            RegisterEventHandle(EM_GAMEEVENT.ReSpinNewBouns, this);
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
        {
            RegisterEventHandle(EM_GAMEEVENT.StartSpin, this);
            RegisterEventHandle(EM_GAMEEVENT.slotsResultOk, this);
        }
	}
	
	// Update is called once per frame
    void Update()
    {
        // These checks mirror the registration conditions in Start, so each check runs only where
        // its flag can be set.
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew")
        {
            CheackICONAlpha();
        }
        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
        {
            CheackWildChangeIcon();
        }
	}

    private void CheackICONAlpha()
    {
        // The icon named "20" is never dimmed.
        if (CanChangeICONAlpha && IconSprite.spriteName != "20")
        {
            // During an active respin or respin bonus the icon is tinted grey at 0.7; otherwise
            // the tint goes back to white.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0 || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus>0)
            {
                ReSpinIconAlpha(0.7f, 0.7f, 0.7f);

                if (IconSprite.spriteName == "32")
                {
                    // Random.Range with int arguments excludes the upper bound, so the new name is
                    // "1" through "10".
                    IconSprite.spriteName = Random.Range(1, 11)+"";
                }

            }
            else
            {
                ReSpinIconAlpha(1, 1, 1);
            }
        }
        else
        {
            ReSpinIconAlpha(1, 1, 1);
        }
    }

    /// <summary>
    /// Runs only while the flag is set and the icon shows "11". WildChangeIcon "2" gives "21" and
    /// "3" gives "22"; any other value leaves the sprite unchanged.
    /// </summary>
    private void CheackWildChangeIcon()
    {
        if (CanChangeWildIcon && IconSprite.spriteName == "11")
        {
            switch (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon)
            {
                case "2":
                    IconSprite.spriteName = "21";
                    break;
                case "3":
                    IconSprite.spriteName = "22";
                    break;
            }
        }
    }

    public void HandleEventMsg(EM_GAMEEVENT EventId, string Parameter1, string Parameter2)
    {
        if (EventId == EM_GAMEEVENT.CanSpin)
        {
            // && binds tighter than ||, so RespinBonus > 0 alone sets the flag whatever
            // V_ALLTopCollectName holds.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinSpinNumNow > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_ALLTopCollectName == "ReSpinNew" || m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.RespinBonus > 0)
            {
                CanChangeICONAlpha = true;

            }
            else
            {
                CanChangeICONAlpha = false;
            }
        }

        if (EventId == EM_GAMEEVENT.StartSpin)
        {
            // On a spin start the wild swap is allowed only while free spins remain.
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_FreeSpinNum > 0 && m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
            {
                CanChangeWildIcon = true;

            }
            else
            {
                CanChangeWildIcon = false;
            }
        }

        if (EventId == EM_GAMEEVENT.slotsResultOk)
        {
            // Once a result arrives the swap is allowed again, free spins or not.
            if ( m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.WildChangeIcon != "1")
            {
                CanChangeWildIcon = true;

            }
            else
            {
                CanChangeWildIcon = false;
            }
        }
        if (EventId == EM_GAMEEVENT.ReSpinNewBouns)
        {
            // A respin bonus clears any grey tint at once.
            ReSpinIconAlpha(1, 1, 1);
        }
	}

    private void ReSpinIconAlpha(float r, float g, float b)
    {
        IconSprite.color = new Color(r, g, b);
    }

    public void ResetPropWildAnim()
    {
        // Does nothing unless a wild animation saved a name. Clearing the name at the end makes a
        // second call do nothing.
        if (m_OldSpritName != "")
        {
            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
            {
                IconSprite.atlas = IconAtlas2;
                IconSprite.transform.localScale = new Vector3(184f, 184f, 1);
            }
            else 
            {  
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
                    {
                        IconSprite.atlas = IconAtlas4;
                    }else
                    {
                        IconSprite.atlas = IconAtlas3;
                    }
                    IconSprite.transform.localScale = new Vector3(220f, 220f, 1);
                }
                else
                {
                    IconSprite.atlas = IconAtlas;
                    IconSprite.transform.localScale = new Vector3(184f, 184f, 1);
                }

            }

            IconSprite.spriteName = m_OldSpritName;
            // Puts z back to 0, undoing the -13 depth set in AlphaAnimEnd.
            IconSprite.transform.localPosition = new Vector3(IconSprite.transform.localPosition.x, IconSprite.transform.localPosition.y,0);
            m_OldSpritName = "";
        }
    }

    public void StartPropWildAnim(int TimesIndex)
    {
        // If an animation is already running, it sends the completion event straight away, so a
        // listener waiting on PropWildAnim is not left waiting.
        if (m_IfStartAnim)
        {
            m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, "0");
        }
        else
        {
            // Phase one: saves the current sprite, then fades from 1 to 0 over 0.1 seconds.
            m_OldSpritName = IconSprite.spriteName;
            m_OldIconAlphaTime = 2f;
            IconAlpha.from = 1f;
            IconAlpha.to = 0f;
            m_IfStartAnim = true;
            m_IfStartAnimStart = true;
            m_TimesIndex = TimesIndex;
            IconAlpha.duration = 0.1f;
            IconAlpha.Play();
        }
        
    }

    private void AlphaAnimEnd()
    {
        if (m_IfStartAnim)
        {
            // The first call, after the fade-out, swaps in the wild sprite, whose scale depends on
            // the panel: 184x184 for ThreeThreeThree, 184x138 for FourToFive, and 184x110
            // otherwise.
            if (m_IfStartAnimStart)
            {
                m_IfStartAnimStart = false;
                IconSprite.atlas = PropAtlas;
                if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
                {
                    IconSprite.spriteName = "Wild5_3";
                    IconSprite.transform.localScale = new Vector3(184f, 184f, 1);
                }
                else if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.FourToFive)
                {
                    IconSprite.spriteName = "Wild5_4";
                    IconSprite.transform.localScale = new Vector3(184f, 138f, 1);
                }
                else
                {
                    IconSprite.spriteName = "Wild5_5";
                    IconSprite.transform.localScale = new Vector3(184f, 110f, 1);
                }



                // A z of -13 moves the wild sprite in front of its neighbours.
                IconSprite.transform.localPosition = new Vector3(IconSprite.transform.localPosition.x, IconSprite.transform.localPosition.y, -13);
                // Play(false) runs the same 0.1-second tween backwards, fading the wild sprite
                // back in.
                IconAlpha.Play(false);
            }
            else
            {
                // Second call: a TimesIndex above 1 restores the first icon at once. At 1 or below
                // the wild sprite stays, and m_OldSpritName is kept so ResetPropWildAnim can
                // restore it later.
                if (m_TimesIndex > 1)
                {
                    if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel == EM_SlotPanelType.ThreeThreeThree)
                    {
                        IconSprite.atlas = IconAtlas2;
                        IconSprite.transform.localScale = new Vector3(184f, 184f, 1);
                    }
                    else
                    {
                        if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Count > 0)
                        {
                            if (m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotIcon.Contains("1"))
                            {
                                IconSprite.atlas = IconAtlas4;
                            }else
                            {
                                IconSprite.atlas = IconAtlas3;
                            }
                            IconSprite.transform.localScale = new Vector3(220f, 220f, 1);
                        }
                        else
                        {
                            IconSprite.atlas = IconAtlas;
                            IconSprite.transform.localScale = new Vector3(184f, 184f, 1);
                        }
                    }
                    IconSprite.spriteName = m_OldSpritName;
                    IconSprite.transform.localPosition = new Vector3(IconSprite.transform.localPosition.x, IconSprite.transform.localPosition.y, 0);
                }
                // Sets the tween back to a 2-second fade-in from 0 to 1 and clears the busy flag
                // before reporting completion.
                IconAlpha.duration = m_OldIconAlphaTime;
                IconAlpha.from = 0f;
                IconAlpha.to = 1f;
                m_IfStartAnim = false;

                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.PropWildAnim, "0");
            }
        }
    }


    void OnDestroy()
    {
        // Removes this icon's event registrations so a destroyed object receives no more events.
        UnregisterObjEvent(this);
    }
}
