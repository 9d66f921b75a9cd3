/*
 * Loads AssetBundles from persistent or streaming storage into a name-keyed dictionary and hands
 * out textures, audio clips and text from the loaded bundle. It also keeps local files: it saves
 * and loads PNG images, deletes files and tracks download dates in the settings DB. PNG downloads
 * go through a one-at-a-time queue: F_DownLoadFile enqueues, StartQueue dequeues into the
 * DownImgToLocal coroutine, and that coroutine calls StartQueue again when it finishes. A single
 * resource-pack download runs either on an FTP background thread or in a WWW coroutine, guarded by
 * V_IsDownFile. Update watches both kinds of download for timeouts. Start has to fill the
 * mission-pack name list before loads can pick the streaming-assets path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using NetManager;
using System;
using System.Net;
using System.Threading;

// 负责处理AssetBundle
public class ResHelper : ViewBase
{
    /// <summary>
    /// Loaded bundles keyed by pack name. A pack is only added right after F_CleanAllLoadResPack
    /// empties the dictionary, so it holds at most one bundle.
    /// </summary>
    private Dictionary<string, AssetBundle> m_ResPack = new Dictionary<string, AssetBundle>();
    public int IconDownLoadNum = 0;//当前页面正在进行的下载任务
    public int IconDownLoadMax = 10;//当前页面最大并行进行的下载任务
    /// <summary>
    /// Seconds of frame time gathered since the last stall check on the WWW download path. Update
    /// checks for a stall each time this passes m_timeDownLoadRes (60 s).
    /// </summary>
    private float m_timeDownLoadResGo = 0;
    private float m_timeDownLoadRes = 60f;
    private List<string> m_HasMissionResName; //已加载了的正式关卡
    /// <summary>
    /// Tick count of the last sign of FTP progress. It is set when the thread starts and again
    /// after every chunk written.
    /// </summary>
    private long m_startTime = 0;
    /// <summary>
    /// WWW progress (0 to 1) recorded at the previous stall check. It is compared with the current
    /// progress every 60 s.
    /// </summary>
    private float readCountAll = 0;
    /// <summary>
    /// Counted in DateTime ticks of 100 ns: 60000000*10 = 600,000,000 ticks = 60 s without a new
    /// FTP chunk before Update treats the transfer as stalled.
    /// </summary>
    private float m_TimeOutWait = 60000000*10;

    /// <summary>
    /// Queue watchdog. The timer is reset when StartQueue starts an item and when an item ends, so
    /// each image download gets 5 s before Update clears the whole queue.
    /// </summary>
    private float m_DownLoadQueueTimeGo = 0f;//队列超时计时
    private float m_DownLoadQueueTimeOut = 5f;//队列超时时间
    private bool m_DownLoadQueueWorking = false;//是否在下载了
    /// <summary>
    /// Picks the FTP thread or the WWW coroutine in F_StartDownLoadResPack, Update and
    /// StopDownLoad. It has to stay the same for the whole of one download.
    /// </summary>
    public bool m_IfFtp = false;
    /// <summary>
    /// Image downloads waiting their turn, served first in, first out.
    /// </summary>
    public Queue<PostQueueInfo2> ListQueue = new Queue<PostQueueInfo2>();
    /// <summary>
    /// False while one DownImgToLocal is running. StartQueue returns early then, so images download
    /// one at a time.
    /// </summary>
    private bool PostQueueIdle = true;
    private ScenceView ScenceViewObj;
    /// <summary>
    /// safeUseDB runs first, then InitHasMissionResInfo, which reads a string from the DB manager.
    /// </summary>
    void Start()
    {
        safeUseDB();
        InitHasMissionResInfo();
    }

    /// <summary>
    /// Two separate watchdogs: one for the single resource-pack download and one for the image
    /// queue.
    /// </summary>
    void Update()
    {
        if (V_IsDownFile)
        {
            if (m_IfFtp)
            {
                // FTP stall: the background thread is aborted, then the file stream it writes to
                // is closed, and the caller gets "0". The .tmp file stays on disk, so the next
                // F_StartDownLoadResPack resumes from its length.
                if (DateTime.Now.Ticks - m_startTime > m_TimeOutWait)
                {
                    V_IsDownFile = false;
                    Debuger.Log("下载过程1");
                    m_tmpThread.Abort();
                    Debuger.Log("下载过程2");
                    m_DownLoadFileStream.Close();
                    Debuger.Log("下载过程3");
                    if (ftpStream != null)
                    {
                        Debuger.Log("下载过程4");
                    }
                    if (response != null)
                    {
                        Debuger.Log("下载过程5");
                    }
                    if (DownFinsh_CallBack != null)
                    {
                        Debug.Log("下载超时");
                        DownFinsh_CallBack("0");
                    }
                }
            }
            else
            {
                // Progress is checked only once per 60 s window. For example, progress 0.42 at one
                // check and 0.42 at the next differs by less than 0.0001, so the download is
                // dropped; 0.42 then 0.50 just records 0.50.
                m_timeDownLoadResGo += Time.deltaTime;
                if (m_timeDownLoadResGo > m_timeDownLoadRes)
                {
                    m_timeDownLoadResGo = 0;
                    if (downRes.progress - readCountAll < 0.0001)
                    {
                        readCountAll = 0;
                        V_IsDownFile = false;
                        // Stopping by string name works because DownResToLocal was started with
                        // the string overload of StartCoroutine.
                        StopCoroutine("DownResToLocal");
                        downRes.Dispose();
                        downRes = null;
                        Debuger.Log("下载过程Abort");
                        if (DownFinsh_CallBack != null)
                        {
                            Debug.Log("下载超时");
                            DownFinsh_CallBack("0");
                        }
                    }
                    else
                    {
                        readCountAll = downRes.progress;
                    }
                }
            }
        }

        // When the queue times out, every pending item is cleared and StartQueue is called on an
        // empty queue, which clears the working flag and sets HasCheckActivity back to true. A
        // DownImgToLocal already in flight is not stopped. When its WWW returns it still saves the
        // image and calls StartQueue again.
        if (m_DownLoadQueueWorking)
        {
            m_DownLoadQueueTimeGo += Time.deltaTime;
            if (m_DownLoadQueueTimeGo > m_DownLoadQueueTimeOut)
            {
                Debug.Log("下载超时,清空队列");
                m_DownLoadQueueWorking = false;
                m_DownLoadQueueTimeGo = 0f;
                ListQueue.Clear();
                PostQueueIdle = true;
                StartQueue();
            }
        }
    }

    // 加载资源包
    public void F_LoadResPack(string name, string path, GameObject callBackObj = null, string BackFun = "LoadFinsh", bool isTestExits = true)
    {
        // 重复加载直接返回
        if (m_ResPack.ContainsKey(name))
        {
            // A pack already in the dictionary is reported as "1" without being loaded again, even
            // in existence-test mode. Callers receive "1" for present or loaded and "-1" for
            // missing or failed.
            if (callBackObj != null)
            {
                callBackObj.SendMessage(BackFun, "1");
            }
            return;
        }
        // The result arrives later through SendMessage on callBackObj. With a null callBackObj the
        // load still runs but nothing is reported.
        StartCoroutine(GetTextureInResPack(name, path, callBackObj, BackFun, isTestExits));
    }

    private IEnumerator GetTextureInResPack(string packName, string path, GameObject callBackObj, string BackFun, bool isTestExits)
    {
        string AllPath = Path.Combine(Application.persistentDataPath, path);
        string AllPathFile = string.Empty;
        if (F_IsHasMissionRes(packName))
        {
            AllPath = Path.Combine(Application.streamingAssetsPath, path);
            AllPathFile = AllPath;
        }
        else
        {
            AllPathFile = "file://" + AllPath;
            if (isTestExits)
            {
                if (callBackObj != null)
                {
                    callBackObj.SendMessage(BackFun, File.Exists(AllPath) ? "1" : "-1");
                }
                yield break;
            }
        }
        Debuger.Log("加载资源包路径为：" + AllPathFile);
        WWW bundle = new WWW(AllPathFile);
        yield return bundle;
        if (bundle.assetBundle != null)
        {
            // In test mode a mission pack is really loaded and then unloaded with Unload(true),
            // which frees the bundle and its assets, so nothing is kept.
            if (isTestExits)
            {
                bundle.assetBundle.Unload(true);
                if (callBackObj != null)
                {
                    callBackObj.SendMessage(BackFun, "1");
                }
            }
            else
            {
                // Loading a new pack first unloads every earlier one with Unload(false), so assets
                // already taken from them stay usable while the dictionary keeps only the newest
                // pack.
                F_CleanAllLoadResPack();
                if (!m_ResPack.ContainsKey(packName))
                {
                    AssetBundle res = bundle.assetBundle;
                    m_ResPack.Add(packName, res);
                }
                if (callBackObj != null)
                {
                    callBackObj.SendMessage(BackFun, "1");
                }
            }
        }
        else
        {
            // The load failed or the file did not hold a bundle, so assetBundle is null; the WWW
            // error and path are logged.
            Debuger.LogError("加载资源包" + packName + "失败，失败原因为：" + bundle.error + "包路径为：" + AllPathFile);
            if (callBackObj != null)
            {
                callBackObj.SendMessage(BackFun, "-1");
            }
        }
    }

    //初始化已经加载过的关卡包
    private void InitHasMissionResInfo()
    {
        // The DB string is a comma-separated list of pack names. F_IsHasMissionRes compares them
        // exactly, so letter case and stray spaces count.
        string[] tmpStr = m_ControlMgr.m_DBMgr.F_GetStrById(50010).Split(',');
        m_HasMissionResName = new List<string>(tmpStr);
    }


    // 判断已加载
    public bool F_IsLoadResPack(string name)
    {
        if (m_ResPack.ContainsKey(name))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks for ms/&lt;name&gt;.assetbundle under V_ResPath. For example, "ch1" becomes
    /// "ms/ch1.assetbundle".
    /// </summary>
    public bool F_IsExitsResPackFile(string packName)
    {
        string filePath = "ms/" + packName + ".assetbundle";
        return F_IsExitsFileInRes(filePath);
    }

    /// <summary>
    /// Same relative name as F_IsExitsResPackFile, but checked under V_StreamPath.
    /// </summary>
    public bool F_IsExitsFileInFile(string packName)
    {
        string filePath = "ms/" + packName + ".assetbundle";
        return F_IsExitsFileInStream(filePath);
    }

    public Texture2D F_GetTextureInResPack(string packName, string ResName)
    {
        // A missing pack or asset comes back as null and casts to null. An asset of another type
        // under that name makes the direct cast throw InvalidCastException. The same holds for the
        // audio and text getters.
        Texture2D tex = (Texture2D)getObjFromResPack(packName, ResName);
        if (tex != null)
        {
            return tex;
        }
        Debuger.Log("在资源包：" + packName + "中没有找到图片：" + ResName);
        return null;
    }

    public AudioClip F_GetAudioClipInResPack(string packName, string ResName)
    {
        AudioClip clip = (AudioClip)getObjFromResPack(packName, ResName);
        if (clip != null)
        {
            return clip;
        }
        Debuger.Log("在资源包：" + packName + "中没有找到声效：" + ResName);
        return null;
    }

    public string F_GetStringInResPack(string packName, string ResName)
    {
        TextAsset txt = (TextAsset)getObjFromResPack(packName, ResName);
        if (txt != null)
        {
            string str = txt.text;
            return str;
        }
        Debuger.Log("在资源包：" + packName + "中没有找到配置文件：" + ResName);
        return null;
    }

    /// <summary>
    /// Returns null when the pack is not loaded or the bundle has no asset with that name.
    /// </summary>
    private UnityEngine.Object getObjFromResPack(string packName, string ResName)
    {
        if (m_ResPack.ContainsKey(packName))
        {
            UnityEngine.Object tmpObj = m_ResPack[packName].Load(ResName);
            if (tmpObj != null)
            {
                return tmpObj;
            }
        }
        return null;
    }

    //切换[场景|功能]时，需要释放之前的资源包
    public void F_CleanAllLoadResPack()
    {
        // Unload(false) frees each bundle's data but keeps objects already loaded from it, so
        // textures handed out earlier stay valid after the dictionary is cleared.
        if (m_ResPack.Count > 0)
        {
            Dictionary<string, AssetBundle>.Enumerator temp =
                m_ResPack.GetEnumerator();
            while (temp.MoveNext())
            {
                KeyValuePair<string, AssetBundle> ab = temp.Current;
                ab.Value.Unload(false);
            }

            m_ResPack.Clear();
        }
    }

    /// <summary>
    /// Both existence checks take the name relative to a DB-provided root: V_ResPath here,
    /// V_StreamPath below.
    /// </summary>
    public bool F_IsExitsFileInRes(string fileName)
    {
        string PathFile = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, fileName);
        return File.Exists(PathFile);
    }
    public bool F_IsExitsFileInStream(string fileName)
    {
        string PathFile = Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, fileName);
        return File.Exists(PathFile);
    }



    /// <summary>
    /// The folder is everything before the last '/' of the combined path; for example, "icon/a.png"
    /// gives the folder ending in "icon". It is created if missing, and WriteAllBytes overwrites
    /// any existing file. Null textures and empty paths are ignored.
    /// </summary>
    public void F_SaveImgFromTexture(string PathFile, Texture2D Tex)
    {
        if (Tex != null && !string.IsNullOrEmpty(PathFile))
        {
            string fullPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
            fullPath = fullPath.Substring(0, fullPath.LastIndexOf('/'));
            //如果不存在改文件夹则创建
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }
            fullPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
            //将图片信息以png图片文件存到文件系统
            byte[] imgInfo = Tex.EncodeToPNG();
            File.WriteAllBytes(fullPath, imgInfo); 
        }
    }

    /// <summary>
    /// The 32x32 size is only a placeholder, because LoadImage resizes the texture to the decoded
    /// image. Null is returned for an empty path or a missing file.
    /// </summary>
    public Texture2D F_LoadImgFromResFile(string PathFile)
    {
        if (!string.IsNullOrEmpty(PathFile))
        {
            string fullPath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, PathFile);
            int Width = 32, Height = 32;
            //存在该图片
            if (File.Exists(fullPath))
            {
                byte[] imgInfo = File.ReadAllBytes(fullPath);
                Texture2D texture = new Texture2D(Width, Height, TextureFormat.ETC2_RGBA8, false);
                texture.LoadImage(imgInfo);
                return texture;
            }
        }
        return null;
    }

    /// <summary>
    /// Same as F_LoadImgFromResFile but reads under V_StreamPath.
    /// </summary>
    public Texture2D F_LoadImgFromStreamFile(string PathFile)
    {
        if (!string.IsNullOrEmpty(PathFile))
        {
            string fullPath = Path.Combine(m_ControlMgr.m_DBMgr.V_StreamPath, PathFile);
            int Width = 32, Height = 32;
            //存在该图片
            if (File.Exists(fullPath))
            {
                byte[] imgInfo = File.ReadAllBytes(fullPath);
                Texture2D texture = new Texture2D(Width, Height, TextureFormat.ETC2_RGBA8, false);
                texture.LoadImage(imgInfo);
                return texture;
            }
        }
        return null;
    }

    public void F_ChangeResTime(string path)
    {
    }

    /// <summary>
    /// Returns [year, month, day] of local time. F_DeleteFileNearRes reads this stored list back by
    /// index to build a DateTime.
    /// </summary>
    public List<int> F_GetDateTime()
    {
        List<int> tmpTime = new List<int>();
        DateTime NowTime = DateTime.Now;
        tmpTime.Add(NowTime.Year);
        tmpTime.Add(NowTime.Month);
        tmpTime.Add(NowTime.Day);
        return tmpTime;
    }


    //删除指定文件
    public bool F_DeleteFile(string pathName)
    {
        // The path is relative to V_ResPath. Returns true only when the file existed and was
        // deleted.
        string PathFile = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, pathName);
        if (File.Exists(PathFile))
        {
            FileInfo ioTest = new FileInfo(PathFile);
            ioTest.Delete();
            return true;
        }
        return false;
    }

    //删除指定文件夹内的所有文件
    public void F_DelPathAllFile(string path)
    {
        // The path is used as given, not joined to V_ResPath. Only top-level files are deleted;
        // subfolders and their contents stay.
        if (Directory.Exists(path))
        {
            if (Directory.GetFiles(path).Length > 0)
            {
                foreach (var item in Directory.GetFiles(path))
                {
                    File.Delete(item);
                }
            }
        }
    }

    //删除指定文件夹内最近活跃度在DayTime天以下的文件(天为单位)
    public void F_DeleteFileNearActive(string path, float DayTime)
    {
        // Age is measured from the file's creation time, and files at least DayTime days old are
        // deleted. With DayTime 7, a file created 8 days ago is removed and one created 3 days ago
        // is kept.
        string PathFile = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, path);
        if (Directory.Exists(PathFile))
        {
            if (Directory.GetFiles(PathFile).Length > 0)
            {
                foreach (var item in Directory.GetFiles(PathFile))
                {
                    DateTime createTime = Directory.GetCreationTime(item);
                    if ((DateTime.Now.Subtract(createTime).TotalDays) >= DayTime)
                    {
                        File.Delete(item);
                    }
                }
            }
        }
    }
    //检查下载后没有写入下载位置的文件
    public void F_CheckResFileNoWrite()
    {
        // Every chapter whose ms/<name>.assetbundle exists under V_ResPath and has no date record
        // yet gets today's date saved under its chapter id. Chapters that already have a record
        // keep their first date.
        string tmpPath = string.Empty;
        string tmpFile = string.Empty;
        List<int> tmpTime = new List<int>();
        int tmpKeyId = 0;
        //遍历关卡部分
        for (int i = 0; i < m_ControlMgr.m_DBMgr.m_MissionDB.V_MissionNum; i++)
        {
            tmpPath = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(i).name;
            tmpFile = "ms/" + tmpPath + ".assetbundle";
            tmpFile = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, tmpFile);
            if (File.Exists(tmpFile))
            {
                tmpKeyId = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoByIndex(i).Id;
                if (m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey() != null)
                {
                    if (m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey().Contains(tmpKeyId))
                    {
                    }
                    else
                    {
                        tmpTime = F_GetDateTime();
                        m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(tmpKeyId, tmpTime);
                    }
                }
                else//为空则增加
                {
                    tmpTime = F_GetDateTime();
                    m_ControlMgr.m_DBMgr.m_SettingDB.F_SaveMissionRes(tmpKeyId, tmpTime);
                }

            }
        }
    }


    //删除指定文件夹内最近活跃度（Setting.DB）在DayTime天以下的文件(天为单位)
    public void F_DeleteFileNearRes(string path, float DayTime)
    {
        // Each stored record must hold at least three ints: year, month, day. A record whose file
        // is missing is dropped. A record whose file exists is dropped once it is at least DayTime
        // days old; for example, with DayTime 30 a 31-day-old record goes. Only the settings
        // record is removed; the file stays on disk.
        List<int> tmpKeyList = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionResKey();
        List<int> tmpTimeList = new List<int>();
        string tmpPath = string.Empty;
        string tmpFile = string.Empty;
        DateTime tmpTime = new DateTime();
        if (tmpKeyList != null)
        {
            for (int i = 0; i < tmpKeyList.Count; i++)
            {
                tmpTimeList = m_ControlMgr.m_DBMgr.m_SettingDB.F_GetMissionRes(tmpKeyList[i]);
                tmpTime = new DateTime(tmpTimeList[0], tmpTimeList[1], tmpTimeList[2]);
                if (m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(tmpKeyList[i]) != null)
                {
                    tmpPath = m_ControlMgr.m_DBMgr.m_MissionDB.F_GetChapterInfoById(tmpKeyList[i]).name;

                }
                tmpFile = path + "/" + tmpPath + ".assetbundle";
                tmpFile = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, tmpFile);
                if (File.Exists(tmpFile))
                {
                    if ((DateTime.Now.Subtract(tmpTime).TotalDays) >= DayTime)
                    {
                        //删除保存下载信息
                        m_ControlMgr.m_DBMgr.m_SettingDB.F_DelMissionRes(tmpKeyList[i]);
                    }
                }
                else
                {
                    //文件不存在的情况下清除掉文件下载记录
                    m_ControlMgr.m_DBMgr.m_SettingDB.F_DelMissionRes(tmpKeyList[i]);
                }
            }
        }
    }

    //下载指定图片
    public void AddPostQueue(string url, string PathName, RequestCallbackStringTable callBackFun)
    {
        // Only enqueues the item; StartQueue has to be called to process it.
        PostQueueInfo2 tmpObj = new PostQueueInfo2();
        tmpObj.url = url;
        tmpObj.PathName = PathName;
        tmpObj.callBackFun = callBackFun;
        ListQueue.Enqueue(tmpObj);
        Debuger.LogError(tmpObj.url + ":" + tmpObj.PathName + "入列2");
    }

    private void ScanQueue()
    {
        // Dequeue throws on an empty queue; StartQueue calls this only after checking Count > 0.
        PostQueueInfo2 tmpInfo = ListQueue.Dequeue();
        Debuger.LogError(tmpInfo.url + ":" + tmpInfo.PathName + "出列2");
        StartCoroutine(DownImgToLocal(tmpInfo.url, tmpInfo.PathName, tmpInfo.callBackFun));
    }

    /// <summary>
    /// Starts the next image only when none is running. While the queue works, HasCheckActivity is
    /// false and the ScenceView background object on "Camera" is shown if present; an empty queue
    /// sets HasCheckActivity back to true. Exceptions are logged and not rethrown.
    /// </summary>
    private void StartQueue()
    {
        if (!PostQueueIdle)
        {
            return;
        }

        if (ListQueue.Count > 0)
        {
            try
            {
                if (GameObject.Find("Camera") && GameObject.Find("Camera").GetComponent<ScenceView>())
                {
                    ScenceViewObj = GameObject.Find("Camera").GetComponent<ScenceView>();
                    ScenceViewObj.CheckMisInfoBg.SetActive(true);
                }
                
                m_ControlMgr.m_PhoneHelper.HasCheckActivity = false;
                m_DownLoadQueueWorking = true;
                m_DownLoadQueueTimeGo = 0f;
                PostQueueIdle = false;
                ScanQueue();
            }
            catch (Exception ex)
            {
                Debug.LogError("执行队列2出错了：" + ex);
            }
        }
        else
        {
            Debuger.LogError("队列2没有任务了");
            m_DownLoadQueueWorking = false;
            m_ControlMgr.m_PhoneHelper.HasCheckActivity = true;
        }
    }
    public void F_DownLoadFile(string url, string PathName, RequestCallbackStringTable DownFinsh = null)
    {
        // Only URLs whose last four characters are exactly ".png" are accepted, so "a.PNG" is
        // rejected. A URL shorter than four characters makes Remove throw
        // ArgumentOutOfRangeException.
        string tmpStr = url.Remove(0, url.Length - 4);
        if (tmpStr != ".png")
        {
            Debug.Log("下载指定文件地址有误：(" + url + ")请检查!");
            return;
        }

        Debug.Log("下载指定文件：(" + url + ")文件名:"+ PathName);
        // If an image is already downloading, StartQueue returns at once and this item waits until
        // that download calls StartQueue again.
        AddPostQueue(url, PathName, DownFinsh);
        StartQueue();

    }




    /// <summary>
    /// 下载网络图片到本地
    /// </summary>
    /// <param name="url">如：http://xxx/xxx.png</param>
    /// <param name="FilePathName">保存路径名</param>
    private IEnumerator DownImgToLocal(string url, string FilePathName,RequestCallbackStringTable DownFinsh)
    {
        // After a 0.1 s pause the URL is fetched. The callback gets "" only when there is no error
        // and the bytes decode as an image; otherwise it is not called at all. Either way the
        // watchdog is reset, the queue is marked idle and the next item starts.
        yield return new WaitForSeconds(0.1f);
        WWW web;
        web = new WWW(url);
        yield return web;

        if (web.error == null)
        {
            // 2x2 is a placeholder size; LoadImage resizes the texture to the decoded image.
            Texture2D newTexture = new Texture2D(2, 2);
            if (newTexture.LoadImage(web.bytes))
            {
                F_SaveImgFromTexture(FilePathName , newTexture);
                if (DownFinsh != null)
                {
                    DownFinsh("");
                }
            }
        }

        m_DownLoadQueueTimeGo = 0f;
        PostQueueIdle = true;
        StartQueue();
    }

    #region 下载文件ftp或http
    //-----------------------------下载文件------------开始
    
    private string m_DownFileTmpPath = string.Empty;
    /// <summary>
    /// The FTP path writes into m_DownFileTmpPath (final path plus ".tmp") and moves it to this
    /// name only after the last byte. The WWW path writes this file directly.
    /// </summary>
    private string m_DownFilePath = string.Empty;
    private string m_DownUrl = string.Empty;
    private string m_FtpUserName = "FTP_USERNAME";
    private string m_FtpPassWord = "FTP_PASSWORD";
    /// <summary>
    /// True while a pack download is running. F_StartDownLoadResPack ignores new requests then, and
    /// each finishing or failing branch checks it so that only the first one reports.
    /// </summary>
    public bool V_IsDownFile = false;
    public string V_DownLoadName = string.Empty;
    /// <summary>
    /// Replaced by the FTP SIZE reply in bytes. The WWW path never sets it.
    /// </summary>
    public long V_DownFileSize = 10000000;
    /// <summary>
    /// Bytes already in the .tmp file, including any resumed part. The FTP request uses it as
    /// ContentOffset.
    /// </summary>
    public long V_FinshFileSize = 0;

    private FileStream m_DownLoadFileStream;
    private FtpWebRequest m_FtpDownRequest;
    private FtpWebResponse response;
    private Stream ftpStream;
    public WWW downRes;

    /// <summary>
    /// Called with "1" on success and with "0" on failure, timeout or stop. On the FTP path it runs
    /// on the background thread.
    /// </summary>
    public RequestCallbackStringTable DownFinsh_CallBack;

    public bool m_IfDownLoadNExtLevel = false;//是否要下载下一关
    private Thread m_tmpThread;
    /// <summary>
    /// FileName is relative to V_ResPath, and the folder before its last '/' is created. The
    /// caller's callback and names are stored in fields read later by the thread, the coroutine,
    /// Update and StopDownLoad.
    /// </summary>
    public void F_StartDownLoadResPack(string URL, string FileName,string ResName,RequestCallbackStringTable DownFinsh = null)
    {

        if (V_IsDownFile == false)
        {
            m_ControlMgr.m_PhoneHelper.GetTimingTrackLelDownloadStart();
            m_DownFilePath = Path.Combine(m_ControlMgr.m_DBMgr.V_ResPath, FileName);
            m_DownFileTmpPath = m_DownFilePath + ".tmp" ;
            V_DownLoadName = ResName;
            DownFinsh_CallBack = DownFinsh;
            m_DownUrl = URL;
            V_FinshFileSize = 0;
            string fullPath = m_DownFilePath.Substring(0, m_DownFilePath.LastIndexOf('/'));
            if (!Directory.Exists(fullPath))
            {
                Directory.CreateDirectory(fullPath);
            }

            Debuger.LogError("下载文件路径为：" + m_DownFilePath);

            if (m_IfFtp)
            {
                // Resume: an existing .tmp is opened and its length becomes the start offset.
                // Seeking that far from position 0 puts new bytes at the end. For example, a
                // 3,000,000-byte .tmp asks the server to start at byte 3,000,000.
                if (File.Exists(m_DownFileTmpPath))
                {
                    m_DownLoadFileStream = File.OpenWrite(m_DownFileTmpPath);
                    V_FinshFileSize = m_DownLoadFileStream.Length;
                    Debuger.LogError("找到之前下载过的文件，已经下载了：" + V_FinshFileSize);
                    m_DownLoadFileStream.Seek(V_FinshFileSize, SeekOrigin.Current);
                }
                else
                {
                    m_DownLoadFileStream = new FileStream(m_DownFileTmpPath, FileMode.Create);
                    V_FinshFileSize = 0;
                }
                // The stall clock starts before the thread does, so the first 60 s also cover
                // connecting.
                m_startTime = DateTime.Now.Ticks;
                m_tmpThread = new Thread(DownLoadingFun);
                m_tmpThread.IsBackground = true;
                m_tmpThread.Start();
                V_IsDownFile = true;
            }
            else
            {
                // The WWW path always starts from zero and resets the stall trackers used by
                // Update.
                V_FinshFileSize = 0;
                m_timeDownLoadResGo = 0;
                readCountAll = 0;
                V_IsDownFile = true;
                StartCoroutine("DownResToLocal");
            }
        }

    }

    /// <summary>
    /// Ticks/10000 is milliseconds, used only to log how long the request took. On success
    /// downRes.bytes is written to the final path, DownLoadComplete is sent and the callback gets
    /// "1". Any WWW error reports "0", but only while V_IsDownFile is still true.
    /// </summary>
    private IEnumerator DownResToLocal()
    {
        DateTime dateTime = DateTime.Now;
        long OutLogTime = dateTime.Ticks / 10000;

        Debug.LogError(OutLogTime + ",下载请求：" + m_DownUrl);
        downRes = new WWW(m_DownUrl);
        yield return downRes;
        Debug.LogError((DateTime.Now.Ticks / 10000 - OutLogTime) + ",下载完成：" + m_DownUrl);
        if (downRes.error == null)
        {
            if (V_IsDownFile == true)
            {
                FileStream myFileStream = new FileStream(m_DownFilePath, FileMode.Create);
                myFileStream.Write(downRes.bytes, 0, downRes.bytesDownloaded);
                Debuger.LogError("下载完成");
                V_IsDownFile = false;
                myFileStream.Flush();
                myFileStream.Close();//关闭文件
                Debuger.LogError("移动文件完成");
                m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DownLoadComplete, "1", null);
                //断开下载连接
                Debuger.Log("下载过程Abort");

                StopCoroutine("DownResToLocal");
                downRes.Dispose();
                downRes = null;

                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("1");
                }
            }
        }
        else
        {
            if (V_IsDownFile == true)
            {
                m_timeDownLoadResGo = 0;
                readCountAll = 0;
                Debug.Log("下载过程中出错，错误信息为：" + downRes.error);
                V_IsDownFile = false;

                StopCoroutine("DownResToLocal");
                downRes.Dispose();
                downRes = null;

                Debuger.Log("下载过程Abort");
                //断开下载连接
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }
        }
    }

    /// <summary>
    /// When a download is running, V_DownLoadName is passed to the level DB first if it is set. On
    /// the FTP path the thread is aborted and the file is closed; the .tmp stays for resuming. The
    /// callback gets "0" only when the ftpStream and response fields are both non-null. On both
    /// paths the callback field is then cleared, so no later branch can call it again.
    /// </summary>
    public void StopDownLoad()
    {
        if (V_IsDownFile)
        {
            if (V_DownLoadName != string.Empty)
            {
                m_ControlMgr.m_DBMgr.m_LvDB.F_Insert(V_DownLoadName);
            }

            if (m_IfFtp)
            {
                V_IsDownFile = false;
                m_tmpThread.Abort();
                m_DownLoadFileStream.Close();
                if(ftpStream!= null&& response!= null)
                {
                    if (DownFinsh_CallBack != null)
                    {
                        DownFinsh_CallBack("0");
                        DownFinsh_CallBack = null;
                    }
                }
            }
            else
            {
                m_timeDownLoadResGo = 0;
                readCountAll = 0;
                Debug.Log("下载过程中出错，错误信息为：" + downRes.error);
                //断开下载连接
                V_IsDownFile = false;

                StopCoroutine("DownResToLocal");
                downRes.Dispose();
                downRes = null;
                Debuger.Log("下载过程Abort");
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                    DownFinsh_CallBack = null;
                }
            }
            
        }
    }
    /// <summary>
    /// First a SIZE request fills V_DownFileSize. Then RETR starts at V_FinshFileSize and the data
    /// is copied in 2048-byte chunks, each chunk refreshing m_startTime for the stall check. When
    /// finished, the streams are closed and the .tmp is renamed to the final path. An Abort from
    /// Update or StopDownLoad raises ThreadAbortException, which catch (Exception) takes;
    /// V_IsDownFile is already false then, so no second "0" is sent.
    /// </summary>
    private void DownLoadingFun()
    {
        try
        {
            Uri url = new Uri(m_DownUrl);
            FtpWebRequest sizeRequest = (FtpWebRequest)WebRequest.Create(url);  //使用URL构建FtpWebRequest实例化对象。

            sizeRequest.Method = WebRequestMethods.Ftp.GetFileSize;
            sizeRequest.Credentials = new NetworkCredential(m_FtpUserName, m_FtpPassWord);
            FtpWebResponse sizeResponse = sizeRequest.GetResponse() as FtpWebResponse;
            V_DownFileSize = sizeResponse.ContentLength;
            sizeResponse.Close();

            m_FtpDownRequest = (FtpWebRequest)WebRequest.Create(url);  //使用URL构建FtpWebRequest实例化对象。
            m_FtpDownRequest.Method = "RETR";
            m_FtpDownRequest.ContentOffset = V_FinshFileSize;
            m_FtpDownRequest.UseBinary = true;
            m_FtpDownRequest.Credentials = new NetworkCredential(m_FtpUserName, m_FtpPassWord);    //验证
        }
        catch (Exception ex)
        {
            if (V_IsDownFile == true)
            {
                V_IsDownFile = false;
                Debug.LogError("ftp下载错误：" + ex.Message);
                m_DownLoadFileStream.Flush();
                m_DownLoadFileStream.Close();
                Debuger.Log("下载过程Abort");
                //断开下载连接
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }

            return;
        }
        Debuger.Log("获得文件大小为（mb）：" + V_DownFileSize);
        try
        {
            response = m_FtpDownRequest.GetResponse() as FtpWebResponse;
            ftpStream = response.GetResponseStream();
            int tmpReadCount = 0;
            int maxSize = 2048;
            byte[] btArray = new byte[maxSize];

            tmpReadCount = ftpStream.Read(btArray, 0, maxSize);
            while (tmpReadCount > 0)
            {
                m_startTime = DateTime.Now.Ticks;
                m_DownLoadFileStream.Write(btArray, 0, tmpReadCount);
                V_FinshFileSize += tmpReadCount;//赋值给进度文件,方便应用程序显示下载进度
                tmpReadCount = ftpStream.Read(btArray, 0, maxSize);
            }
        }
        catch (Exception ex)
        {
            if (V_IsDownFile == true)
            {
                Debug.Log("下载过程中出错，错误信息为：" + ex.Message);
                V_IsDownFile = false;
                m_DownLoadFileStream.Flush();
                m_DownLoadFileStream.Close();
                if (ftpStream != null)
                {
                    ftpStream.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
                Debuger.Log("下载过程Abort");
                //断开下载连接
                if (DownFinsh_CallBack != null)
                {
                    DownFinsh_CallBack("0");
                }
            }

            return;
        }

        Debuger.LogError("下载完成");
        // Cleared before closing the streams, so Update's stall check no longer aborts the thread
        // during the final rename.
        V_IsDownFile = false;

        ftpStream.Close();

        m_DownLoadFileStream.Close();   //关闭临时文件

        response.Close();
        File.Move(m_DownFileTmpPath, m_DownFilePath);
        Debuger.LogError("移动文件完成");
        m_ControlMgr.m_EventMgr.SendEvent(EM_GAMEEVENT.DownLoadComplete, "1", null);
        Debuger.Log("下载过程Abort");
        if (DownFinsh_CallBack != null)
        {
            DownFinsh_CallBack("1");
        }
    }
    //-----------------------------下载文件------------结束
    #endregion

    #region 已下载的关内文件处理
    public bool F_IsHasMissionRes(string MissionName)
    {
        // Returns false before InitHasMissionResInfo has run, because the list is still null then.
        if (m_HasMissionResName != null && m_HasMissionResName.Contains(MissionName))
        {
            return true;
        }
        return false;
    }
    #endregion


}
