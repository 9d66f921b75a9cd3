/*
 * Plays a frame-by-frame animation on one UISprite by stepping through the sprites of one or more
 * UIAtlas objects as a single numbered frame sequence. It also offers helpers that hide buttons
 * and set a sprite's position, scale and color. F_AddAnimAtlas appends each atlas with its
 * name-sorted frame list, and F_SetPlayAnimObj sets the target sprite. F_StartPlayAnim arms
 * playback, and F_Update must then be called every frame to advance it. countNowUseAtlas maps the
 * global frame index to an atlas and a frame within it, and at the end it wraps or stops.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class AnimHandle
{
    UISprite m_PlaySprite = null;

    /// <summary>
    /// Global frame index counted across all added atlases in the order they were added, running
    /// from 0 to m_allAnimCount.
    /// </summary>
    int m_AnimIndex = 0;

    //当前使用的动画块索引
    int m_loaclAtlasIndex = 0;

    /// <summary>
    /// Total frames in all added atlases; an index at or above it means the sequence has ended.
    /// </summary>
    int m_allAnimCount = 0;

    int m_FPS = 20; //每秒播放多少个画面，注意最大60

    float m_Delta = 0;  //当前时间

    float m_AnimTime = 0;   //单次动画播放时间

    bool m_isPlaying = false;   //是否正在播放动画

    bool m_isLoop = false;  //是否循环播放

    string m_funName = string.Empty;    //回调函数

    GameObject m_tagObj = null; //回调对象

    //存储所有动画所在Atlas
    List<UIAtlas> m_allAtlas = new List<UIAtlas>();

    //存储动画Atlas对应序列图片
    Dictionary<int, List<string>> m_AnimPlayImg = new Dictionary<int, List<string>>();

    /// <summary>
    /// Going through the setter fills m_AnimTime as well, at 1/20 = 0.05 s per frame; the field
    /// initializer alone would leave it at 0.
    /// </summary>
    public AnimHandle()
    {
        //默认动画播放时间
        AnimPlaySpeed = 20;
    }

    public int AnimPlaySpeed
    {
        get
        {
            return m_FPS;
        }
        set
        {
            m_FPS = value;
            // Frame length in seconds: 10 fps gives 0.1 s. A value of 0 gives an infinite frame
            // time, so F_Update never advances.
            m_AnimTime = 1f / m_FPS ;
        }
    }

    public int AnimPlayIndex
    {
        get
        {
            return m_AnimIndex;
        }
        // Values above m_allAnimCount fall back to 0; the sprite only changes on the next advance
        // or start.
        set
        { 
            //索引超出总块数
            if (value > m_allAnimCount)
            {
                m_AnimIndex = 0;
            }
            else
            { 
                m_AnimIndex = value;
            }
        }
    }

    public bool IsPlayingAnim
    {
        get
        {
            return m_isPlaying;
        }
    }

    /// <summary>
    /// Advances at most one frame per call and keeps the leftover time instead of zeroing it. At 20
    /// fps (0.05 s) with a 0.08 s game frame, the first call advances and carries 0.03 s forward.
    /// Rates above the game's frame rate therefore play slower than asked.
    /// </summary>
    public void F_Update()
    {
        if (m_isPlaying)
        {
            m_Delta = m_Delta + Time.deltaTime;
            if (m_Delta >= m_AnimTime)
            {
                ++m_AnimIndex;
                m_Delta = m_Delta - m_AnimTime;
                // The index is raised before the lookup so countNowUseAtlas sees a value past the
                // last frame and wraps or stops; it then returns atlas 0, frame 0, and that frame
                // is shown.
                int useingAtlasId = countNowUseAtlas();
                if (m_allAtlas.Count > useingAtlasId)
                {
                    m_PlaySprite.atlas = m_allAtlas[useingAtlasId];
                    m_PlaySprite.spriteName = m_AnimPlayImg[useingAtlasId][m_loaclAtlasIndex];
                }
                // Whenever a target was given, the message is sent on every frame advance, not
                // only when the sequence ends.
                if (m_tagObj != null)
                {
                    m_tagObj.SendMessage(m_funName);
                }
            }
        }
    }

    /// <summary>
    /// 开始播放动画
    /// </summary>
    /// <param name="playFromHead">是否重头开始播放</param>
    /// <param name="callObj">动画播放完后回调UI事件</param>
    /// <param name="callFun">动画播放完后回调UI事件函数名称</param>
    public void F_StartPlayAnim(bool playFromHead = true, bool isLoop = false, GameObject callObj = null, string callFun = "")
    {
        m_isLoop = isLoop;
        // With playFromHead false the index is kept, so a stopped animation resumes where
        // F_StopPlayAnim left it.
        if (playFromHead == true)
        {
            m_AnimIndex = 0;
        }

        // A null callObj leaves any earlier callback target and name in place.
        if (callObj != null)
        {
            m_tagObj = callObj;
            m_funName = callFun;
        }

        m_isPlaying = true;
        m_Delta = 0;

        // Shows the current frame at once instead of waiting for the first advance.
        if (m_allAtlas.Count > 0 && m_PlaySprite != null)
        {
            int useingAtlasId = countNowUseAtlas();
            m_PlaySprite.atlas = m_allAtlas[useingAtlasId];
            m_PlaySprite.spriteName = m_AnimPlayImg[useingAtlasId][m_loaclAtlasIndex];
        }
    }

    /// <summary>
    /// 停止播放动画
    /// </summary>
    public void F_StopPlayAnim()
    {
        m_isPlaying = false;
        m_Delta = 0;
    }

    /// <summary>
    /// 设置播放动画的Altas
    /// </summary>
    /// <param name="AnimAtlas">动画的Atlas</param>
    public bool F_AddAnimAtlas(UIAtlas AnimAtlas)
    {
        if (AnimAtlas != null)
        {
            List<UIAtlas.Sprite> tmpSpriteList = AnimAtlas.spriteList;

            // The atlas's position in m_allAtlas is also its key in m_AnimPlayImg, which keeps
            // both aligned for countNowUseAtlas.
            int atlasIndex = m_allAtlas.Count;
            m_allAtlas.Add(AnimAtlas);

            m_AnimPlayImg.Add(atlasIndex, new List<string>());
            for (int i = 0; i < tmpSpriteList.Count; i++)
            {
                UIAtlas.Sprite tmpSprite = tmpSpriteList[i];
                m_AnimPlayImg[atlasIndex].Add(tmpSprite.name);
            }
            // Frames play in sorted name order, so numbering must have equal width: "f10" sorts
            // before "f2".
            m_AnimPlayImg[atlasIndex].Sort();
            m_allAnimCount = m_allAnimCount + tmpSpriteList.Count;
            return true;
        }
        return false;
    }

    public void F_SetPlayAnimObj(UISprite obj)
    {
        m_PlaySprite = obj;
    }


    /// <summary>
    /// Subtracts each list's frame count until the index falls inside one list, and stores the
    /// remainder in m_loaclAtlasIndex. With lists of 5 and 3 frames and index 6, the index is not
    /// below 5, so 1 is carried on; the second list has 3 &gt; 1, giving atlas 1, frame 1.
    /// </summary>
    int countNowUseAtlas()
    {
        //动画还未播放完
        if (m_AnimIndex < m_allAnimCount)
        {
            int indexCount = m_AnimIndex;
            foreach (KeyValuePair<int, List<string>> pair in m_AnimPlayImg)
            {
                if (pair.Value.Count > indexCount)
                {
                    m_loaclAtlasIndex = indexCount;
                    return pair.Key;
                }
                else
                {
                    indexCount = indexCount - pair.Value.Count;
                }
            }
        }
        //已经播放完毕了
        else
        {
            // Past the end, looping resets the index to 0 and otherwise playback stops; either way
            // atlas 0, frame 0 is returned.
            if (m_isLoop)
            {
                m_AnimIndex = 0;
            }
            else
            {
                F_StopPlayAnim();
            }
        }
        m_loaclAtlasIndex = 0;
        return 0;
    }

    /// <summary>
    /// Hides or shows a button without deactivating it by toggling its own BoxCollider and every
    /// UISprite and UILabel on it and its children. The object must carry a BoxCollider.
    /// </summary>
    public void F_ControlBtnHide(GameObject BtnObj, bool isShow)
    {
        if (BtnObj != null)
        {
            BtnObj.GetComponent<BoxCollider>().enabled = isShow;

            UISprite[] acSprites = BtnObj.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < acSprites.Length; i++)
            {
                acSprites[i].enabled = isShow;
            }
            UILabel[] acLabels = BtnObj.GetComponentsInChildren<UILabel>();
            for (int i = 0; i < acLabels.Length; i++)
            {
                acLabels[i].enabled = isShow;
            }
        }
    }

    /// <summary>
    /// 设置图片动画，缩放、透明度改变
    /// </summary>
    /// <param name="ImgSpr"></param>
    /// <param name="scanfXPoint">x轴比例</param>
    /// <param name="scanfYPoint">y轴比例</param>
    /// <param name="AlphaPoint">透明度</param>
    public void F_SetImgShake(UISprite ImgSpr, float scanfXPoint, float scanfYPoint, float AlphaPoint)
    {
        if (AlphaPoint > 1f)
        {
            AlphaPoint = 1f;
        }

        if (AlphaPoint < 0f)
        {
            AlphaPoint = 0f;
        }
        ImgSpr.color = new Color(ImgSpr.color.r, ImgSpr.color.g, ImgSpr.color.b, AlphaPoint);

        // Factors multiply the current scale, so calls compound: 0.9 applied twice gives 0.81; z
        // is untouched.
        float scanfx = ImgSpr.transform.localScale.x * scanfXPoint;
        float scanfy = ImgSpr.transform.localScale.y * scanfYPoint;
        ImgSpr.transform.localScale = new Vector3(scanfx, scanfy, ImgSpr.transform.localScale.z);

    }



    /// <summary>
    /// 设置图片动画
    /// </summary>
    /// <param name="nImgSpr">目标组件</param>
    /// <param name="nPosX">X坐标</param>
    /// <param name="nPosY">Y坐标</param>
    /// <param name="nPosZ">Z坐标</param>
    /// <param name="nScanfXPoint">X大小</param>
    /// <param name="nScanfYPoint">Y大小</param>
    /// <param name="nR">颜色R</param>
    /// <param name="nG">颜色G</param>
    /// <param name="nB">颜色B</param>
    /// <param name="nA">颜色A</param>
    public void F_SetImgMove(UISprite nImgSpr, float nPosX, float nPosY, float nPosZ, float nScanfXPoint = -1f, float nScanfYPoint = -1f, float nR = -1f, float nG = -1f, float nB = -1f, float nA = -1f)
    {
        // The position is always set. Each optional value replaces the current one only when
        // greater than -1, so the default -1 keeps it, while -0.5 would be applied; colors are not
        // clamped.
        if (nImgSpr != null)
        {
            nImgSpr.transform.localPosition = new Vector3(nPosX, nPosY, nPosZ);

            float scanfx;
            if (nScanfXPoint > -1f)
            {
                scanfx = nScanfXPoint;
            }
            else
            {
                scanfx = nImgSpr.transform.localScale.x;
            }

            float scanfy;
            if (nScanfYPoint > -1f)
            {
                scanfy = nScanfYPoint;
            }
            else
            {
                scanfy = nImgSpr.transform.localScale.y;
            }
            nImgSpr.transform.localScale = new Vector3(scanfx, scanfy, nImgSpr.transform.localScale.z);

            float Rp;

            if (nR > -1f)
            {
                Rp = nR;
            }
            else
            {
                Rp = nImgSpr.color.r;
            }

            float Gp;
            if (nG > -1f)
            {
                Gp = nG;
            }
            else
            {
                Gp = nImgSpr.color.g;
            }

            float Bp;
            if (nB > -1f)
            {
                Bp = nB;
            }
            else
            {
                Bp = nImgSpr.color.b;
            }

            float Ap;
            if (nA > -1f)
            {
                Ap = nA;
            }
            else
            {
                Ap = nImgSpr.color.a;
            }

            nImgSpr.color = new Color(Rp, Gp, Bp, Ap);
        }
    }

    public void F_ReSet()
    {
        // Clears atlases, frames, index and callback only while stopped; during playback nothing
        // changes. Target sprite, loop flag and speed are kept.
        if (m_isPlaying == false)
        {
            m_Delta = 0;

            m_AnimPlayImg.Clear();
            m_allAnimCount = 0;
            m_AnimIndex = 0;
            m_allAtlas.Clear();
            m_loaclAtlasIndex = 0;
            m_tagObj = null;
            m_funName = string.Empty;
        }
    }
}
