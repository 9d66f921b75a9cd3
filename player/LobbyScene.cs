// The lobby ("Scence") and pack-loading ("test") scene builders.
using System.Linq;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// "Camera" (ScenceView) with the check panels, background and avatar it switches; "Center" holding
        /// the top bar (coins, level, timed bonus) and "ScencePanelFather", switched off until the lobby's
        /// checks are done, with "ScencePanel" (SelScenceMgr: one tile per machine under "ChildRoot") and
        /// the room tabs.
        /// </summary>
        static void BuildLobby()
        {
            // A fresh root is created here, and every object wired below is looked up beneath it,
            // directly or through Center.
            GameObject camera = new GameObject("Camera");
            ScenceView view = camera.AddComponent<ScenceView>();
            // CheckMisInfoBg is the only check panel left on; the download panel, tips, wait
            // animation and effects all start switched off.
            view.CheckMisInfoBg = Child(camera, "CheckMisInfoBg");
            // Off switches the object off and returns that same object, so the field holds the
            // hidden object itself.
            view.CheckMisDownLoadBg = Off(Child(camera, "CheckMisDownLoadBg"));
            view.NoviceTips = Off(Child(camera, "NoviceTips"));
            view.waitAnim = Off(Child(camera, "waitAnim"));
            view.BuyEffect = Off(Child(camera, "BuyEffect"));
            view.SnowDown = Off(Child(camera, "SnowDown"));
            view.SnowDownEff = Off(Child(camera, "SnowDownEff"));
            view.BackGround = Part<UISprite>(camera, "BackGround");
            view.BackGround2 = Part<UISprite>(camera, "BackGround2");
            view.BackGroundAtlas = Part<UIAtlas>(camera, "BackGroundAtlas");
            view.HeadIcon = Part<UITexture>(camera, "HeadIcon");
            view.FBkuang = Off(Child(camera, "FBkuang"));
            view.ExpLabX2 = Part<UILabel>(camera, "ExpLabX2");
            view.DoubleCoinX2 = Part<UILabel>(camera, "DoubleCoinX2");
            // The two clips are blank and carry only names; the lobby music is index 0 and the VIP
            // room music index 1.
            view.BGSound = new[] { new AudioClip { name = "LobbyMusic" }, new AudioClip { name = "VipRoomMusic" } };
            // the atlases slot_1 .. slot_5 of the game scene, emptied by the lobby
            view.slotsAtlasArr = new UIAtlas[5];
            // The names are one-based while the index is zero-based: i = 0 gives "slot_1" and i =
            // 4 gives "slot_5". The loop follows the array's length, so resizing the array changes
            // how many atlases are fetched.
            for (int i = 0; i < view.slotsAtlasArr.Length; i++) view.slotsAtlasArr[i] = Part<UIAtlas>(camera, "slot_" + (i + 1));
            view.Center = Child(camera, "Center");

            // view.Center must be assigned before these three calls, because each one builds its
            // parts under it.
            BuildTopBar(Child(view.Center, "TopBar"));
            LobbyRace(view.Center);
            BuildLobbyItems(view.Center);
            // the daily tasks' badge, refreshed by name with every task reply: locked until tasks come, then the tasks left
            DailyTaskTips_pre tasks = Part<DailyTaskTips_pre>(view.Center, "DailyTaskTips");
            tasks.IdleSprite = Part<UISprite>(tasks.gameObject, "IdleSprite");
            tasks.Working = Off(Child(tasks.gameObject, "Working"));
            tasks.WorkingLable = Part<UILabel>(tasks.Working, "WorkingLable");
            tasks.Finshed = Off(Child(tasks.gameObject, "Finshed"));
            tasks.FinshedButNotCollect = Off(Child(tasks.gameObject, "FinshedButNotCollect"));
            tasks.EffDailyTask = Off(Child(tasks.gameObject, "EffDailyTask"));
            // Locking is the one state of the badge left active, so the badge starts in its locked
            // look while Working, Finshed and the rest are off.
            tasks.Locking = Child(tasks.gameObject, "Locking");
            tasks.LockTips = Off(Child(tasks.gameObject, "LockTips"));
            // SettingMenu hands back the panel's GameObject, not its component, which is the type
            // this field takes.
            view.SettingPanel = SettingMenu(view.Center);

            // The machine list and the room controller below are built inside this parent while it
            // is switched off, so none of them shows until the parent is switched on.
            view.ScencePanelFather = Off(Child(view.Center, "ScencePanelFather"));
            GameObject panel = Child(view.ScencePanelFather, "ScencePanel");
            panel.AddComponent<UIPanel>();
            panel.AddComponent<UIDraggablePanel>();
            // SelScenceMgr goes on the same object as the UIPanel and UIDraggablePanel added just
            // before it.
            SelScenceMgr grid = panel.AddComponent<SelScenceMgr>();
            grid.ChildRoot = Child(panel, "ChildRoot").transform;
            grid.SpaceForNothing1 = Child(panel, "SpaceForNothing1").transform;
            grid.SpaceForNothing2 = Child(panel, "SpaceForNothing2").transform;
            // The scroll bar is taken from ScencePanelFather, not from the dragged panel. The room
            // controller is handed this same bar further down.
            grid.MissionBoxSlider = Part<UIScrollBar>(view.ScencePanelFather, "MissionBoxSlider");
            grid.DragBgm = new AudioClip { name = "DragBgm" };
            // Both prefab builders wire a shared asset only on their first call and return it
            // untouched after that.
            grid.MissionBoxObj = MissionBoxPrefab();
            grid.ActivityWindowsObj = ActivityWindowPrefab();

            ScencePanelController_pre rooms = Part<ScencePanelController_pre>(view.ScencePanelFather, "ScencePanelController");
            rooms.SelScenceMgrScr = grid;
            // The controller gets the grid's own ChildRoot object and scroll bar rather than
            // separate ones, so both scripts act on the same tiles and bar.
            rooms.ChildRoot = grid.ChildRoot.gameObject;
            rooms.ScrollBar = grid.MissionBoxSlider;
            rooms.MainButton = Child(rooms.gameObject, "MainButton");
            rooms.buttonSprite = new UISprite[3];
            string[] tabs = { "OnClickFeatur", "OnClickTour", "OnClickJackpot" };
            // The order of the names sets the index: buttonSprite[0] is "OnClickFeatur", [1]
            // "OnClickTour" and [2] "OnClickJackpot". The array's size of 3 must match the name
            // count.
            for (int i = 0; i < tabs.Length; i++) rooms.buttonSprite[i] = Part<UISprite>(rooms.MainButton, tabs[i]);
            rooms.VipButtom = Child(rooms.gameObject, "VipButtom");
            rooms.VipRoomButtomIdel = Part<UISprite>(rooms.VipButtom, "VipRoomButtomIdel");
            rooms.LobbyButton = Off(Child(rooms.gameObject, "LobbyButton"));
            rooms.ChangeEff = Off(Child(rooms.gameObject, "ChangeEff"));
            rooms.BigChuanglian = Off(Child(rooms.gameObject, "BigChuanglian"));
            rooms.VipBg2 = Off(Child(rooms.gameObject, "VipBg2"));
            // LightEff starts on while LightEff2 starts off.
            rooms.LightEff = Child(rooms.gameObject, "LightEff");
            rooms.LightEff2 = Off(Child(rooms.gameObject, "LightEff2"));
            // The controller is given the view's background sprite itself, not a second copy.
            rooms.BackGround = view.BackGround;
        }

        /// <summary>The top bar: coins (GoldGiftsFriendBox_pre), level and experience (LvExpShow_pre), the timed bonus (CollectBox_pre).</summary>
        static void BuildTopBar(GameObject bar)
        {
            GoldGiftsFriendBox_pre coins = Part<GoldGiftsFriendBox_pre>(bar, "GoldGiftsFriendBox");
            coins.GoldNum = Part<UILabel>(coins.gameObject, "GoldNum");
            coins.ActivityBuyButton = Child(coins.gameObject, "ActivityBuyButton");
            coins.NoActivityBuyButton = Child(coins.gameObject, "NoActivityBuyButton");
            coins.PigObj = Off(Child(coins.gameObject, "PigObj"));
            coins.BagFlags = Off(Child(coins.gameObject, "BagFlags"));
            coins.BagNumLab = Part<UILabel>(coins.BagFlags, "BagNumLab");
            coins.LabX2 = Part<UILabel>(coins.gameObject, "LabX2");
            coins.addCoinsAnim = Part<ScenceAddCoins_pre>(coins.gameObject, "addCoinsAnim");
            // Asset returns a GameObject here; the type argument is the component the asset is
            // expected to carry.
            coins.addCoinsAnim.FlyCoin = Asset("FlyCoin", typeof(GameObject));
            coins.addCoinsAnim.FlyCoinsAudioClip = new AudioClip { name = "FlyCoins" };
            // the "+N" that rises and fades over the count
            coins.Father = Off(Child(coins.gameObject, "Father"));
            coins.MoveGoldNum = Part<UILabel>(coins.Father, "MoveGoldNum");
            // Only the fade is given the coins box and the name "AlphaEnd". The scale tween on the
            // same label gets null for both.
            coins.EffPreAlpha = Tween<TweenAlpha>(coins.MoveGoldNum.gameObject, coins.gameObject, "AlphaEnd");
            coins.EffPreScale = Tween<TweenScale>(coins.MoveGoldNum.gameObject, null, null);

            LvExpShow_pre level = Part<LvExpShow_pre>(bar, "LvExpShow");
            level.LvNum = Part<UILabel>(level.gameObject, "LvNum");
            level.ExpSlider = Part<UISlider>(level.gameObject, "ExpSlider");
            level.ExpAddEff = Off(Child(level.gameObject, "ExpAddEff"));
            // CountLevelPre is a shared asset, so the slot lists below are filled on that asset
            // and persist between builds.
            level.CountLevelPre = Asset("CountLevel", typeof(CountLevel_pre));
            // the level summary (a tap on the bar): its milestone slots
            CountLevel_pre summary = level.CountLevelPre.GetComponent<CountLevel_pre>();
            // The count works as a first-build guard. Once filled, LabLevel holds 5 labels, so any
            // later BuildTopBar skips reloading and re-parenting the parts.
            if (summary.LabLevel.Count == 0)
            {
                // The counts differ per list: 5 level labels, 4 middle images, 3 middle objects, 5
                // effect sources and 4 effect targets. Parts loads name1 to nameN from
                // "player/<owner name>/" and parents each one under the summary.
                summary.LabLevel = Parts<UILabel>(summary, "LabLevel", 5).ToList();
                summary.ImgMiddle = Parts<UISprite>(summary, "ImgMiddle", 4).ToList();
                // Objects turns the loaded transforms into their GameObjects in the same order,
                // and ToList fits the list-typed fields.
                summary.ObjMiddle = Objects(Parts<Transform>(summary, "ObjMiddle", 3)).ToList();
                summary.EffForm = Objects(Parts<Transform>(summary, "EffForm", 5)).ToList();
                summary.EffTo = Objects(Parts<Transform>(summary, "EffTo", 4)).ToList();
            }

            CollectBox_pre bonus = Part<CollectBox_pre>(bar, "CollectBox");
            // The collider is created here and also kept as GetBonus, so that field is the same
            // box that receives taps.
            bonus.GetBonus = bonus.gameObject.AddComponent<BoxCollider>();
            bonus.Collect = Part<UISprite>(bonus.gameObject, "Collect");
            // TimeObjs1 stays on, with its ContionNum label inside it; ContionNumNew sits directly
            // on the bonus object.
            bonus.TimeObjs1 = Child(bonus.gameObject, "TimeObjs1");
            bonus.ContionNum = Part<UILabel>(bonus.TimeObjs1, "ContionNum");
            bonus.ContionNumNew = Part<UILabel>(bonus.gameObject, "ContionNumNew");
            bonus.Eff1 = Off(Child(bonus.gameObject, "Eff1"));
            bonus.Eff2 = Off(Child(bonus.gameObject, "Eff2"));
            bonus.Eff3 = Off(Child(bonus.gameObject, "Eff3"));
            bonus.Eff4 = Off(Child(bonus.gameObject, "Eff4"));
            bonus.CollectBet = Off(Child(bonus.gameObject, "CollectBet"));
            bonus.CollectBetLab = Part<UILabel>(bonus.CollectBet, "CollectBetLab");
            bonus.GetCollectAudioClip = new AudioClip { name = "GetCollect" };
        }

        /// <summary>
        /// The machine tile SelScenceMgr copies: a clickable box whose parts hang under the objects the
        /// tile switches (the jackpot counter under "JackPot", the unlock level under "LockObj", the
        /// download bar under "DownObj"), the icon prefabs and the union jackpot counter.
        /// </summary>
        static GameObject MissionBoxPrefab()
        {
            GameObject prefab = Asset("MissionBox", typeof(MissionBox_pre));
            MissionBox_pre tile = prefab.GetComponent<MissionBox_pre>();
            // The collider marks the shared prefab as already wired. The first call adds it on the
            // next line, so any later call returns at once, and the Under moves and SetActive
            // calls run only once.
            if (prefab.GetComponent<BoxCollider>() != null) return prefab;
            prefab.AddComponent<BoxCollider>();
            // All three icon fields point at one asset.
            tile.MissionIconPre = tile.MissionIconPre2 = tile.MissionIconPre4 = Asset("Img_MissionIcon", typeof(Img_MissionIcon_pre));
            tile.UnionJackpot = Asset("UnionJackpot", typeof(UnionJackpot_pre));
            // Each Under call moves a part beneath the object that the tile switches, so hiding
            // that object hides its parts too.
            Under(tile.GameIconFather, tile.MissionIconFather);
            Under(tile.JackPotFather, tile.JackPot);
            Under(tile.JackPot, tile.JackPotValue);
            Under(tile.LockObj, tile.UnLockInfo);
            Under(tile.RaceFather, tile.RacePanel);
            foreach (Component c in new Component[] { tile.RacePanelBG, tile.PoolNum, tile.PlayerNum, tile.CloseTime, tile.CloseSlider, tile.SliderFontImg })
                Under(tile.RacePanel, c);
            foreach (Component c in new Component[] { tile.DownObjLab, tile.NeedDownImg, tile.DownLoadSlider })
                Under(tile.DownObj, c);
            // These three objects are switched off only after their parts are moved under them, so
            // the download bar, the lock's cover and the race panel all start hidden.
            tile.DownObj.SetActive(false);
            tile.CommingSoonLock.SetActive(false);
            tile.RacePanel.SetActive(false);
            return prefab;
        }

        /// <summary>The banner carousel: banners (ActivityPanel_pre, cross-faded) and their dots.</summary>
        static GameObject ActivityWindowPrefab()
        {
            GameObject prefab = Asset("ActivityWindow", typeof(ActivityWindow_pre));
            ActivityWindow_pre window = prefab.GetComponent<ActivityWindow_pre>();
            // The first call replaces ActivityPre with the panel asset, which carries
            // ActivityPanel_pre. After that this check is true and the asset is returned without
            // adding a second TweenAlpha.
            if (window.ActivityPre.GetComponent<ActivityPanel_pre>() != null) return prefab;
            window.ActivityPre = Asset("ActivityPanel", typeof(ActivityPanel_pre));
            // The fade is added disabled, so it does not run until a banner starts it.
            window.ActivityPre.AddComponent<TweenAlpha>().enabled = false;
            window.PointObj = Asset("ActivityPoint", typeof(UISprite));
            window.loading.SetActive(false);
            return prefab;
        }

        /// <summary>
        /// The settings drop-down (SettingSelPanel_pre, the view's "SettingPanel"): OnClickSet opens its menu
        /// "TS", which scales up from nothing; a button's click scales it back, and at nothing TSPlayEnd hides it.
        /// </summary>
        static GameObject SettingMenu(GameObject center)
        {
            SettingSelPanel_pre panel = Part<SettingSelPanel_pre>(center, "SettingPanel");
            // The menu starts off and only its TweenScale is kept on the panel; the buttons below
            // are labels and sprites under this menu.
            GameObject menu = Off(Child(panel.gameObject, "TS"));
            panel.TS = menu.AddComponent<TweenScale>();
            // The scale starts from Vector3.zero and lasts 0.2 seconds. When it finishes,
            // "TSPlayEnd" is sent to the panel's own object.
            panel.TS.from = Vector3.zero;
            panel.TS.duration = 0.2f;
            panel.TS.eventReceiver = panel.gameObject;
            panel.TS.callWhenFinished = "TSPlayEnd";
            panel.SettingEff = Off(Child(panel.gameObject, "SettingEff"));
            panel.RateUsLab = Part<UILabel>(menu, "RateUsLab");
            panel.SoundBG = Part<UISprite>(menu, "SoundBG");
            panel.IsNewInBox = Part<UISprite>(menu, "IsNewInBox");
            panel.InBoxSelPic = Part<UISprite>(menu, "InBoxSelPic");
            panel.SettingPic = Part<UISprite>(menu, "SettingPic");
            panel.RatePic = Part<UISprite>(menu, "RatePic");
            panel.AboutPic = Part<UISprite>(menu, "AboutPic");
            panel.QuitPic = Part<UISprite>(menu, "QuitPic");
            panel.TrackPic = Part<UISprite>(menu, "TrackPic");
            panel.BUYPic = Part<UISprite>(menu, "BUYPic");
            panel.FANPic = Part<UISprite>(menu, "FANPic");
            return panel.gameObject;
        }

        /// <summary>
        /// The lobby's pop-ups whose prefab the engine stand-in cannot make alone: the daily wheel, which
        /// the code asks for as "DayBonusNew8", with its pages switched off, its five day tiles and its wheels'
        /// prizes; the bet picker's four bet buttons; the Top100 list's row.
        /// </summary>
        static void WireLobbyPopups()
        {
            // The style is registered under the same path Popup loads, "AllAlert/DayBonusNew8",
            // and before that load.
            Engine.RegisterPrefab("AllAlert/DayBonusNew8", typeof(DayBonusNew_pre));
            DayBonusNew_pre wheel = Popup<DayBonusNew_pre>("DayBonusNew8");
            // With several arguments, Off resolves to the params overload, which hides each page
            // and the animation in turn.
            Off(wheel.First, wheel.Second, wheel.Third, wheel.amin);
            wheel.EndTween.enabled = wheel.EndTween2.enabled = false;
            // the five day tiles (DayNum 1-5) of the login streak, on the free wheel's page
            DayBonusItem_pre[] days = Parts<DayBonusItem_pre>(wheel, "DayBonusItem", 5);
            for (int i = 0; i < days.Length; i++)
            {
                // Day numbers are one-based: i = 0 gets DayNum 1 and i = 4 gets DayNum 5.
                days[i].DayNum = i + 1;
                // The tiles are moved under First, which is already off, so they start hidden
                // along with that page.
                Under(wheel.First, days[i]);
            }
            // the 15 prizes on the face of each wheel, the free one and the paid one
            wheel.TurntableList = Parts<UILabel>(wheel.TurntablePre, "Prize", 15).ToList();
            wheel.TurntableList2 = Parts<UILabel>(wheel.TurntablePre2, "Prize", 15).ToList();

            NewLoadingResBag_pre bets = Popup<NewLoadingResBag_pre>("NewLoadingResBag");
            // The scale tween is added disabled, so the picker does not animate until code enables
            // it.
            bets.gameObject.AddComponent<TweenScale>().enabled = false;
            bets.ClickBetLable = Parts<UILabel>(bets, "ClickBetLable", 4);
            bets.LockLable = Parts<UILabel>(bets, "LockLable", 4);
            bets.UnlockLable = Parts<UILabel>(bets, "UnlockLable", 4);
            bets.ClickBetDisable = Objects(Parts<Transform>(bets, "ClickBetDisable", 4));
            bets.Lock = Objects(Parts<Transform>(bets, "Lock", 4));
            // Only three jackpot marks are loaded for four bet buttons, and all of them start off.
            bets.JackPotBet = Off(Objects(Parts<Transform>(bets, "JackPotBet", 3)));
            // a button's lock (its level, and the hint shown on a tap) is shown only while locked
            for (int i = 0; i < 4; i++)
            {
                Under(bets.Lock[i], bets.LockLable[i]);
                Under(bets.Lock[i], bets.UnlockLable[i]);
                // Only the unlock label's component is disabled, while its object stays. Its Lock
                // parent is switched off on the next line, hiding both labels.
                bets.UnlockLable[i].enabled = false;
                bets.Lock[i].SetActive(false);
                bets.ClickBetDisable[i].SetActive(false);
            }
            bets.LockAll.SetActive(false);

            Top100_pre top = Popup<Top100_pre>("Top100");
            // TopInfoObj is the row asset the list copies, with TopInfo_pre on it.
            top.TopInfoObj = Asset("TopInfo", typeof(TopInfo_pre));
        }

        /// <summary>The pack-loading scene: "Camera" with the loading screen (test_pre) and its download bar.</summary>
        static void BuildPackLoading()
        {
            GameObject camera = new GameObject("Camera");
            test_pre loading = Part<test_pre>(camera, "Loading");
            loading.BackObj = Off(Child(loading.gameObject, "BackObj"));
            // DownObj starts on, while BackObj starts off.
            loading.DownObj = Child(loading.gameObject, "DownObj");
            // DownObjLab2 is taken from the loading object, not from DownObj, unlike the other
            // label and the slider.
            loading.DownObjLab2 = Part<UILabel>(loading.gameObject, "DownObjLab2");
            loading.DownObjLab = Part<UILabel>(loading.DownObj, "DownObjLab");
            loading.DownLoadSlider = Part<UISlider>(loading.DownObj, "DownLoadSlider");
        }

        static T Part<T>(GameObject parent, string name) where T : Component
        {
            // The new T is added to the named child, so the returned component's gameObject is
            // that child. The builders above rely on this when they call Part on a part's
            // gameObject.
            return Child(parent, name).AddComponent<T>();
        }

        static GameObject Off(GameObject go)
        {
            // Returning the same object lets a hide and an assignment share one line, as in field
            // = Off(Child(...)).
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// A single GameObject argument selects the overload above. Several objects, or an array
        /// from Objects, land here, and the same array comes back, so the field keeps the hidden
        /// objects.
        /// </summary>
        static GameObject[] Off(params GameObject[] parts)
        {
            foreach (GameObject part in parts) part.SetActive(false);
            return parts;
        }

        static void Under(GameObject parent, Component part)
        {
            // Passing false keeps the part's local position, rotation and scale, so it keeps its
            // offset inside the new parent. The whole GameObject of the component moves.
            part.transform.SetParent(parent.transform, false);
        }

        static void Under(GameObject parent, GameObject part)
        {
            // This does the same as the component overload, for a bare GameObject.
            part.transform.SetParent(parent.transform, false);
        }

        static GameObject[] Objects<T>(T[] parts) where T : Component
        {
            GameObject[] objects = new GameObject[parts.Length];
            // Order is kept: element i of the result is parts[i]'s GameObject, and an empty input
            // gives an empty array.
            for (int i = 0; i < parts.Length; i++) objects[i] = parts[i].gameObject;
            return objects;
        }
    }
}
