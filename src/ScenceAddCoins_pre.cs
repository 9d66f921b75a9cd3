/*
 * F_StartPlay plays the coin sound when effects are enabled and creates a FlyCoin copy named
 * "CoinsFlyEff". The copy is made a child of this object at unit scale and local position (0, 0,
 * -251).
 */
using UnityEngine;

public class ScenceAddCoins_pre : ViewBase
{
    public GameObject FlyCoin;
    public AudioClip FlyCoinsAudioClip;

	// Use this for initialization
	void Start () {
	    safeUseDB();
	}

    public void F_StartPlay()
    {
        playWinAudio();

        GameObject tmpCoin = (GameObject)(Instantiate(FlyCoin));
        tmpCoin.name = "CoinsFlyEff";
        tmpCoin.transform.parent = transform;

        tmpCoin.transform.localScale = new Vector3(1, 1, 1);
        tmpCoin.transform.localPosition = new Vector3(0, 0, -251);
    }

    void playWinAudio()
    {
        if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0)
        {
            m_ControlMgr.m_SoundMgr.F_PlayNewAudioClip(FlyCoinsAudioClip, false);
        }
    }
}
