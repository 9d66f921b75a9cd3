// The pop-up prefabs (Resources "AllAlert/<style>"): the inspector lists the engine stand-in's prefab maker leaves empty.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// Fills the lists of the pop-up prefabs that the code indexes with blank parts, as the prefabs
        /// hold them: the shops' labels for their pack slots; the profile's ten avatar slots; the row
        /// templates (the daily tasks' row) and the parts the code only ever switches on start switched off
        /// (the card's views).
        /// </summary>
        static void WirePopups()
        {
            ShopPayEnd_pre receipt = Popup<ShopPayEnd_pre>("ShopPayEnd");
            receipt.SucessObj.SetActive(false);
            receipt.FailsObj.SetActive(false);
            receipt.VipObj.SetActive(false);
            InBoxInfo_pre inbox = Popup<InBoxInfo_pre>("InBoxInfo");
            inbox.InBoxListBoxPre.gameObject.SetActive(false);
            inbox.InBoxListBoxPre.UrlBtn.SetActive(false);

            ShopNew2_pre shop = Popup<ShopNew2_pre>("ShopNew2");
            shop.CoinsAll = Parts<UILabel>(shop, "CoinsAll", 6);
            shop.CoinsPrice = Parts<UILabel>(shop, "CoinsPrice", 6);
            shop.CoinsVip = Parts<UILabel>(shop, "CoinsVip", 6);
            shop.CoinsAllOld = Parts<UILabel>(shop, "CoinsAllOld", 6);
            shop.CoinsExtra = Parts<UILabel>(shop, "CoinsExtra", 6);

            // the diamonds shop's labels for its three pack slots
            ShopNew_pre diamShop = Popup<ShopNew_pre>("ShopNew");
            diamShop.DiamNum = Parts<UILabel>(diamShop, "DiamNum", 3);
            diamShop.DiamPrice = Parts<UILabel>(diamShop, "DiamPrice", 3);

            DailyTasks_pre tasks = Popup<DailyTasks_pre>("DailyTasks");
            tasks.DailyMission = Asset("DailyMission", typeof(DailyMission_pre));
            DailyMission_pre row = tasks.DailyMission.GetComponent<DailyMission_pre>();
            row.HasCollectState.SetActive(false);
            row.FinshedState.SetActive(false);
            row.WorkingState.SetActive(false);

            CardInfo_pre card = Popup<CardInfo_pre>("CardInfo");
            card.BeforeBuy.SetActive(false);
            card.AfterBuy.SetActive(false);
            card.NotEnoughDiam.SetActive(false);

            // the fund's views (its three days' coins), the first-purchase packs' labels
            FundInfo_pre fund = Popup<FundInfo_pre>("FundInfo");
            fund.DayCoins = Parts<UILabel>(fund, "DayCoins", 3);
            Off(fund.WaitAnim, fund.BeforeBuy, fund.AfterBuy, fund.NotEnoughDiam);
            FirstPurch_pre firstPurch = Popup<FirstPurch_pre>("FirstPurch");
            firstPurch.CoinsLabel = Parts<UILabel>(firstPurch, "CoinsLabel", 3);
            firstPurch.PriceLabel = Parts<UILabel>(firstPurch, "PriceLabel", 3);

            // the invite view's row template (a Facebook friend), copied into its list root
            Popup<InviteSystem_pre>("InviteSystem").InviteInfoPre = Asset("InviteInfo", typeof(InviteInfo_pre));

            VipShowInfo_pre vip = Popup<VipShowInfo_pre>("VipShowInfo");
            vip.IconArr = Parts<UITexture>(vip, "Icon", 10);

            // the rewarded video's panels, switched on by the ad's answers
            MoneyNotEnoughAd_pre ad = Popup<MoneyNotEnoughAd_pre>("MoneyNotEnoughAd");
            Off(ad.WaitAdmin, ad.MoneyNotEnough, ad.MoneyNotEnoughMain, ad.MoneyNotEnoughNoOffer, ad.MoneyNotEnoughNoError, ad.MoneyNotEnoughSuccess,
                ad.CollectMoney, ad.CollectMoneyMain, ad.CollectNoOffer, ad.CollectNoError, ad.CollectSuccess, ad.DailyAllChange, ad.StartFather);

            // the gift bag: its list panel and the card templates it copies (a received gift's card, the fixed offer cards)
            GiftSystem_pre gifts = Popup<GiftSystem_pre>("GiftSystem");
            gifts.BagListRoot.gameObject.AddComponent<UIPanel>();
            gifts.BagDragPanel.verticalScrollBar = Resources.Load<UIScrollBar>("player/GiftSystem/BagScrollBar");
            gifts.BagDragPanel.verticalScrollBar.transform.SetParent(gifts.transform, false);
            gifts.BagItemObj = Asset("GiftBag", typeof(FriendInfo_pre));
            gifts.FCBag = Asset("GiftBagFC", typeof(FCFriendInfo_pre));
            gifts.FLBag = Asset("GiftBagFL", typeof(FLFriendInfo_pre));
            gifts.RATEBag = Asset("GiftBagRATE", typeof(RATEFriendInfo_pre));
            gifts.ADBag = Asset("GiftBagAD", typeof(ADFriendInfo_pre));
            gifts.PayBag = Asset("GiftBagPay", typeof(PayFriendInfo_pre));
            gifts.PlayBag = Asset("GiftBagPlay", typeof(PlayFriendInfo_pre));

            // the big win's four tiers (effect, sound) and the five icons of the line it shows; the effects before it
            BigWinNew_pre bigWin = Popup<BigWinNew_pre>("BigWinNew");
            bigWin.EffShow = Objects(Parts<Transform>(bigWin, "EffShow", 4));
            bigWin.BigWinSoundEff = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
            bigWin.IconSprite = Parts<UISprite>(bigWin, "IconSprite", 5);
            BeforeBigWin_pre beforeBigWin = Popup<BeforeBigWin_pre>("BeforeBigWin");
            beforeBigWin.EffList = Objects(Parts<Transform>(beforeBigWin, "Eff", 2));
            // the high-roller notice's "don't show again" tick starts unticked
            Popup<HighRoller_pre>("HighRoller").WildYes.enabled = false;

            // the unlocked machine's notice (its script's name differs from the style's) moves in and tells MoveEnd,
            // where its auto-close starts
            Engine.RegisterPrefab("AllAlert/UnLockNewMissionNew", typeof(UnLockNewMission_pre));
            UnLockNewMission_pre unlock = Popup<UnLockNewMission_pre>("UnLockNewMissionNew");
            TweenPosition moveIn = unlock.gameObject.AddComponent<TweenPosition>();
            moveIn.eventReceiver = unlock.gameObject;
            moveIn.callWhenFinished = "MoveEnd";

            // the one-jackpot pick: three boxes; each box's label fades in when shown and tells the pop-up LabEnd;
            // the win's three looks (minor, major, grand) and its collect button
            OneJackPotBonus_pre oneJackPot = Popup<OneJackPotBonus_pre>("OneJackPotBonus");
            oneJackPot.ClickBox = Parts<BoxCollider>(oneJackPot, "ClickBox", 3);
            oneJackPot.ClickScale = Parts<TweenScale>(oneJackPot, "ClickScale", 3);
            oneJackPot.ClickSprite = Parts<UISprite>(oneJackPot, "ClickSprite", 3);
            oneJackPot.ClickLab = Parts<UILabel>(oneJackPot, "ClickLab", 3);
            foreach (UILabel lab in oneJackPot.ClickLab)
            {
                TweenAlpha fade = lab.gameObject.AddComponent<TweenAlpha>();
                fade.eventReceiver = oneJackPot.gameObject;
                fade.callWhenFinished = "LabEnd";
                lab.gameObject.SetActive(false);
            }
            oneJackPot.ClickEff = Objects(Parts<Transform>(oneJackPot, "ClickEff", 3));
            oneJackPot.WinAni_RewardObj = Off(Objects(Parts<Transform>(oneJackPot, "WinAni_RewardObj", 3)));
            oneJackPot.WinSoundEff = new[] { new AudioClip() };
            oneJackPot.WinCollectGo.AddComponent<BoxCollider>();
            Off(oneJackPot.SecondObj, oneJackPot.YanHuaObj, oneJackPot.WinCollectGo);

            // the one-time jackpot's three banners (minor, major, grand) and its win sound
            OnceJackPotBonus_pre onceJackPot = Popup<OnceJackPotBonus_pre>("OnceJackPotBonus");
            onceJackPot.winJackPotAlert = Off(Objects(Parts<Transform>(onceJackPot, "winJackPotAlert", 3)));
            onceJackPot.winEff.SetActive(false);
            onceJackPot.WinSoundEff = new[] { new AudioClip() };

            // the wheels' jackpot win: its four banners (minor, major, grand, super) and its win sound
            WildRoseJackPotBonus_pre wheelJackPot = Popup<WildRoseJackPotBonus_pre>("WildRoseJackPotBonus");
            wheelJackPot.winJackPotAlert = Off(Objects(Parts<Transform>(wheelJackPot, "winJackPotAlert", 4)));
            wheelJackPot.WinSoundEff = new[] { new AudioClip() };

            // the three-pool jackpot: its two views (the gem pick, the prize) switched on by its start, the prize's
            // three looks, and the gem and pool-row prefabs it copies (a row's three marks)
            AllJackPotReward_pre allJackPot = Popup<AllJackPotReward_pre>("AllJackPotReward");
            allJackPot.AllJackPotReward1.SetActive(false);
            allJackPot.AllJackPotReward2.SetActive(false);
            allJackPot.WinAni_RewardObj = Off(Objects(Parts<Transform>(allJackPot, "WinAni_RewardObj", 3)));
            allJackPot.WinSoundEff = new[] { new AudioClip() };
            allJackPot.AllJackpotDia = Asset("AllJackPotDiamond", typeof(AllJackPotDiamond_pre));
            allJackPot.AllJackpotDia.GetComponent<AllJackPotDiamond_pre>().ValueObj.SetActive(false);
            allJackPot.AllJackpotDia.GetComponent<AllJackPotDiamond_pre>().NotPickObj.SetActive(false);
            allJackPot.AllJackpotValue = Asset("AllJackPotValue", typeof(AllJackPotValue_pre));
            AllJackPotValue_pre poolRow = allJackPot.AllJackpotValue.GetComponent<AllJackPotValue_pre>();
            poolRow.ValueMark = Off(Objects(Parts<Transform>(poolRow, "ValueMark", 3)));

            // the collect bar's bonus: its titles, one per bar look
            DiamondBonus_Pre diamondBonus = Popup<DiamondBonus_Pre>("DiamondBonus");
            diamondBonus.TitleEff = Off(Objects(Parts<Transform>(diamondBonus, "TitleEff", 8)));

            // Poseidon's pick: its twelve cells (each button beside its "Sprite"), the tier bars with their effects, the
            // tier labels, the two looks (backgrounds, cell covers) and the bonus view its end switches on
            PoseidonMiniGame_pre poseidon = Popup<PoseidonMiniGame_pre>("PoseidonMiniGame");
            Transform[] cells = Parts<Transform>(poseidon, "Cell", 12);
            poseidon.buttonC = new GameObject[12];
            for (int i = 0; i < 12; i++)
            {
                Part<UISprite>(cells[i].gameObject, "Sprite").enabled = false;
                poseidon.buttonC[i] = Child(cells[i].gameObject, "buttonC");
                poseidon.buttonC[i].AddComponent<BoxCollider>();
            }
            poseidon.buttonL = Parts<UILabel>(poseidon, "buttonL", 12);
            poseidon.sliderObj = Parts<UISlider>(poseidon, "sliderObj", 4);
            poseidon.sliderEff = Off(Objects(Parts<Transform>(poseidon, "sliderEff", 3)));
            poseidon.sliderHei = Objects(Parts<Transform>(poseidon, "sliderHei", 3));
            poseidon.Levels = Parts<UILabel>(poseidon, "Levels", 3);
            poseidon.Mults = Parts<UILabel>(poseidon, "Mults", 3);
            poseidon.Picks = Parts<UILabel>(poseidon, "Picks", 3);
            poseidon.GameBgEff = Off(Objects(Parts<Transform>(poseidon, "GameBgEff", 2)));
            poseidon.buttonGObj = Objects(Parts<Transform>(poseidon, "buttonGObj", 2));
            poseidon.buttonKObj = Objects(Parts<Transform>(poseidon, "buttonKObj", 2));
            Off(poseidon.BonusObj, poseidon.BonusEff1, poseidon.BonusEff2, poseidon.BonusEff3);

            // the collect-icon jackpot pop-up's default win sound
            Popup<CollectIconJackPotBonus_pre>("CollectIconJackPotBonus").WinSoundEff = new[] { new AudioClip { name = "JackPotSelect" } };
            WireNotEnoughCoinsBox();
            WireLobbyPopups();
            WireWheelPopups();
            WireBonusGames();
            WirePropPopups();
            WireSpinBonusPopups();
            WireFreeSpinStartPopups();
        }

        /// <summary>The prefab AlertManager loads for the style (the same cached asset).</summary>
        static T Popup<T>(string style) where T : Component
        {
            return ((GameObject)Resources.Load("AllAlert/" + style)).GetComponent<T>();
        }

        /// <summary>count blank parts named name1..nameN, children of the prefab (assets too, so they are copied with it).</summary>
        static T[] Parts<T>(Component owner, string name, int count) where T : Component
        {
            T[] parts = new T[count];
            for (int i = 0; i < count; i++)
            {
                parts[i] = Resources.Load<T>("player/" + owner.name + "/" + name + (i + 1));
                parts[i].transform.SetParent(owner.transform, false);
            }
            return parts;
        }
    }
}
