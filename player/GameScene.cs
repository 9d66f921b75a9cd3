// The slot machine ("Game") scene builder.
using System;
using System.Reflection;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// "Camera" (GameView) holding the reel frame "SlotsAndReward" with one reel machine per
        /// EM_SlotPanelType (only the level's one is switched on, by SlotsAndRewardMgr.Awake), "RewardPanel",
        /// "LinePanel" (under "LineFather"), the console and "RaceingPanel". The managers are made in
        /// the order their Starts must run: SlotsAndRewardMgr, SlotsRewardMgr, SlotsWinLineMgr.
        /// </summary>
        static void BuildGame()
        {
            GameObject camera = new GameObject("Camera");
            GameView view = camera.AddComponent<GameView>();
            // the machine's background (GameView's and the reward panel's BackGroundImg), sized and dressed from the pack
            BackGround_16_10 background = Child(camera, "BackGround").AddComponent<BackGround_16_10>();
            background.IfChangeAlertsPic = true;
            Wire(background);
            view.BackGroundImg = background.BackgroundTrans.gameObject.AddComponent<UISprite>();

            // Prefabs the scene references: kept under a switched-off holder, so they never run and are
            // copied switched on.
            GameObject prefabs = Child(camera, "Prefabs");
            prefabs.SetActive(false);
            GameObject icon = Child(prefabs, "SlotsPic");
            SlotsIcon_pre iconScr = icon.AddComponent<SlotsIcon_pre>();
            iconScr.IconSprite = icon.AddComponent<UISprite>();
            iconScr.IconAlpha = Tween<TweenAlpha>(icon, icon, "AlphaAnimEnd");
            // the symbol atlases, shared by every copy
            iconScr.IconAtlas = Child(prefabs, "IconAtlas").AddComponent<UIAtlas>();
            iconScr.IconAtlas2 = Child(prefabs, "IconAtlas2").AddComponent<UIAtlas>();
            iconScr.IconAtlas3 = Child(prefabs, "IconAtlas3").AddComponent<UIAtlas>();
            iconScr.IconAtlas4 = Child(prefabs, "IconAtlas4").AddComponent<UIAtlas>();
            iconScr.PropAtlas = Child(prefabs, "PropAtlas").AddComponent<UIAtlas>();
            GameObject showReward = Child(prefabs, "ShowRewardRuleNew");
            ShowRewardRuleNew_pre showRewardScr = showReward.AddComponent<ShowRewardRuleNew_pre>();
            showRewardScr.RewardBoxPre = RewardBox(prefabs);
            Wire(showRewardScr);

            GameObject respinLable = ReSpinIconLable(prefabs);
            SlotsAndRewardMgr frame = Child(camera, "SlotsAndReward").AddComponent<SlotsAndRewardMgr>();
            string[] machines = { "Slots_5_3", "Slots_5_4", "Slots_3_4_5", "Slots_3_3_3" };
            frame.ObjLists = new GameObject[machines.Length];
            Slots_5_3Pre[] machineScr = new Slots_5_3Pre[machines.Length];
            for (int m = 0; m < machines.Length; m++)
            {
                frame.ObjLists[m] = Child(frame.gameObject, machines[m]);
                frame.ObjLists[m].SetActive(false);
                machineScr[m] = frame.ObjLists[m].AddComponent<Slots_5_3Pre>();
                // the columns: Row_N (placed side by side) -> the rolling strip carrying Slots_RowPre
                for (int r = 0; r < 5; r++)
                {
                    GameObject rowTf = Child(frame.ObjLists[m], "Row_" + (r + 1));
                    rowTf.transform.localPosition = new Vector3((r - 2) * 184, 0, 0);
                    Slots_RowPre row = Child(rowTf, "Row").AddComponent<Slots_RowPre>();
                    row.SlotsPic_pre = icon;
                    row.recvObj = frame.ObjLists[m];
                    row.ReSpinIconLable = respinLable;
                    Wire(row);
                }
            }

            GameObject lineFather = Child(camera, "LineFather");
            SlotsRewardMgr reward = Child(camera, "RewardPanel").AddComponent<SlotsRewardMgr>();
            SlotsWinLineMgr lines = Child(lineFather, "LinePanel").AddComponent<SlotsWinLineMgr>();
            GameConsole_pre console = Child(camera, "GameConsole").AddComponent<GameConsole_pre>();

            int panel = (int)ViewBase.m_ControlMgr.m_DBMgr.m_slotsDB.V_SlotPanel;
            frame.MySlotwin = lines;
            Wire(frame, false, "BGDown", "BGUp", "slotsPlaneSprite", "slots3Atlas", "MovePanelTween", "MovePanelTween2",
                "RewardFatherTf", "DiamondPlaneFather", "DiamondPlaneFatherFather", "DiamondPlane");
            frame.BGDown.gameObject.AddComponent<UISprite>();
            frame.BGUp.gameObject.AddComponent<UISprite>();
            frame.AlightPre = AlightBar(prefabs);
            frame.OneJackPotPre = OneJackPotBar(prefabs);
            frame.TimeBarPre = TimeBar(prefabs);
            frame.CollectIconJackPotBar = CollectIconJackPotBar(prefabs);
            frame.TwoWildPre = CollectWildTwoBar(prefabs);
            // the hot symbol sign beside the reels, shown by the first HotSymbol event
            frame.SymbolScr = Child(frame.gameObject, "SymbolObj").AddComponent<HotSymbol_pre>();
            frame.SymbolObj = frame.SymbolScr.gameObject;
            Wire(frame.SymbolScr);
            frame.SymbolScr.ShowTween.enabled = false;
            frame.SymbolObj.SetActive(false);
            frame.ReSpinNewPre = ReSpinNewBar(prefabs);
            frame.CuddlyPlay = CuddlyPlayBar(prefabs);
            frame.WildRosePre = WildRoseBar(prefabs);
            frame.DragonsPre = DragonsBar(prefabs);
            frame.TwoBirdWildPre = TwoBirdWildBar(prefabs);
            frame.MinersGoldTurntable = MinersGoldBar(prefabs);
            frame.SoaringEaglePre = SoaringEagleBar(prefabs);
            frame.BigIconFlyPre = BigIconFlyBar(prefabs);
            frame.SpriteBarPre = SpriteBar(prefabs);
            frame.OnlyTwoWildPre = OnlyWildTwoBar(prefabs);
            FreeSpinNumLable_pre freeLable = Child(camera, "FreeSpinNumLable").AddComponent<FreeSpinNumLable_pre>();
            Wire(freeLable);
            freeLable.TPMove.enabled = freeLable.TPScale.enabled = false;

            // the free-spin counter, found by name: the spin played, the round's spins and their win; it scales in with the round
            ShowFreeSpin_pre freeSpins = Child(camera, "FreeSpinNum").AddComponent<ShowFreeSpin_pre>();
            freeSpins.MoveTOShowAnim = Tween<TweenScale>(freeSpins.gameObject, null, null);
            freeSpins.MoveTOShowAnim.from = freeSpins.transform.localScale = Vector3.zero;
            Wire(freeSpins);

            reward.SlotsAndReward = frame;
            reward.BackGroundImg = view.BackGroundImg;
            reward.Slot5_3Obj = machineScr[panel];
            WireEffects(reward, prefabs);
            WireIconEffects(reward, prefabs);
            WireWildEffects(reward, frame, prefabs);
            // the change wilds' collect effects (CollectEffNum 1 to 12; an empty one is loaded by its number), the doubled
            // wilds, and the camera's punch as each doubled wild lands
            reward.CollectEffs = new GameObject[12];
            reward.ChWildDouble_pre = ChWildDouble(prefabs);
            Tween<TweenScale>(camera, null, null);
            Wire(reward);

            lines.MyGameConsole = console;
            lines.SlotsReward = reward;
            lines.showNewRewardPre = showReward;
            lines.BigWinRandomAudio = new[] { new AudioClip { name = "BigWin" } };
            lines.BigBigWinRandomAudio = new[] { new AudioClip { name = "BigBigWin" } };
            WinNumFather_pre winNum = Child(lineFather, "WinNumFather").AddComponent<WinNumFather_pre>();
            winNum.gameObject.AddComponent<TweenPosition>().enabled = false;
            winNum.gameObject.AddComponent<TweenScale>().enabled = false;
            Wire(winNum);
            winNum.WinNumLable.gameObject.AddComponent<TweenColor>().enabled = false;
            lines.WinNumFather = winNum.gameObject;
            lines.DailyTaskMiniObj = Asset("DailyTaskMini", typeof(DailyTaskMini_pre));
            Wire(lines);

            console.GameViewObj = view;
            console.SlotsWinLineMgr = lines;
            console.SlotsRewardMgr = reward;
            console.Slots_5_3Pre = machineScr[(int)EM_SlotPanelType.FiveToThree];
            console.Slots_5_4Pre = machineScr[(int)EM_SlotPanelType.FourToFive];
            console.Slots_3_4_5Pre = machineScr[(int)EM_SlotPanelType.ThreeFourFiveFourThree];
            console.Slots_3_3_3Pre = machineScr[(int)EM_SlotPanelType.ThreeThreeThree];
            console.NoviceTipsActiveObj = Child(console.gameObject, "NoviceTipsActiveObj");
            console.NoviceTipsActiveObj.SetActive(false);
            console.NoviceTipsObj = console.NoviceTipScr = Child(console.NoviceTipsActiveObj, "NoviceTips").AddComponent<NoviceTipsGame_pre>();
            Wire(console.NoviceTipsObj);
            Wire(console, "AddCoinAnim");
            view.GameConsoleTf = console.transform;
            Wire(view);

            RaceingPanel(camera);
            // the spin mission's bar: shown once a spin reply carries its target; its bonus panel opens by tween
            SpinMission_pre mission = Child(camera, "SpinMission").AddComponent<SpinMission_pre>();
            Wire(mission);
            mission.FatherObj.SetActive(false);
            mission.bonusMainTs.enabled = false;
        }

        /// <summary>
        /// The reward panel's trigger animations: each field "XxxMainPre" holds the prefab carrying the
        /// script Xxx_pre (its parts wired), kept with the scene's other prefabs.
        /// </summary>
        static void WireEffects(SlotsRewardMgr reward, GameObject prefabs)
        {
            foreach (FieldInfo f in typeof(SlotsRewardMgr).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type script = f.Name.EndsWith("MainPre") ? typeof(SlotsRewardMgr).Assembly.GetType(f.Name.Substring(0, f.Name.Length - 3) + "_pre") : null;
                if (f.FieldType != typeof(GameObject) || script == null) continue;
                GameObject prefab = Child(prefabs, f.Name);
                Wire(prefab.AddComponent(script));
                f.SetValue(reward, prefab);
            }
        }

        /// <summary>
        /// The reward panel's symbol effects, each a prefab field "Xxx_pre" named after the script it carries
        /// (StandIconAnim_pre carries RewardAnim256_pre, CombBoxAnim_pre CombBlockAnim_pre, ShootingAnim_pre
        /// ShootWild_pre), its parts wired.
        /// </summary>
        static void WireIconEffects(SlotsRewardMgr reward, GameObject prefabs)
        {
            reward.LockIcon_pre = IconEffect<LockIcon_pre>(prefabs, "LockIcon_pre");
            reward.BigIconAnim_pre = IconEffect<BigIconAnim_pre>(prefabs, "BigIconAnim_pre");
            reward.CombBoxAnim_pre = IconEffect<CombBlockAnim_pre>(prefabs, "CombBoxAnim_pre");
            reward.ShootingAnim_pre = IconEffect<ShootWild_pre>(prefabs, "ShootingAnim_pre");
            reward.StandIconAnim_pre = IconEffect<RewardAnim256_pre>(prefabs, "StandIconAnim_pre");
        }

        static GameObject IconEffect<T>(GameObject prefabs, string name) where T : Component
        {
            GameObject prefab = Child(prefabs, name);
            Wire(prefab.AddComponent<T>());
            return prefab;
        }

        /// <summary>
        /// The phoenix bar ("GameBarResources/Alight", with its wild animation): its spark (the free-spin one's
        /// animation on its second look) and its egg-pick bonus are prefabs of their own,
        /// and the bonus's egg too; each tween calls back the end its script waits for (TweenFinished, MoveEnd, TPend).
        /// </summary>
        static GameObject AlightBar(GameObject prefabs)
        {
            Alight_pre bar = Child(prefabs, "Alight").AddComponent<Alight_pre>();
            bar.FlyEff = new[] { Child(bar.gameObject, "FlyEff") };
            Wire(Child(bar.gameObject, "AlightWildAnim").AddComponent<AlightWildAnim_pre>());
            AlightSpriteIcon_pre spark = Child(prefabs, "AlightSpriteIcon").AddComponent<AlightSpriteIcon_pre>();
            bar.SlumpObj = spark.gameObject;
            spark.EffLists = Off(Children(spark.gameObject, "Eff", 2));
            spark.EffLists[0].AddComponent<UISpriteAnimation>();
            Wire(spark.EffLists[1].AddComponent<AlightFreeSpinAddAnim_pre>());
            spark.DiaPointAnim = Tween<TweenPosition>(spark.gameObject, spark.gameObject, "TweenFinished");
            spark.DiaPoingScale = Tween<TweenScale>(spark.gameObject, null, null);
            Wire(spark);
            AlightBonus_pre bonus = Child(prefabs, "AlightBonus").AddComponent<AlightBonus_pre>();
            bar.MiniGame = bonus.gameObject;
            bonus.DoubleMoveTween = Tween<TweenPosition>(Child(bonus.gameObject, "DoubleObj"), bonus.gameObject, "MoveEnd");
            bonus.DoubleObj = bonus.DoubleMoveTween.gameObject;
            bonus.DoubleRotationTween = Tween<TweenRotation>(bonus.DoubleObj, null, null);
            bonus.DoubleScaleTween = Tween<TweenScale>(bonus.DoubleObj, null, null);
            FlyIcon_pre egg = Child(prefabs, "FlyIcon").AddComponent<FlyIcon_pre>();
            bonus.FlyIcon = egg.gameObject;
            egg.TP = Tween<TweenPosition>(egg.gameObject, egg.gameObject, "TPend");
            Wire(egg);
            egg.sprite.AddComponent<UISprite>();
            Wire(bonus);
            bonus.PlayMain.SetActive(false);
            bonus.EndMain.SetActive(false);
            bonus.LockUI.SetActive(false);
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>
        /// The one-jackpot bar ("GameBarResources/OneJackPotBar"): its title effects (one per bar type), and the
        /// prefabs it copies: the jackpot symbol's light-up (Icon_16Anim_pre) and the point that flies to the bar
        /// (OneJackPotPoint_pre).
        /// </summary>
        static GameObject OneJackPotBar(GameObject prefabs)
        {
            OneJackPotBar_pre bar = Child(prefabs, "OneJackPotBar").AddComponent<OneJackPotBar_pre>();
            bar.EffList = Off(Children(bar.gameObject, "Eff", 2));
            Icon_16Anim_pre light = Child(prefabs, "Icon_16").AddComponent<Icon_16Anim_pre>();
            Wire(light);
            light.AnimObj.SetActive(false);
            bar.Icon_16Pre = light.gameObject;
            OneJackPotPoint_pre point = Child(prefabs, "OneJackPotPoint").AddComponent<OneJackPotPoint_pre>();
            Wire(point);
            bar.OneJackPotPointPre = point.gameObject;
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>The hold-and-respin coin's prize label (a row's ReSpinIconLable): its grow tween has no end call.</summary>
        static GameObject ReSpinIconLable(GameObject prefabs)
        {
            ReSpinIconLable_pre lable = Child(prefabs, "ReSpinIconLable").AddComponent<ReSpinIconLable_pre>();
            lable.LableTween = Tween<TweenScale>(Child(lable.gameObject, "LableTween"), null, null);
            Wire(lable);
            return lable.gameObject;
        }

        /// <summary>
        /// The hold-and-respin bar ("GameBarResources/ReSpinNew"): the jackpot and respin bars slide by tween (the
        /// respin bar's place is y 325), with one title effect per bar type.
        /// </summary>
        static GameObject ReSpinNewBar(GameObject prefabs)
        {
            ReSpinNew_pre bar = Child(prefabs, "ReSpinNew").AddComponent<ReSpinNew_pre>();
            bar.JackPotEff = Off(Children(bar.gameObject, "JackPotEff", 1));
            bar.JackPotTP = Tween<TweenPosition>(Child(bar.gameObject, "JackPotTP"), null, null);
            bar.RespinTP = Tween<TweenPosition>(Child(bar.gameObject, "RespinTP"), null, null);
            bar.RespinTP.to = new Vector3(0, 325, 0);
            Wire(bar);
            Off(bar.ReSpinBigAnim, bar.freespinEff);
            return bar.gameObject;
        }

        /// <summary>
        /// The time bar ("GameBarResources/TimeBar"): its two pairs of clock marks (running, run out), the
        /// symbol atlases of its icon title; its panel (MainObj) opens with the first result.
        /// </summary>
        static GameObject TimeBar(GameObject prefabs)
        {
            TimeBar_pre bar = Child(prefabs, "TimeBar").AddComponent<TimeBar_pre>();
            bar.TimeTrue = new[] { Child(bar.gameObject, "TimeTrue1"), Child(bar.gameObject, "TimeTrue2") };
            bar.TimeFalse = new[] { Child(bar.gameObject, "TimeFalse1"), Child(bar.gameObject, "TimeFalse2") };
            bar.slotsAtlas = Array.ConvertAll(new[] { "Atlas1", "Atlas2", "Atlas3" }, n => Child(bar.gameObject, n).AddComponent<UIAtlas>());
            Wire(bar);
            bar.TweenPositionAnim.enabled = false;
            bar.MainObj.SetActive(false);
            return bar.gameObject;
        }

        /// <summary>
        /// The collect-icon jackpot bar ("GameBarResources/CollectIconJackPotBar"): six prizes, each with its icons,
        /// count, value label and win light.
        /// </summary>
        static GameObject CollectIconJackPotBar(GameObject prefabs)
        {
            CollectIconJackPotBar_pre bar = Child(prefabs, "CollectIconJackPotBar").AddComponent<CollectIconJackPotBar_pre>();
            bar.CollectIcon = new UISprite[6];
            bar.CollectIconTwo = new UISprite[6];
            bar.CollectNum = new UILabel[6];
            bar.BonusValue = new UILabel[6];
            bar.BonusAm = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                bar.CollectIcon[i] = Child(bar.gameObject, "CollectIcon" + i).AddComponent<UISprite>();
                bar.CollectIconTwo[i] = Child(bar.gameObject, "CollectIconTwo" + i).AddComponent<UISprite>();
                bar.CollectNum[i] = Child(bar.gameObject, "CollectNum" + i).AddComponent<UILabel>();
                bar.BonusValue[i] = Child(bar.gameObject, "BonusValue" + i).AddComponent<UILabel>();
                bar.BonusAm[i] = Child(bar.gameObject, "BonusAm" + i);
                bar.BonusAm[i].SetActive(false);
            }
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>
        /// The two-wild collect bar ("GameBarResources/CollectWildTwoBar"): two slots per reel, each reel's ready light,
        /// and the flying point (CollectSpriteIcon_pre).
        /// </summary>
        static GameObject CollectWildTwoBar(GameObject prefabs)
        {
            CollectWildTwoBar_pre bar = Child(prefabs, "CollectWildTwoBar").AddComponent<CollectWildTwoBar_pre>();
            bar.SpriteCollects = Off(Children(bar.gameObject, "SpriteCollect", 10));
            bar.ReadyChangeEff = Off(Children(bar.gameObject, "ReadyChangeEff", 5));
            bar.CollectSpriteIcon = Child(prefabs, "CollectSpriteIcon");
            bar.CollectSpriteIcon.AddComponent<CollectSpriteIcon_pre>();
            Wire(bar);
            return bar.gameObject;
        }

        /// <summary>
        /// The cuddly wheel bar ("GameBarResources/CuddlyPlay"): per wheel level its wheel prefab (the animated
        /// "donghua" inside), the wheel's place, its idle look and its level mark; one prefab per multiplier (2, 3, 5, 8, 20).
        /// </summary>
        static GameObject CuddlyPlayBar(GameObject prefabs)
        {
            CuddlyPlay_pre bar = Child(prefabs, "CuddlyPlay").AddComponent<CuddlyPlay_pre>();
            bar.TurntableAnimatorArr = new GameObject[3];
            bar.TurntableFather = new Transform[3];
            bar.TurntableAnimatorIdel = new GameObject[3];
            bar.NowBonus = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                bar.TurntableAnimatorArr[i] = Child(bar.gameObject, "Turntable" + i);
                Child(bar.TurntableAnimatorArr[i], "donghua").AddComponent<Animator>();
                bar.TurntableFather[i] = Child(bar.gameObject, "TurntableFather" + i).transform;
                bar.TurntableAnimatorIdel[i] = Child(bar.gameObject, "TurntableIdel" + i);
                bar.NowBonus[i] = Child(bar.gameObject, "NowBonus" + i);
            }
            bar.MutilPre = Array.ConvertAll(new[] { "2", "3", "5", "8", "20" }, n => Child(bar.gameObject, "Mutil" + n));
            Wire(bar);
            bar.MultObj.SetActive(false);
            return bar.gameObject;
        }

        /// <summary>The wild rose jackpot bar ("GameBarResources/WildRosePlayer"): one collect effect per reel group (0-2, 1-3, 2-4, 0-3, 1-4, 0-4).</summary>
        static GameObject WildRoseBar(GameObject prefabs)
        {
            WildRosePlayer_pre bar = Child(prefabs, "WildRosePlayer").AddComponent<WildRosePlayer_pre>();
            bar.CollectEffObj = Off(Children(bar.gameObject, "CollectEff", 6));
            Wire(bar);
            return bar.gameObject;
        }

        static T Tween<T>(GameObject on, GameObject receiver, string end) where T : UITweener
        {
            T tween = on.AddComponent<T>();
            tween.enabled = false;
            tween.eventReceiver = receiver;
            tween.callWhenFinished = end;
            return tween;
        }

        /// <summary>
        /// The not-enough-coins pop-up (AlertManager's "AllAlert/NotEnoughCoinsBox") carries
        /// NotEnoughCoinBox_pre, a name the prefab maker cannot guess; its label lists hold the three packs.
        /// </summary>
        static void WireNotEnoughCoinsBox()
        {
            Engine.RegisterPrefab("AllAlert/NotEnoughCoinsBox", typeof(NotEnoughCoinBox_pre));
            NotEnoughCoinBox_pre box = Popup<NotEnoughCoinBox_pre>("NotEnoughCoinsBox");
            box.PointsList = Parts<UILabel>(box, "Points", 3);
            box.CoinsList = Parts<UILabel>(box, "Coins", 3);
            box.PricesList = Parts<UILabel>(box, "Prices", 3);
        }

        /// <summary>
        /// The scene's wiring of a script's inspector fields: every field still empty that holds a
        /// GameObject, an engine or NGUI component gets a blank child object of that name (carrying the
        /// component), an AudioClip field a blank clip; a field holding one of the game's scripts only when
        /// named, its own fields then wired the same way. With all false, only the named fields.
        /// </summary>
        static void Wire(Component c, params string[] scripts) { Wire(c, true, scripts); }

        static void Wire(Component c, bool all, params string[] scripts)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    bool library = ft.Assembly == typeof(Component).Assembly || ft.Assembly == typeof(UISprite).Assembly;
                    bool named = Array.IndexOf(scripts, f.Name) >= 0;
                    if (f.GetValue(c) != null || f.IsDefined(typeof(HideInInspector), true) || !all && !named) continue;
                    if (ft == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
                    if (ft != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(ft) && (library || named))) continue;
                    GameObject child = Child(c.gameObject, f.Name);
                    if (ft == typeof(GameObject)) { f.SetValue(c, child); continue; }
                    Component part = ft == typeof(Transform) ? child.transform : child.AddComponent(ft);
                    f.SetValue(c, part);
                    if (!library) Wire(part);
                }
        }
    }
}
