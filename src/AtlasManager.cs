/*
 * Builds single-texture UIAtlas objects at run time, caches them in m_resDic and assigns them to
 * UISprite widgets. Textures come from the writable resource folder, the streaming folder,
 * Resources, a caller's Texture2D or a web download. CreatRes wraps each texture in a material and
 * a child GameObject carrying the UIAtlas, and createSprite adds named rectangles to it, so one
 * atlas can hold several sprites over the same texture. Entries carry a target tag:
 * F_DelResByTagetStr frees one group, and F_RemoveAllAtlas frees every entry except those tagged
 * "loading".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class AtlasManager : ViewBase
{
    //动态资源池
    Dictionary<string, ManualRes> m_resDic = new Dictionary<string, ManualRes>();
    /// <summary>
    /// One cache entry: the texture, the material drawing it, the hidden GameObject owning the
    /// UIAtlas component, and the tag used for bulk release.
    /// </summary>
    private class ManualRes
    {
        public Texture2D m_Img = null;/*保存当前图片的对象*/
        public UIAtlas m_Atlas = null;/*保存当前创建的图集对象*/
        public Material m_mat = null;/*保存当前创建的材质对象*/ 
        public GameObject m_ResObj = null;
        public string m_SpringName = "Image";   //图集包里的原始小图片名对应，adjustImage.name 必须等于这个名称
        public string m_TagetName = string.Empty;   //资源目标名列表，资源链接关面板时，面板要等于这个名称
    }

    /// <summary>
    /// 给Image显示组件赋值
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="ImagePath"></param>
    public void F_ChangeImageAtlas(UISprite Image, string ImagePath, string SpriteName = "AllPngWH", string TagetName = "")
    {
        if (Image != null && ImagePath != string.Empty)
        {
            // Loading happens only when the key or the sprite name is missing. With an existing
            // key, CreatRes adds just a full-size rectangle, taken from the freshly loaded
            // texture, to the atlas already cached.
            if (F_IsImgInResDic(ImagePath, SpriteName) == false)
            {
                Texture2D newTexture = GetPngTexture(ImagePath);
                if (newTexture != null)
                {
                    CreatRes(ImagePath, newTexture, SpriteName, new Rect(0, 0, newTexture.width, newTexture.height), TagetName);
                }
                else
                {
                    Debug.LogError("没有找到指定资源，无法创建图像,图像路径：" + ImagePath);
                    return;
                }
            }

            if (m_resDic.ContainsKey(ImagePath))
            {
                Image.atlas = m_resDic[ImagePath].m_Atlas;
                Image.spriteName = SpriteName;
                // MakePixelPerfect resizes the widget to the sprite's pixel size.
                Image.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 给Image显示组件赋值
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="ImagePath"></param>
    public void F_ChangeImageAtlasFromResPack(UISprite Image, string res, Texture2D LoadPng,string SpriteName = "AllPngWH", string TagetName = "")
    {
        if (Image != null && res != string.Empty)
        {
            if (F_IsImgInResDic(res, SpriteName) == false)//图片不存在
            {
                // The texture comes from the caller, so a missing LoadPng just returns without a
                // log.
                if (LoadPng != null)
                {

                    CreatRes(res, LoadPng, SpriteName, new Rect(0, 0, LoadPng.width, LoadPng.height),TagetName);

                }
                else
                {
                    return;
                }
            }

            if (m_resDic.ContainsKey(res))
            {
                Image.atlas = m_resDic[res].m_Atlas;
                Image.spriteName = SpriteName;
                Image.MakePixelPerfect();
            }
        }
    }


    /// <summary>
    /// 给Image显示组件部分贴图(10*10图片只拿1*1图片，用9宫格)
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="ImagePath">原始图片路径</param>
    /// <param name="SpriteName">图集内索引名称</param>
    /// <param name="ImageRect">拿取的内容范围所谓图片部分:左下位置，长宽</param>
    public void F_ChangePartImageAtlas(UISprite Image, string ImagePath, string SpriteName, Rect ImageRect, string TagetName = "")
    {
        // Several sprites can be cut from one image. Each call with a new SpriteName adds its
        // ImageRect to the atlas cached under ImagePath, so "btn_n" and "btn_p" taken from one
        // sheet share a single material. A sprite already cached keeps its first rectangle, and a
        // missing texture is not logged.
        if (Image != null && ImagePath != string.Empty && SpriteName != string.Empty )
        {
            if (F_IsImgInResDic(ImagePath, SpriteName) == false)
            {
                Texture2D newTexture = GetPngTexture(ImagePath);
                if (newTexture != null)
                {
                    CreatRes(ImagePath, newTexture, SpriteName, ImageRect, TagetName);
                }
            }

            if (m_resDic.ContainsKey(ImagePath))
            {
                Image.atlas = m_resDic[ImagePath].m_Atlas;
                Image.spriteName = SpriteName;
                Image.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 给Image显示组件赋值
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="ImagePath"></param>
    public void F_ChangeImageTexture(UISprite Image, string ImagePath)
    {
        // Replaces the main texture of the sprite's current atlas material instead of creating a
        // cache entry, so every sprite drawn from that atlas shows the new texture. The sprite
        // must already have an atlas.
        if (Image != null && ImagePath != string.Empty)
        {
            Texture2D newTexture = GetPngTexture(ImagePath);
            if (newTexture != null)
            {
                Image.atlas.spriteMaterial.mainTexture = newTexture;
                Image.MarkAsChangedLite();
                Image.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 给Image显示组件赋值
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="ImagePath"></param>
    public void F_ChangeImageTexture(UISprite Image, Texture2D LoadPng )
    {
        // Same material swap, with a texture the caller already holds.
        if (Image != null)
        {
                if (LoadPng != null)
                {
                    Image.atlas.spriteMaterial.mainTexture = LoadPng;
                    Image.MarkAsChangedLite();
                    Image.MakePixelPerfect();
                }
        }
    }

    /// <summary>
    /// 支持从Texture2d类型直接转
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="TextureData"></param>
    /// <param name="ImageName"></param>
    public void F_ChangeImageFromTexture2d(UISprite Image, Texture2D TextureData, string ImageName, string SpriteName = "AllPngWH", string TagetName = "")
    {
        if (Image != null && TextureData != null && ImageName != string.Empty)
        {
            // Keyed on ImageName: a second call with the same name and sprite reuses the cached
            // atlas and ignores the new TextureData.
            if (F_IsImgInResDic(ImageName, SpriteName) == false)
            {
                CreatRes(ImageName, TextureData, SpriteName, new Rect(0, 0, TextureData.width, TextureData.height), TagetName);
            }
            if (m_resDic.ContainsKey(ImageName))
            {
                Image.atlas = m_resDic[ImageName].m_Atlas;
                Image.spriteName = SpriteName;
                Image.MakePixelPerfect();
            }
        }
        else
        {
            Debug.LogError("没有找到指定资源，无法创建图像");
            return;
        }
    }

    /// <summary>
    /// 给一个Atlas结构赋值
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="TextureData"></param>
    /// <param name="ImageName"></param>
    /// <param name="AnimAtlas"></param>
    public UIAtlas F_ChangeAnimFromTexture2d(Texture2D TextureData, string ImageName, UIAtlas AnimAtlas, string TagetName = "")
    {
        // Builds an atlas over TextureData that takes the sprite list of AnimAtlas, so a texture
        // laid out like an existing animation atlas reuses its frame rectangles. The atlas is
        // cached under ImageName, and later calls with that name return it without looking at the
        // new texture.
        if (TextureData != null && ImageName != string.Empty && AnimAtlas != null)
        {
            if (m_resDic.ContainsKey(ImageName)==false)
            {
                copyNewRes(ImageName,TextureData,AnimAtlas,TagetName);
            }

            if (m_resDic.ContainsKey(ImageName))
            {
                return m_resDic[ImageName].m_Atlas;
            }
            Debug.LogError("未创建成功");

            return null;
        }
        else
        {
            Debug.LogError("没有找到指定资源，无法创建图像");
            return null;
        }
    }

    /// <summary>
    /// Creates the entry only for an unknown key, then always adds a sprite; callers check
    /// F_IsImgInResDic first, which keeps a sprite name from being added twice.
    /// </summary>
    void CreatRes(string ImgName, Texture2D TextureData, string spriteName, Rect ImageRect, string TagetName)
    {
        if (!m_resDic.ContainsKey(ImgName))    //如果没有这块图片，则创建，否则跳过
        {
            //实例化一个动态资源结构
            ManualRes newManualres = new ManualRes();
            newManualres.m_Img = TextureData;
            // The caller's texture is renamed to the cache key.
            newManualres.m_Img.name = ImgName;
            newManualres.m_mat = new Material(Shader.Find("Unlit/Transparent Colored")); //注意这句
            newManualres.m_mat.name = ImgName + "_mat";
            newManualres.m_mat.mainTexture = newManualres.m_Img;
            newManualres.m_ResObj = new GameObject();
            newManualres.m_ResObj.name = ImgName;
            newManualres.m_ResObj.transform.localPosition = new Vector3(0, 0, 0);
            newManualres.m_ResObj.transform.localScale = new Vector3(0, 0, 0);
            newManualres.m_ResObj.transform.localRotation = Quaternion.identity;
            // Holders sit under this manager, so destroying the manager's object also destroys
            // every holder.
            newManualres.m_ResObj.transform.parent = gameObject.transform;
            newManualres.m_Atlas = newManualres.m_ResObj.AddComponent<UIAtlas>();
            newManualres.m_Atlas.spriteMaterial = newManualres.m_mat;
            newManualres.m_TagetName = TagetName;

            m_resDic.Add(ImgName, newManualres);
        }

        if (m_resDic[ImgName].m_Atlas != null)
        {
            createSprite(m_resDic[ImgName].m_Atlas, spriteName, ImageRect);
        }
    }

    /// <summary>
    /// Adds a sprite whose outer rectangle is ImageRect, without checking for an existing sprite of
    /// that name.
    /// </summary>
    void createSprite(UIAtlas Atlas,string spriteName, Rect ImageRect)
    {
        if (Atlas != null)
        {
            UIAtlas.Sprite newSprite = new UIAtlas.Sprite();
            newSprite.name = spriteName; 
            newSprite.outer.Set(ImageRect.x, ImageRect.y, ImageRect.width, ImageRect.height);
            Atlas.spriteList.Add(newSprite);
        }
        else
        {
            Debug.LogError("没有在缓存中加载指定Atlas");
            return;
        }
    }

    /// <summary>
    /// Like CreatRes, but it takes the sprite list of TagetAtlas instead of adding one rectangle.
    /// </summary>
    void copyNewRes(string ImgName,Texture2D TextureData, UIAtlas TagetAtlas, string TagetName)
    {
        if (!m_resDic.ContainsKey(ImgName))    //如果没有这块图片，则创建，否则跳过
        {
            //实例化一个动态资源结构
            ManualRes newManualres = new ManualRes();
            newManualres.m_Img = TextureData;
            newManualres.m_Img.name = ImgName;
            newManualres.m_mat = new Material(Shader.Find("Unlit/Transparent Colored")); //注意这句
            newManualres.m_mat.name = ImgName + "_mat";
            newManualres.m_mat.mainTexture = newManualres.m_Img;
            newManualres.m_ResObj = new GameObject();
            newManualres.m_ResObj.name = ImgName;
            newManualres.m_ResObj.transform.localPosition = new Vector3(0, 0, 0);
            newManualres.m_ResObj.transform.localScale = new Vector3(0, 0, 0);
            newManualres.m_ResObj.transform.localRotation = Quaternion.identity;
            newManualres.m_ResObj.transform.parent = gameObject.transform;
            newManualres.m_Atlas = newManualres.m_ResObj.AddComponent<UIAtlas>();

            newManualres.m_Atlas.spriteList = TagetAtlas.spriteList;// 比较修改体。   

            newManualres.m_Atlas.spriteMaterial = newManualres.m_mat;
            newManualres.m_TagetName = TagetName;
            m_resDic.Add(ImgName, newManualres);
        }
    }

    /// <summary>
    /// 获取Texture2D图片
    /// </summary>
    /// <param name="PathName"></param>
    /// <returns></returns>
    Texture2D GetPngTexture(string PathName)
    {
        // Tries PathName + ".png" in the writable resource folder, then in the streaming folder,
        // then Resources.Load(PathName) without extension. Returns null when none of them has it.
        Texture2D newTexture = null;

        int width = 32;
        int height = 32;

        string FilePathName = System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathName + ".png");

        if (System.IO.File.Exists(FilePathName) == true)      //判断手机或电脑(空间大因为是本地版)中资源是否有，有读取资源
        {
            byte[] tempdata = System.IO.File.ReadAllBytes(FilePathName);
            // 32×32 is only a start size; LoadImage resizes the texture to the decoded image.
            newTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            newTexture.LoadImage(tempdata);
        }
        else if (System.IO.File.Exists(FilePathName = System.IO.Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, PathName + ".png")) == true)   //读取安装包资源
        {
            byte[] tempdata = System.IO.File.ReadAllBytes(FilePathName);
            newTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            newTexture.LoadImage(tempdata);
        }
        else    //如果没有，则读取资源包
        {
            newTexture = Resources.Load(PathName, typeof(Texture2D)) as Texture2D;
        }

        return newTexture;
    }


    /// <summary>
    /// 判断图片是否存在于缓存中
    /// </summary>
    /// <param name="ImagePath">储存键值</param>
    /// <param name="spriteName">图集包索引名</param>
    /// <returns>存在则返回true</returns>
    public bool F_IsImgInResDic(string ImagePath, string spriteName = "AllPngWH")
    {
        // True only when the key exists and its atlas has the named sprite; a key cached under
        // another sprite name gives false.
        if (m_resDic.ContainsKey(ImagePath) && m_resDic[ImagePath].m_Atlas.GetSprite(spriteName) != null)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Returns the atlas for a key whatever sprite names it holds, or null.
    /// </summary>
    public UIAtlas F_IsResInResDic(string ResName)
    {
        if (m_resDic.ContainsKey(ResName) == true)
        {
            return m_resDic[ResName].m_Atlas;
        }
        return null;
    }

    /// <summary>
    /// 移除所有资源
    /// </summary>
    public void F_RemoveAllAtlas()
    {
        //清理内存缓存
        List<string> delNameStr = new List<string>();
        // Keys are collected here and removed after the loop, since a Dictionary cannot be changed
        // while it is enumerated. Entries tagged "loading" keep their texture, material and atlas.
        foreach (KeyValuePair<string, ManualRes> pair in m_resDic)
        {
            if (pair.Value.m_TagetName != "loading")    //当前是公共Loading图片则跳过【用于全体Loading动画播放
            {
                pair.Value.m_Img = null;
                DestroyObject(pair.Value.m_mat);
                pair.Value.m_mat = null;
                DestroyObject(pair.Value.m_Atlas);
                pair.Value.m_Atlas = null;
                DestroyObject(pair.Value.m_ResObj);
                pair.Value.m_ResObj = null;
                delNameStr.Add(pair.Key);
            }            
        }
        for (int i = 0; i < delNameStr.Count; i++)
        {
            if (m_resDic.ContainsKey(delNameStr[i]))
            {
                m_resDic.Remove(delNameStr[i]);
            }
        }

        Resources.UnloadUnusedAssets();
        System.GC.SuppressFinalize(this);
    }

    //将资源从缓存区中卸载
    void DelResByPathName(string pathName)
    {
        // Destroying the holder object also removes its UIAtlas component. The entry then leaves
        // the cache, so the next request for that key rebuilds it.
        if (m_resDic.ContainsKey(pathName))
        {
            DestroyObject(m_resDic[pathName].m_ResObj);
            m_resDic[pathName].m_ResObj = null;
            m_resDic.Remove(pathName);
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    /// <param name="IfGC">是否GC(内存回收)暂时只对Web图片有用</param>
    public void F_DelResByTagetStr(string TagetStr,bool IfGC = true)
    {
        // With IfGC false no entry is removed, but unused assets are still unloaded. An empty
        // TagetStr matches every entry created with the default tag.
        if (IfGC == true)
        {
            List<string> tmpDelName = new List<string>();

            foreach (KeyValuePair<string, ManualRes> pair in m_resDic)
            {
                if (pair.Value.m_TagetName == TagetStr)
                {
                    tmpDelName.Add(pair.Key);
                }
            }
            for (int i = 0; i < tmpDelName.Count; i++)
            {
                DelResByPathName(tmpDelName[i]);
            }
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 给Image显示组件赋值(URl请求图片)
    /// </summary>
    /// <param name="Image"></param>
    /// <param name="ImagePath"></param>
    public void F_ChangeImageAtlasFromWeb(UISprite Image, string Url, string SpriteName = "AllPngWH")
    {
        // The key is "web/" plus the last URL segment without its extension: ".../img/pic.png"
        // gives "/pic.png", then "pic", then "web/pic". The segment must contain a dot, and URLs
        // ending in the same file name share one key.
        string FilePathName = Url.Substring(Url.LastIndexOf('/'));
        FilePathName = FilePathName.Substring(1,FilePathName.LastIndexOf('.')-1);

        FilePathName = "web/" + FilePathName;

        StartCoroutine(DownImgToLocal(Url, FilePathName, Image));
    }

    IEnumerator DownImgToLocal(string url, string FilePathName, UISprite image)
    {
        // Downloads into memory only. Request errors and undecodable bytes are logged and end the
        // coroutine, and a decoded texture goes to F_ChangeImageFromTexture2d with the default
        // sprite name and no tag.
        WWW web = new WWW(url);
        yield return web;
        if (!string.IsNullOrEmpty(web.error))
        {
            Debug.LogError("图片下载失败：" + url + " " + web.error);
            yield break;
        }
        Texture2D newTexture = new Texture2D(32, 32, TextureFormat.ARGB32, false);
        if (newTexture.LoadImage(web.bytes) == false)
        {
            Destroy(newTexture);
            Debug.LogError("下载内容不是有效图片：" + url);
            yield break;
        }

        if (newTexture != null && image != null)
        {
            F_ChangeImageFromTexture2d(image, newTexture,FilePathName);
        }
    }
}
