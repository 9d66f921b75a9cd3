// The scene registry: what the Unity player would load from the built scenes. Each builder creates only the
// objects, names and tags the code looks up and wires the inspector fields the code reads; Awake waits until
// the builder returns (the engine holds it back during a scene build).
using System;
using NetManager;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        public const string First = "UserLogin";

        /// <summary>Fills the scene registry (call again after Engine.Reset).</summary>
        public static void Register()
        {
            Engine.RegisterScene("UserLogin", BuildUserLogin);
            Engine.RegisterScene("Scence", BuildLobby);
            Engine.RegisterScene("test", BuildPackLoading);
            Engine.RegisterScene("Game", BuildGame);
            Engine.RegisterScene("MiniGame", BuildMiniGame);
            // Placeholders: nothing in src/ runs in the double-up scenes (README).
            // "Quit" is the scene the code loads to leave the game (the lobby's quit button, GameSysErr): no
            // script of src/ belongs to it, and loading it ends the program.
            Engine.RegisterScene("Quit", Application.Quit);
            foreach (string name in new[] { "SameDouble", "Redouble", "PicksDouble", "PicksMutli" })
                Engine.RegisterScene(name, BuildPlaceholder);
            WirePopups();
        }

        /// <summary>Placeholder scene: only the "Camera" every scene has (AlertManager hangs its pop-ups under it).</summary>
        static void BuildPlaceholder()
        {
            new GameObject("Camera");
        }

        static void BuildUserLogin()
        {
            // The persistent object survives a reload of this scene (FBHelper, Slots_RowPre load "UserLogin" again): made once.
            if (GameObject.FindGameObjectWithTag("ControlManager") == null) BuildControlManager();

            GameObject camera = new GameObject("Camera");
            GameObject viewObj = Off(Child(camera, "UserLoginView"));
            // the splash: after its NextTime seconds it goes and shows the login view ("Loig")
            Child(camera, "Belravex").AddComponent<Belravex_pre>().Loig = viewObj;
            UserLoginView view = viewObj.AddComponent<UserLoginView>();
            view.BGSound = new AudioClip { name = "BGSound" };

            GameObject loadingObj = Child(viewObj, "LoadingPanel");
            loadingObj.SetActive(false);
            UserLoadingMgr loading = loadingObj.AddComponent<UserLoadingMgr>();
            loading.ViewObj = viewObj;
            loading.LoadingAnim = Child(loadingObj, "LoadingAnim");
            loading.prog_Load = Child(loadingObj, "prog_Load").AddComponent<UISlider>();
            loading.LoadingNum = Child(loadingObj, "LoadingNum").AddComponent<UILabel>();

            GameObject initObj = Child(viewObj, "InitPanel");
            UserInitMgr init = initObj.AddComponent<UserInitMgr>();
            init.MyLoading = loading;
            init.ViewObj = viewObj;
            init.LoadingNum = Child(initObj, "LoadingNum").AddComponent<UILabel>();
            init.LoadingNumP = Child(initObj, "LoadingNumP").AddComponent<UILabel>();
            init.prog_Load = Child(initObj, "prog_Load").AddComponent<UISlider>();

            // The Facebook / guest buttons' panel (OnClickFBLogin, OnClickGuestLogin).
            Child(viewObj, "LoginPanel").AddComponent<UserLoginMgr>().ViewObj = viewObj;

            view.InitPanel = init;
            view.LoadingPanel = loading;
        }

        static void BuildControlManager()
        {
            GameObject root = new GameObject("ControlManager");
            root.tag = "ControlManager";
            ControlManager cm = root.AddComponent<ControlManager>();
            cm.m_EventMgr = root.AddComponent<EventManager>();
            DBManager db = root.AddComponent<DBManager>();
            cm.m_DBMgr = db;
            cm.m_AtlasMgr = root.AddComponent<AtlasManager>();
            // AlertInstance makes the alert manager from its prefab, under itself, and hands it to the ControlManager.
            AlertInstance alertInstance = Child(root, "AlertInstance").AddComponent<AlertInstance>();
            alertInstance.m_AlertMgrPre = Asset("AlertManager", typeof(AlertManager));
            AlertManager alert = alertInstance.m_AlertMgrPre.GetComponent<AlertManager>();
            GameSoundManager sound = root.AddComponent<GameSoundManager>();
            cm.m_SoundMgr = sound;
            // The Java billing side calls back the object named "DataMgr" (PhoneHelper.cs:347).
            cm.m_PhoneHelper = Child(root, "DataMgr").AddComponent<PhoneHelper>();
            cm.m_WebHelper = root.AddComponent<WebHelper>();
            cm.m_FbHelper = root.AddComponent<FBHelper>();
            cm.m_ResHelper = root.AddComponent<ResHelper>();
            cm.m_GoogleServerHelper = root.AddComponent<GoogleServerHelper>();
            cm.m_AmazonHelper = root.AddComponent<AmazonHelper>();

            // DBManager's loading bar (kept across scenes with the root).
            db.LoadingObj = Child(root, "LoadingObj");
            db.LoadingObj.SetActive(false);
            db.LoadingObjFather = Child(db.LoadingObj, "LoadingObjFather");
            db.LoadingObjLab = Child(db.LoadingObj, "LoadingObjLab");
            db.LoadingObjLab.SetActive(false);
            db.prog_Load = Child(db.LoadingObj, "prog_Load").AddComponent<UISlider>();
            db.LoadingValue = Child(db.LoadingObj, "LoadingValue").AddComponent<UILabel>();
            // the tips on the machine being loaded, beside its icon (filled each time the view shows)
            Wire(Child(db.LoadingObjFather, "LoadingTips").AddComponent<UILoadingTips>());
            db.prog_LoadBG = Child(root, "prog_LoadBG");
            db.prog_LoadBG.SetActive(false);
            db.MissionIconPre = Asset("MissionIconPre", typeof(Img_MissionIconNew_pre));

            // AlertManager's prefab: the pop-up layer (its UISprite with TweenAlpha dims the screen), the scene-change
            // fade, one slot per EM_AlertStyle (filled from Resources "AllAlert/<style>") and the tip prefabs.
            alert.Alert_PopPanel = Asset("Alert_PopPanel", typeof(UISprite));
            if (alert.Alert_PopPanel.GetComponent<TweenAlpha>() == null) alert.Alert_PopPanel.AddComponent<TweenAlpha>();
            alert.Pre_ChangeScenceAnim = Asset("ChangeScenceAnim", typeof(ChangeScence_pre));
            alert.Alert_OftenUse = new GameObject[Enum.GetNames(typeof(EM_AlertStyle)).Length];
            string[] tips = Enum.GetNames(typeof(EM_TipsStyle));
            alert.Tips_OftenUse = new GameObject[tips.Length];
            for (int i = 0; i < tips.Length; i++) alert.Tips_OftenUse[i] = Asset("Tips_" + tips[i], typeof(GameObject));

            // One music clip per EM_BGMusic value from 0 on (blank clips: nothing is heard headless).
            int clips = 0;
            foreach (int v in Enum.GetValues(typeof(EM_BGMusic))) clips = Math.Max(clips, v + 1);
            sound.BackGroundMusic = new AudioClip[clips];
            for (int i = 0; i < clips; i++) sound.BackGroundMusic[i] = new AudioClip { name = ((EM_BGMusic)i).ToString() };
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>count blank children named name0..name(N-1).</summary>
        static GameObject[] Children(GameObject parent, string name, int count)
        {
            GameObject[] children = new GameObject[count];
            for (int i = 0; i < count; i++) children[i] = Child(parent, name + i);
            return children;
        }

        /// <summary>A prefab asset referenced from the scene (outside the scene, never awake), made by the engine
        /// stand-in's prefab maker: the script on the root, its inspector fields filled with placeholders.</summary>
        static GameObject Asset(string name, Type script)
        {
            Engine.RegisterPrefab("player/" + name, script);
            return Resources.Load<GameObject>("player/" + name);
        }
    }
}
