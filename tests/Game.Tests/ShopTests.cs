/*
 * Drives purchase flows started from the lobby: the coin shop, the monthly card, the piggy bank,
 * the diamond shop, the diamond-bought card and fund, the first-purchase offers and the daily
 * wheel's paid page. Store purchases go through AndroidJavaObject, whose Calls list records each
 * purchase call made and whose TestStorePaid flag decides whether the store reports a purchase as
 * paid. Unpaid runs must show the failure receipt and leave balances unchanged; paid runs show the
 * success receipt and a credit. Balances are checked on both Lv and Player(run), so a credit
 * counted on only one side fails, and collect-once rules are tested by collecting again and seeing
 * no change.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>Issue 6, job 1: the shop and its purchases, opened as the lobby's buy buttons open it.</summary>
    public class ShopTests
    {
        /// <summary>
        /// Paths of the coin shop and of the receipt shown after any store purchase, whether paid
        /// or not.
        /// </summary>
        const string Shop = "Camera/alertCamera/ShopNew2(Clone)";
        const string Receipt = "Camera/alertCamera/ShopPayEnd(Clone)";

        static void OpenShop(GameRun run)
        {
            // The shop is opened through the same call the lobby's buy buttons make, then awaited
            // until its first pack label is in the screen dump.
            GameRun.Mgr.m_PhoneHelper.F_GooglePlayPay();
            run.RunUntil(() => run.Screen().Contains(Shop + "/CoinsAll1"), 5);
        }

        static ShopPayEnd_pre ReceiptView()
        {
            GameObject go = GameObject.Find(Receipt);
            // Returns null while no receipt exists, so RunUntil can poll it until one appears.
            return go == null ? null : go.GetComponent<ShopPayEnd_pre>();
        }

        [Fact]
        public void Shop_ShowsPacksMonthlyCardAndFreeCoins_WhichCollectOnce()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                OpenShop(run);
                string screen = run.Screen();
                Assert.Contains("CoinsAll2: \"130,000\"", screen);
                Assert.Contains("CoinsPrice2: \"$4.99\"", screen);
                Assert.Contains("MonthButtomLabel: \"$4.99\"", screen);
                Assert.Contains("CollectGoldLabel: \"2,000\"", screen);
                // Baseline balance read after the shop has opened, so the credit measured below is
                // the free coins alone.
                long coins = Lv.V_GetNowPoint;

                run.Input("click " + Shop + " OnClickCollect");
                // The wait gives the collect time to be answered before the balance is read.
                run.Input("wait 0.5");
                Assert.Equal(coins + 2000, Lv.V_GetNowPoint);
                Assert.Equal(Player(run).Coins, Lv.V_GetNowPoint);
                // Once collected, the free-coins panel is hidden.
                Assert.False(GameObject.Find(Shop).GetComponent<ShopNew2_pre>().CollectPlane.activeSelf);

                run.Input("click " + Shop + " OnClickCollect");
                run.Input("wait 0.5");
                // The second collect must add nothing: the balance stays at the baseline plus
                // 2,000.
                Assert.Equal(coins + 2000, Lv.V_GetNowPoint);
            }
        }

        [Fact]
        public void UnpaidPurchase_ShowsTheFailureReceiptAndCreditsNothing()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                OpenShop(run);
                long coins = Lv.V_GetNowPoint;
                // Item2 is the second pack, shown above at 130,000 coins for $4.99.
                run.Input("click " + Shop + "/Item2");
                run.RunUntil(() => ReceiptView() != null, 5);
                run.Input("wait 0.5");
                Assert.True(ReceiptView().FailsObj.activeSelf);
                Assert.False(ReceiptView().SucessObj.activeSelf);
                // EndsWith matches the purchase call whatever precedes it, checking only the
                // product id coins_2 and the arguments after it.
                Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".purchase(coins_2,10001,PRODUCT_SKU_AND_USER_ID_AND_DATE)"));
                Assert.Equal(coins, Lv.V_GetNowPoint);
                Assert.Equal(coins, Player(run).Coins);

                run.Input("click " + Receipt + " OnClickClose");
                // Closing the failure receipt also closes the shop, leaving no alert open.
                Assert.DoesNotContain("ShopNew2", run.Screen());
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }

        [Fact]
        public void PaidPurchase_IsVerifiedByTheServerCreditedAndShowsTheVipLevelUp()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                OpenShop(run);
                long coins = Lv.V_GetNowPoint;
                // The store is set to report the purchase as paid before the click, so the receipt
                // shows success.
                AndroidJavaObject.TestStorePaid = true;
                run.Input("click " + Shop + "/Item2");
                run.RunUntil(() => ReceiptView() != null, 5);
                run.Input("wait 0.5");
                Assert.True(ReceiptView().SucessObj.activeSelf);
                // The receipt's total must equal the pack's 130,000, and both balances must rise
                // by exactly that amount.
                Assert.Contains(Receipt + "/TotalNum: \"130,000\"", run.Screen());
                Assert.Equal(coins + 130000, Lv.V_GetNowPoint);
                Assert.Equal(coins + 130000, Player(run).Coins);

                run.Input("click " + Receipt + " OnClickClose");
                run.Input("wait 0.5");
                // After closing the receipt, the VIP pop-up must show level 1.
                Assert.Contains("VipShowInfo(Clone)/NowVipLv: \"VIP 1\"", run.Screen());
            }
        }

        [Fact]
        public void MonthlyCard_NeedsAPaidPurchase_ThenItsCoinsCollectOnceADay()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                OpenShop(run);
                run.Input("click " + Shop + " OnClickMonth");
                run.RunUntil(() => ReceiptView() != null, 5);
                run.Input("wait 0.5");
                // With the store not paying, the first monthly-card attempt ends on the failure
                // receipt.
                Assert.True(ReceiptView().FailsObj.activeSelf);
                run.Input("click " + Receipt + " OnClickClose");

                AndroidJavaObject.TestStorePaid = true;
                OpenShop(run);
                run.Input("click " + Shop + " OnClickMonth");
                // The card counts as bought once the player's MonthlyUntil lies in the future.
                run.RunUntil(() => Player(run).MonthlyUntil > System.DateTime.UtcNow, 5);
                run.RunUntil(() => ReceiptView() != null, 5);
                run.Input("click " + Receipt + " OnClickClose");

                OpenShop(run);
                // When the card is held, the month button reads COLLECT instead of its price.
                Assert.Contains("MonthButtomLabel: \"COLLECT\"", run.Screen());
                long coins = Lv.V_GetNowPoint;
                run.Input("click " + Shop + " OnClickMonth");
                run.Input("wait 0.5");
                Assert.Equal(coins + 5000, Lv.V_GetNowPoint);
                run.Input("click " + Shop + " OnClickMonth");
                run.Input("wait 0.5");
                // A second collect on the same day adds nothing: the balance stays at the baseline
                // plus 5,000.
                Assert.Equal(coins + 5000, Lv.V_GetNowPoint);
                Assert.Equal(Player(run).Coins, Lv.V_GetNowPoint);
            }
        }
    
        [Fact]
        public void PiggyBank_FromTheTopBar_AnUnpaidPurchaseShowsTheReceiptWhoseCloseClosesItCreditingNothing()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string pig = "Camera/alertCamera/PigCoins(Clone)";
                run.Input("click Camera/Center/TopBar/GoldGiftsFriendBox OnClickPig");
                run.RunUntil(() => run.Screen().Contains(pig + "/PigPid"), 5);
                // The piggy bank opens holding 0 coins.
                Assert.Contains(pig + "/PigCoins: \"0\"", run.Screen());
                long coins = Lv.V_GetNowPoint;
                run.Input("click " + pig + " OnClickPig");
                run.RunUntil(() => ReceiptView() != null, 10);
                // The purchase call must carry the piggy bank's PigPid as its product id.
                Assert.Contains(AndroidJavaObject.Calls, c => c.Contains(".purchase(" + Lv.V_PigInfo.PigPid + ","));
                Assert.True(ReceiptView().FailsObj.activeSelf);
                run.Input("click " + Receipt + " OnClickClose");
                // Closing the failure receipt also closes the piggy bank.
                Assert.Null(GameObject.Find(pig));
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
                Assert.Equal(coins, Lv.V_GetNowPoint);
                Assert.Equal(coins, Player(run).Coins);
            }
        }

        [Fact]
        public void DiamondShop_FromTheTopBar_ShowsThePacksAndAnUnpaidBuyShowsTheReceiptCreditingNothing()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string shop = "Camera/alertCamera/ShopNew(Clone)";
                run.Input("click Camera/Center/TopBar/GoldGiftsFriendBox OnClickBuyDiam");
                // The diamond shop's second pack is shown as 60 diamonds for $4.99.
                Assert.Contains(shop + "/DiamNum2: \"60\"", run.Screen());
                Assert.Contains(shop + "/DiamPrice2: \"$4.99\"", run.Screen());
                long diam = Player(run).Diam;
                run.Input("click " + shop + " OnClickBuy2");
                run.RunUntil(() => ReceiptView() != null, 5);
                Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".purchase(diam_2,10001,PRODUCT_SKU_AND_USER_ID_AND_DATE)"));
                Assert.True(ReceiptView().FailsObj.activeSelf);
                run.Input("click " + Receipt + " OnClickClose");
                Assert.Null(GameObject.Find(shop));
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
                // An unpaid diamond purchase must leave the diamond count unchanged.
                Assert.Equal(diam, Player(run).Diam);
            }
        }
    
        [Fact]
        public void Card_IsBoughtWithDiamonds_ThenItsBonusCollectsOnceADay()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string card = "Camera/alertCamera/CardInfo(Clone)";
                // Seven diamonds are enough for the first card, which leaves 2, but not for the
                // second, which shows NotEnoughDiam.
                Player(run).Diam = 7;
                run.Input("click Activity_3");   // the lobby's banner of type 3
                CardInfo_pre view = null;
                // The view is assigned inside the condition; the ?. keeps the lookup from throwing
                // while the pop-up is not yet there.
                run.RunUntil(() => (view = GameObject.Find(card)?.GetComponent<CardInfo_pre>()) != null && view.BeforeBuy.activeSelf, 5);
                run.Input("click " + card + " OnClickBuy2");
                Assert.True(view.NotEnoughDiam.activeSelf);
                long coins = Lv.V_GetNowPoint;
                run.Input("click " + card + " OnClickBuy1");
                run.RunUntil(() => view.AfterBuy.activeSelf, 5);
                // Worked: 7 diamonds less the first card's price leaves 2, so that card costs 5.
                Assert.Equal(2, Lv.V_GetNowDaim);
                run.Input("click " + card + " OnClickCollect");
                run.Input("wait 0.5");
                Assert.Equal(coins + 2000, Lv.V_GetNowPoint);
                Assert.Equal(Player(run).Coins, Lv.V_GetNowPoint);
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());

                // The card pop-up is reopened directly through the alert manager to try collecting
                // again on the same day.
                GameRun.Mgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.CardInfo, "1", null, string.Empty, true);
                run.Input("wait 0.2");
                run.Input("click " + card + " OnClickCollect");
                run.Input("wait 0.5");
                // After today's collect the collect button's box is disabled, and the balance
                // stays at the baseline plus 2,000.
                Assert.False(GameObject.Find(card).GetComponent<CardInfo_pre>().BottinBox.enabled);
                Assert.Equal(coins + 2000, Lv.V_GetNowPoint);
            }
        }
        [Fact]
        public void Card_ABuyThatGetsNoAnswerShowsTheCardsAgainWithoutTheWait()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string card = "Camera/alertCamera/CardInfo(Clone)";
                Player(run).Diam = 7;
                run.Input("click Activity_3");
                CardInfo_pre view = null;
                run.RunUntil(() => (view = GameObject.Find(card)?.GetComponent<CardInfo_pre>()) != null && view.BeforeBuy.activeSelf, 5);
                // The server is stopped so the buy request gets no answer.
                run.Server.Stop();
                run.Input("click " + card + " OnClickBuy1");
                // Straight after the click the wait animation is shown.
                Assert.True(view.WaitAnim.activeSelf);
                // With no answer, the pop-up goes back to the cards within 20 seconds and the wait
                // animation is hidden.
                run.RunUntil(() => view.BeforeBuy.activeSelf, 20);
                Assert.False(view.WaitAnim.activeSelf);
            }
        }

            [Fact]
        public void Fund_IsBoughtWithDiamonds_ThenItsDayCollectsOnce()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string fund = "Camera/alertCamera/FundInfo(Clone)";
                // The login leaves exactly 10 diamonds, which is the fund's price shown below.
                Assert.Equal(10, Lv.V_GetNowDaim);   // the login's
                run.Input("click Activity_4");       // the lobby's banner of type 5
                FundInfo_pre view = null;
                run.RunUntil(() => (view = GameObject.Find(fund)?.GetComponent<FundInfo_pre>()) != null && view.BeforeBuy.activeSelf, 5);
                Assert.Contains(fund + "/FundDiam: \"10\"", run.Screen());
                Assert.Contains(fund + "/DayCoins1: \"10,000\"", run.Screen());
                run.Input("click " + fund + " OnClickBuy");
                run.RunUntil(() => view.AfterBuy.activeSelf, 5);
                // Buying the fund spends all 10 diamonds, leaving 0.
                Assert.Equal(0, Player(run).Diam);
                Assert.True(view.CollectBox.enabled);
                long coins = Lv.V_GetNowPoint;
                run.Input("click " + fund + " OnClickCollect");
                // Collecting the day's 10,000 coins closes the pop-up.
                run.RunUntil(() => !GameRun.Mgr.m_AlertMgr.F_IsHasAlert(), 5);
                Assert.Equal(coins + 10000, Lv.V_GetNowPoint);
                Assert.Equal(Player(run).Coins, Lv.V_GetNowPoint);

                GameRun.Mgr.m_AlertMgr.F_ShowAlert(EM_AlertStyle.FundInfo, "1", null, string.Empty, true);
                run.Input("wait 0.2");
                // Reopened on the same day, the fund's collect box is disabled.
                Assert.False(GameObject.Find(fund).GetComponent<FundInfo_pre>().CollectBox.enabled);
            }
        }

        /// <summary>A new player whom the server offers the first-purchase deal: the lobby's pop-up chain opens it.</summary>
        static FirstBuy_pre FirstBuyOffered(GameRun run)
        {
            // The player record must exist before the offer flag can be set on it.
            run.RunUntil(() => Lv.V_UserId != null && Player(run) != null, 10);
            Player(run).FirstBuyOffer = true;
            FirstBuy_pre view = null;
            // The offer is reached through the lobby's chain of pop-ups, so up to 30 seconds are
            // allowed.
            run.RunUntil(() => (view = GameObject.Find("Camera/alertCamera/FirstBuy(Clone)")?.GetComponent<FirstBuy_pre>()) != null, 30);
            // The welcome pop-up must be gone before the caller clicks the offer.
            run.RunUntil(() => GameObject.Find("Camera/alertCamera/WelcomeBonus3(Clone)") == null, 10);
            return view;
        }

        [Fact]
        public void FirstBuy_UnpaidClosesItCreditingNothing_PaidCreditsThePack()
        {
            // A bare GameRun without Lobby() is used, since FirstBuyOffered does its own waiting
            // for the lobby's pop-ups.
            using (GameRun run = new GameRun())
            {
                FirstBuy_pre view = FirstBuyOffered(run);
                Assert.Equal("20,000", view.CoinsLabel.text);
                Assert.Equal("$0.99", view.PriceLabel.text);
                long coins = Lv.V_GetNowPoint;
                run.Input("click Camera/alertCamera/FirstBuy(Clone) OnClickBuy");
                run.RunUntil(() => ReceiptView() != null, 5);
                run.Input("wait 0.5");
                Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".purchase(coins_1,10001,PRODUCT_SKU_AND_USER_ID_AND_DATE)"));
                Assert.True(ReceiptView().FailsObj.activeSelf);
                run.Input("click " + Receipt + " OnClickClose");
                Assert.Null(GameObject.Find("Camera/alertCamera/FirstBuy(Clone)"));
                Assert.Equal(coins, Lv.V_GetNowPoint);
                Assert.Equal(coins, Player(run).Coins);
            }
            // The paid path runs on a fresh GameRun, so the offer is seen again as on a new
            // player.
            using (GameRun run = new GameRun())
            {
                FirstBuyOffered(run);
                long coins = Player(run).Coins;
                AndroidJavaObject.TestStorePaid = true;
                run.Input("click Camera/alertCamera/FirstBuy(Clone) OnClickBuy");
                run.RunUntil(() => ReceiptView() != null, 5);
                run.Input("wait 0.5");
                Assert.True(ReceiptView().SucessObj.activeSelf);
                Assert.Equal(coins + 20000, Player(run).Coins);
                Assert.Equal(Player(run).Coins, Lv.V_GetNowPoint);
                // After a paid first purchase the stored FiristBuy_pid is cleared to the empty
                // string.
                Assert.Equal(string.Empty, GameRun.Mgr.m_DBMgr.m_SettingDB.FiristBuy_pid);
            }
        }
    
        [Fact]
        public void FirstPurch_TheBannerOpensTheLoginReplysPacksAndAnUnpaidBuyClosesItCreditingNothing()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string view = "Camera/alertCamera/FirstPurch(Clone)";
                long coins = Player(run).Coins;
                run.Input("click Activity_2");
                run.RunUntil(() => GameObject.Find(view) != null, 5);
                run.Input("wait 0.5");
                FirstPurch_pre purch = GameObject.Find(view).GetComponent<FirstPurch_pre>();
                // The banner's offer shows three packs, read in order from CoinsLabel; the middle
                // one costs $4.99.
                Assert.Equal(new[] { "20,000", "130,000", "330,000" }, purch.CoinsLabel.Select(l => l.text));
                Assert.Equal("$4.99", purch.PriceLabel[1].text);
                run.Input("click " + view + " OnClickBuy2");
                run.RunUntil(() => ReceiptView() != null, 5);
                run.Input("wait 0.5");
                // The second pack is bought as product coins_2.
                Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".purchase(coins_2,10001,PRODUCT_SKU_AND_USER_ID_AND_DATE)"));
                Assert.True(ReceiptView().FailsObj.activeSelf);
                run.Input("click " + Receipt + " OnClickClose");
                Assert.Null(GameObject.Find(view));
                Assert.Equal(coins, Player(run).Coins);
                Assert.Equal(coins, Lv.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        /// <summary>The daily wheel (every fifth timed bonus) spun and collected: its paid page follows.</summary>
        static DayBonusNew_pre WheelPaidPage(GameRun run)
        {
            run.RunUntil(() => Lv.V_UserId != null && Player(run) != null, 10);
            // Worked: with ClaimCount set to 4, the next timed bonus is the fifth, which is the
            // wheel.
            Player(run).ClaimCount = 4;
            // Lobby() is entered only after the count has been set, so the lobby sees the changed
            // count.
            run.Lobby();
            run.Input("click CollectBox");
            const string wheel = "Camera/alertCamera/DayBonusNew8(Clone)";
            run.RunUntil(() => GameObject.Find(wheel + "/First") != null, 5);
            run.Input("click " + wheel + " OnClickSpin");
            // The wait lets the wheel's spin finish before collecting.
            run.Input("wait 16");
            run.Input("click " + wheel + " OnClickCollect");
            run.Input("wait 4");
            DayBonusNew_pre view = GameObject.Find(wheel).GetComponent<DayBonusNew_pre>();
            // After collecting, the wheel shows its paid page, Second.
            Assert.True(view.Second.activeSelf);
            return view;
        }

        [Fact]
        public void WheelPaidPage_UnpaidClosesItCreditingNothing_PaidSpinsToTheCreditedPrize()
        {
            using (GameRun run = new GameRun())
            {
                DayBonusNew_pre view = WheelPaidPage(run);
                long coins = Player(run).Coins;
                // OnClick299 buys the paid spin as product megaspin.
                run.Input("click Camera/alertCamera/DayBonusNew8(Clone) OnClick299");
                run.Input("wait 1");
                Assert.Contains(AndroidJavaObject.Calls, c => c.EndsWith(".purchase(megaspin,10001,PRODUCT_SKU_AND_USER_ID_AND_DATE)"));
                // With the store not paying, the wheel closes and nothing is credited.
                Assert.Null(GameObject.Find("Camera/alertCamera/DayBonusNew8(Clone)"));
                Assert.Equal(coins, Player(run).Coins);
                Assert.Equal(coins, Lv.V_GetNowPoint);
                run.Input("wait 1");
                Assert.Empty(Engine.Exceptions);
            }
            using (GameRun run = new GameRun())
            {
                DayBonusNew_pre view = WheelPaidPage(run);
                long coins = Player(run).Coins;
                AndroidJavaObject.TestStorePaid = true;
                run.Input("click Camera/alertCamera/DayBonusNew8(Clone) OnClick299");
                // The credit arrives before the paid spin's animation ends; the 16-second wait
                // then lets the wheel finish.
                run.RunUntil(() => Player(run).Coins > coins, 5);
                run.Input("wait 16");
                long prize = Player(run).Coins - coins;
                // Worked: the prize is the coins gained, and it must be one of the values in
                // dayBonus2 and match the shown total.
                Assert.Contains(prize.ToString(), Lv.V_PlayerDayPayBonus.dayBonus2);
                Assert.Equal(prize.ToString("n0"), view.AllBonusText2.text);
                Assert.Equal(coins + prize, Lv.V_GetNowPoint);
                run.Input("click Camera/alertCamera/DayBonusNew8(Clone) OnClickCollect2");
                // The paid wheel shows no receipt, and collecting leaves no alert open.
                Assert.Null(ReceiptView());
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }
    }
}
