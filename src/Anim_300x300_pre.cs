/*
 * Drives a looping sprite animation from an atlas through an AnimHandle. Start sets up the atlas,
 * the target sprite and the speed. F_StartPlay shows the sprite and starts playback, and Update
 * advances frames only after that. PlayingCallBack runs as playback proceeds and loops the
 * animation.
 */
using UnityEngine;

public class Anim_300x300_pre : MonoBehaviour 
{

    public UIAtlas AddGoldAtlas;

    public UISprite AnimSprite;

    private bool m_IsStartPlay = false;
    private int m_PlayMaxPic = 14;
    private int m_playSpeed = 10;

    private AnimHandle m_AddAnim = new AnimHandle();

	// Use this for initialization
	void Start ()
    {

        m_AddAnim.F_AddAnimAtlas(AddGoldAtlas);
        m_AddAnim.F_SetPlayAnimObj(AnimSprite);
        m_AddAnim.AnimPlaySpeed = m_playSpeed;


	}
	
	// Update is called once per frame
	void Update () {
	    if(m_IsStartPlay)
        {
            m_AddAnim.F_Update();
        }
	}

    void StopPlay()
    {
        m_IsStartPlay = false;
        AnimSprite.enabled = false;
        m_AddAnim.F_StopPlayAnim();
    }

    public void F_StartPlay()
    {
        if (!m_AddAnim.IsPlayingAnim)
        {
            m_AddAnim.F_StartPlayAnim(true, true, gameObject, "PlayingCallBack");
            AnimSprite.enabled = true;
            m_IsStartPlay = true;
        }
    }

    void PlayingCallBack()
    {
        // With m_PlayMaxPic at 14, reaching index 13 or beyond sets the index to -1 so the
        // sequence starts over.
        if (m_AddAnim.AnimPlayIndex >= m_PlayMaxPic - 1)//动画播放完毕
        {
            m_AddAnim.AnimPlayIndex = -1;
        }
    }
}
