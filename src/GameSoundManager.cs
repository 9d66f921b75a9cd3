/*
 * Plays one looping background track and a growing set of effect AudioSources on this object.
 * F_PlayNewBGMusic only records the wanted track, and Update applies it on the next frame through
 * playerBGMusic. An effect source is reused when it already holds the requested clip. All effect
 * sources are stopped and destroyed on every scene load.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSoundManager : ViewBase {

	private EM_BGMusic m_playingType = EM_BGMusic.None;
	public UnityEngine.AudioClip[] BackGroundMusic;
	/// <summary>
	/// 背景音乐播放组件
	/// </summary>
	private AudioSource m_BackGroundObj ;
	private float m_BackSoundVol = 1f;
	private float m_effectSoundVol = 1f;
	
	
	private EM_BGMusic m_ChangeType = EM_BGMusic.None;
	
	
	private List<AudioSource> m_TempAudioSource = new List<AudioSource>();
	
	// Use this for initialization
	void Awake()
    {
		safeUseDB();
        InitSoundSource();
        m_playingType = EM_BGMusic.None;
        m_ChangeType = EM_BGMusic.None;
    }

	void OnLevelWasLoaded(int level) {
		F_StopAllNewAudioClip();
	}
	#region init
    /// <summary>
    /// 初始化声音普
    /// </summary>
    void InitSoundSource()
    {
        m_BackGroundObj = gameObject.AddComponent("AudioSource") as AudioSource;
        m_BackGroundObj.volume = m_BackSoundVol;
        m_BackGroundObj.loop = true;
    }
	#endregion
    #region BGMusic
    /// <summary>
    /// 播放一段背景音乐
    /// </summary>
    /// <param name="musicType">声音的类型</param>
    public bool F_PlayNewBGMusic(EM_BGMusic musicType)
    {
        // Requesting the track already playing returns false and changes nothing; any other
        // request returns true and is applied later.
        if (m_playingType == musicType)
        {
            return false;
        }
        else
        {
            m_ChangeType = musicType;
            return true;
        }

    }
	// Update is called once per frame
	void Update () 
	{
		if(m_ChangeType!=EM_BGMusic.None)
		{
			playerBGMusic();
		}
	}
	/// <summary>
	/// The enum value indexes BackGroundMusic, and -1 stops playback. Any other out-of-range value
	/// leaves the current playback untouched. In every case the request is recorded as playing and
	/// the pending change is cleared.
	/// </summary>
	bool playerBGMusic()
	{
		if (m_BackGroundObj!=null)
		{
		int index = (int)m_ChangeType;
		if (index>=0 && index < BackGroundMusic.Length)
		{
			m_BackGroundObj.volume = m_BackSoundVol;
			m_BackGroundObj.clip = BackGroundMusic[index];
			m_BackGroundObj.loop = true;
			m_BackGroundObj.Play();
		}
		else if(index==-1)
		{
			m_BackGroundObj.Stop();
		}
	
		m_playingType = m_ChangeType;

		m_ChangeType = EM_BGMusic.None;
		return true;
		}
		else
		{
			Debug.LogError("背景音乐");
			return false;
		}
	}
	/// <summary>
	/// 加载和播放本地ogg音乐
	/// </summary>
	/// <param name="pathAndName">音乐的本地绝对路径</param>
	public AudioClip F_GetLocalOggAudioClicp(string pathAndName)
	{
		string musicPath = string.Empty;
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			musicPath = pathAndName;
		}
		else
		{
			musicPath = "file:///" + pathAndName;
		}
		Debug.LogWarning("当前本地ogg音乐路径为：" + musicPath);
		WWW www = new WWW(musicPath);
		// Blocks the calling frame until the read finishes, then returns the clip as a 2D clip.
		do{
		}while(!www.isDone);
		AudioClip clip = www.GetAudioClip(false);
		return clip;
	}
	/// <summary>
	/// 获取unity资源
	/// </summary>
	public AudioClip F_GetResAudioClip(string AudioName)
	{
		AudioClip clip = Resources.Load(AudioName) as AudioClip;
		return clip;
	}

	#endregion
	#region EffectSound
	/// <summary>
	/// 播放一段新的音效
	/// </summary>
	/// <param name="clip">Auclip.</param>
	public AudioSource F_PlayNewAudioClip(AudioClip clip,bool playLoop=false)
	{
		// Nothing plays when the settings effect value is 0, and the method returns null then, as
		// it does for a null clip.
		if (m_ControlMgr.m_DBMgr.m_SettingDB.V_Effect != 0) {
			if (clip!=null)
			{
			    for (int i = 0; i < m_TempAudioSource.Count; ++i)		//增加重复声音利用率
				{
					// A source already holding this clip restarts with the current volume and loop
					// flag, even if it is still playing, so repeats of one clip share one source.
					if (m_TempAudioSource[i].clip == clip) {
						m_TempAudioSource[i].clip = clip;
			            m_TempAudioSource[i].volume = m_effectSoundVol;
			            m_TempAudioSource[i].loop = playLoop;
			            m_TempAudioSource[i].Play();
						return m_TempAudioSource[i];
				    }
				}
				AudioSource tempobj = (gameObject.AddComponent("AudioSource") as AudioSource);
				tempobj.volume = m_effectSoundVol;
				tempobj.loop = playLoop;
				tempobj.clip = clip;
				tempobj.Play();
				m_TempAudioSource.Add(tempobj);
				return tempobj;
			}
			else
			{
				Debug.LogError("要求播放音源为空！");
			}
		}
		return null;
	}
	/// <summary>
	/// 停止播放所有的特效music
	/// </summary>
	/// <param name="NeedClean">是否清除</param>
	public void F_StopAllNewAudioClip(bool NeedClean = true)
	{
		// With NeedClean false, the sources are only stopped and stay pooled for reuse. With it
		// true, each source is destroyed and the list is emptied.
		for (int i = m_TempAudioSource.Count-1 ; i >= 0; i--)
		{
			if (m_TempAudioSource[i].isPlaying)
			{
				m_TempAudioSource[i].Stop();
			}
			if (NeedClean)
			{
				Destroy(m_TempAudioSource[i]);

			}
		}
		if (NeedClean)
		{
			m_TempAudioSource.Clear();
		}
	}
	#endregion
	#region base-function
	/// <summary>
	/// 背光音量
	/// </summary>
	public float V_BGSoundVolume {
		get{ return m_BackSoundVol;}
		// Applies immediately to the background source; the effect volume setter below affects
		// only sounds started afterwards.
		set{ m_BackSoundVol = value; if (m_BackGroundObj != null) m_BackGroundObj.volume = value;}
	}
	/// <summary>
	/// 特效音量
	/// </summary>
	public float V_EffSoundVolume {
		get{ return m_effectSoundVol;}
		set{ m_effectSoundVol = value;}
	}
	/// <summary>
	/// 查找音源列表是否存在 特效正在播放
	/// </summary>
	public bool F_IsPlayingSoundEff(AudioClip clip) {

		if (clip != null) {
			for (int i = 0; i < m_TempAudioSource.Count; ++i)
				{
					if (m_TempAudioSource[i].isPlaying && m_TempAudioSource[i].clip == clip) {
						return true;
					}
			}
		}
		return false;
	}
	#endregion
}
