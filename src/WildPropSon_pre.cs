/*
 * Animates one flying wild icon in the wild-prop sequence. The parent calls Init right after
 * instantiating it, before Unity runs Start, so the atlas, sprite and flight are ready first. Init
 * sends the icon along a curved HOTween path through a random point to Pos. Start loops the sprite
 * animation, and after m_AnimAll passes of m_AnimMaxCount frame-end callbacks the icon stops and
 * sends EndWildProp to its father.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class WildPropSon_pre : ViewBase
{
    public UIAtlas m_speedUpAtlas;
    public UIAtlas m_speedUpAtlas256;
    public UISprite SpecAnimImg;

    AnimHandle m_SpeedUpAnim = new AnimHandle();

    bool m_PlayAnim = false;
    int m_AnimMaxCount = 15;
    int m_AnimCount = 0;
    int m_AnimGo = 0;
    int m_AnimAll = 2;

    GameObject m_Father;
    Vector3 m_end;
    Vector3 m_next;

    public int[] IndexList;
    float m_time;
    EaseType m_ease;

	// Use this for initialization

    public void Init(Vector3 Pos, int IconIndex, GameObject father)
    {
        safeUseDB();

        SpecAnimImg.atlas = InitWildAnimRes("WildAnim", m_speedUpAtlas);
        SpecAnimImg.spriteName = "01";

        m_SpeedUpAnim.F_AddAnimAtlas(SpecAnimImg.atlas);
        m_SpeedUpAnim.F_SetPlayAnimObj(SpecAnimImg);
        m_SpeedUpAnim.AnimPlaySpeed = 7;

        m_Father = father;

        // A random ease code is taken from IndexList, which must not be empty.
        m_ease = (EaseType)IndexList[Random.Range(0, IndexList.Length - 1)];

        // The float overload gives a flight of 3 to 4 seconds, while the waypoint uses integer
        // ranges.
        m_time = Random.Range(3f, 4);
        float x=Random.Range(-400,  400);
        float y=Random.Range(-150, 250);
        

        m_next.x = x;
        m_next.y = y;

        m_end = Pos;

        FlyWild();
    }

	void Start () {

        m_PlayAnim = true;
        SpecAnimImg.enabled = true;
        if (!m_SpeedUpAnim.IsPlayingAnim)
        {
            m_AnimCount = 0;
            m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (m_PlayAnim)
        {
            m_SpeedUpAnim.F_Update();
        }
	}

    void DestroyEnd()
    {
    }

    void FlyWild()
    {
        Vector3[] path = new Vector3[3];
        path[0] = this.transform.localPosition;
        path[1] = m_next;
        path[2] = m_end;

       HOTween.To(this.transform, m_time,
        new TweenParms().Prop("localPosition",new PlugVector3Path(path,PathType.Curved))
        .Ease(m_ease).OnStepComplete(DestroyEnd));
    }

    void OnEnd()
    {
        m_Father.SendMessage("EndWildProp");
    }

    UIAtlas InitWildAnimRes(string resName, UIAtlas modelAtlas)
    {
        // Reuses a cached atlas by name. Otherwise it builds one from the current mission's
        // texture pack, tagged WildProp, and returns null when that texture is missing.
        UIAtlas tmpAtlas = m_ControlMgr.m_AtlasMgr.F_IsResInResDic(resName);

        if (tmpAtlas == null)
        {
            string tmpMisName = m_ControlMgr.m_DBMgr.m_slotsDB.V_NowMission.name;
            Texture2D tmpTex = m_ControlMgr.m_ResHelper.F_GetTextureInResPack(tmpMisName, resName);
            if (tmpTex == null)
            {
                return null;
            }
            else
            {
                tmpAtlas = m_ControlMgr.m_AtlasMgr.F_ChangeAnimFromTexture2d(tmpTex, resName, modelAtlas, "WildProp");
                return tmpAtlas;
            }
        }
        else
        {
            return tmpAtlas;
        }
    }

    void PlayAnimLastFrame()
    {
        // Counts each callback from the looping animation; a pass ends at m_AnimMaxCount, which is
        // 15.
        m_AnimCount++;
        if (m_AnimCount >= m_AnimMaxCount)
        {
            F_PlayAnimEnd();
        }
    }

    public void F_PlayAnimEnd()
    {
        m_AnimCount = 0;
        m_AnimGo++;
        // With m_AnimAll at 2 and m_AnimMaxCount at 15, the father is notified after 30 callbacks;
        // before that, each pass restarts the loop.
        if (m_AnimGo >= m_AnimAll)
        {
            m_SpeedUpAnim.F_StopPlayAnim();
            m_Father.SendMessage("EndWildProp");
        }
        else
        {
            m_SpeedUpAnim.F_StopPlayAnim();
            m_SpeedUpAnim.F_StartPlayAnim(true, true, this.gameObject, "PlayAnimLastFrame");
        }
    }
}
