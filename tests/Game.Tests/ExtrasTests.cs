using System.Collections.Generic;
using System.Net.Http;
using System.Xml.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>Issue 6, jobs 7, 6 and 8: rewarded videos, gifts and friends, the small lobby items.</summary>
    public class ExtrasTests
    {
        /// <summary>
        /// Popups are instantiated prefabs, so their paths under the alert camera end in "(Clone)".
        /// </summary>
        const string Alerts = "Camera/alertCamera/";

        /// <summary>
        /// Read through GameRun.Mgr on every use, so it always belongs to the run that is currently
        /// open.
        /// </summary>
        static BagDB Bag { get { return GameRun.Mgr.m_DBMgr.m_BagDB; } }

        /// <summary>Another phone's post to the server stand-in: its answer.</summary>
        static XElement Post(GameRun run, string path, Dictionary<string, string> form)
        {
            // Url-encodes the form, blocks on .Result for both the post and the body, and parses
            // the reply as XML.
            using (HttpClient http = new HttpClient())
                return XElement.Parse(http.PostAsync("http://127.0.0.1:" + run.Server.Port + "/" + path, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Video_TheStandInHasNone_OnlyTheGamesOwnAdEndPaysItsBonusOnce()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                long coins = Lv.V_GetNowPoint;
                // the gift bag's video button presses the lobby's video button
                run.Input("click Camera/Center/TopBar/GoldGiftsFriendBox OnClickGiftsSystem");
                run.Input("wait 1");
                run.Input("click " + Alerts + "GiftSystem(Clone) OnClickAD");
                run.Input("wait 1");
                Assert.Null(GameObject.Find(Alerts + "GiftSystem(Clone)"));
                MoneyNotEnoughAd_pre ad = GameObject.Find(Alerts + "MoneyNotEnoughAd(Clone)").GetComponent<MoneyNotEnoughAd_pre>();
                Assert.True(ad.CollectMoney.activeSelf && ad.WaitAdmin.activeSelf);
                Assert.False(ad.CollectSuccess.activeSelf);
                Assert.Equal(coins, Player(run).Coins);

                // the ad network's end-of-video message to the game's own callback, sent by the test
                GameObject.Find("DataMgr").SendMessage("onAdEnd_CallBack");
                // The success panel appears only after the test's onAdEnd_CallBack. Collecting
                // then pays 3000 to both counts, and after 4.5 s no alert is left.
                run.Input("wait 0.5");
                Assert.True(ad.CollectSuccess.activeSelf);
                run.Input("click " + Alerts + "MoneyNotEnoughAd(Clone) OnClickCollect");
                run.Input("wait 4.5");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
                Assert.Equal(coins + 3000, Lv.V_GetNowPoint);
                Assert.Equal(coins + 3000, Player(run).Coins);
            }
        }

        [Fact]
        public void Gifts_AFriendsGiftIsCollectedOnce_AndSendingKeepsToTheDaysLimit()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                // a friend's phone logs in and sends this player the day's gift, twice
                string friend = Post(run, "slot/loading2", new Dictionary<string, string> { { "uuid", "friend-phone" }, { "acc", "Ann" } }).Element("player").Attribute("id").Value;
                // The friend's player id comes from the player element of its login reply; its
                // later posts act as that player under the p/<id>/ path. The server accepts the
                // first gift (suc 1) and refuses the repeat on the same day (suc 0).
                Dictionary<string, string> gift = new Dictionary<string, string> { { "friend", Lv.V_UserId }, { "gid", "1" } };
                Assert.Equal("1", Post(run, "p/" + friend + "/slot/getSendGift", gift).Element("result").Attribute("suc").Value);
                Assert.Equal("0", Post(run, "p/" + friend + "/slot/getSendGift", gift).Element("result").Attribute("suc").Value);

                long coins = Lv.V_GetNowPoint;
                run.Input("click Camera/Center/TopBar/GoldGiftsFriendBox OnClickGiftsSystem");
                const string card = Alerts + "GiftSystem(Clone)/BagListRoot/bag_0";
                // The gift list is filled from the server, so the test waits for the card to
                // appear. Collecting the card pays 1000 and removes it.
                run.RunUntil(() => GameObject.Find(card) != null, 5);
                Assert.Contains(card + "/NameLab: \"Ann\"", run.Screen());
                run.Input("click " + card + " OnClickButton");
                run.Input("wait 3");
                Assert.Null(GameObject.Find(card));
                Assert.Equal(coins + 1000, Lv.V_GetNowPoint);
                Assert.Equal(coins + 1000, Player(run).Coins);
                // Asking for gift 1 again after it has been collected pays nothing.
                Bag.F_GetGiftById(1);                       // the same gift again
                run.Input("wait 3");
                Assert.Equal(coins + 1000, Lv.V_GetNowPoint);

                // this player's friends and the day's gifts, through the bag's own posts
                Bag.F_GetSendGiftsNew();
                // After the bag's own request, the friend list holds only Ann and the day's send
                // limit reads 2.
                run.RunUntil(() => Bag.V_GiftsFriendsMsg.Count == 1, 5);
                Assert.Equal(2, Bag.V_DayMaxSendGifts);
                CoreTests.Recorder told = new CoreTests.Recorder();
                GameRun.Mgr.m_EventMgr.RegisterEvent(EM_GAMEEVENT.SendGiftsFriendOK, told);
                GameRun.Mgr.m_EventMgr.RegisterEvent(EM_GAMEEVENT.SendGiftsFriendNotOK, told);
                // The same gift goes to the same friend twice. The first send is accepted and the
                // second refused even though the limit is 2, so the recorder gets OK then NotOK,
                // and the friend's bag holds exactly one gift.
                Bag.F_SendGiftsFriend(friend, Bag.V_GiftsMsg[0].GiftsOnlyID);
                Bag.F_SendGiftsFriend(friend, Bag.V_GiftsMsg[0].GiftsOnlyID);
                run.RunUntil(() => Player(run).GiftsSent.Count > 0, 5);
                run.Input("wait 3");
                Assert.Single(Player(run).GiftsSent);
                Assert.Equal(new[] { "SendGiftsFriendOK::", "SendGiftsFriendNotOK::" }, told.Got);
                Assert.Single(run.Server.FindPlayer(int.Parse(friend)).Bag);
            }
        }

        [Fact]
        public void LobbyItems_TheTimedBadgesShowTheirActivitysTimeLeft_AndTheTrackerItsTotals()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                const string items = "Camera/Center/LobbyItems/";
                // Worked example: the reply's 90000 s is 25:00:00, so after the wait the TruBo
                // badge reads 24:59 plus some seconds, and the pattern accepts any seconds from 00
                // to 59.
                run.Input("wait 11");                       // the badges look for their downloaded image every 10 s
                foreach (string badge in new[] { "TruBo/Father", "WinDouble/Father", "DoubleVip/Father", "CollectFast/TruboIsOn", "CoolDownShopping/CollDownBg" })
                    Assert.True(GameObject.Find(items + badge).activeInHierarchy, badge);
                string left = GameObject.Find(items + "TruBo").GetComponent<TruBo_pre>().CoolDown.text;
                Assert.Matches("^24:59:[0-5][0-9]$", left);  // 90000 s from the reply, counting down

                // No spin has been made in this run, so the tracker's second value reads +0.
                run.Input("click " + items + "CoinsTrack OnClickTrack");
                run.Input("wait 1");
                Assert.Contains(items + "CoinsTrack/Father/Title1: \"Spin wins\"", run.Screen());
                Assert.Contains(items + "CoinsTrack/Father/Value2: \"+0\"", run.Screen());
            }
        }

        [Fact]
        public void FacebookBonus_ALinksBonusIsPaidOnce()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                long coins = Lv.V_GetNowPoint;
                // the phone's message for an opened bonus link, sent by the test
                GameObject.Find("DataMgr").SendMessage("FacebookBonus_CallBack", "link-1");
                // The popup shows the 8,000 coin bonus with a thousands separator, and collecting
                // it pays both counts.
                run.RunUntil(() => GameObject.Find(Alerts + "FaceBookBonus(Clone)") != null, 5);
                run.Input("wait 1");
                Assert.Contains(Alerts + "FaceBookBonus(Clone)/CoinsLab: \"8,000\"", run.Screen());
                run.Input("click " + Alerts + "FaceBookBonus(Clone) OnClickCollect");
                run.Input("wait 1");
                Assert.Null(GameObject.Find(Alerts + "FaceBookBonus(Clone)"));
                Assert.Equal(coins + 8000, Lv.V_GetNowPoint);
                Assert.Equal(coins + 8000, Player(run).Coins);

                // The same link opens the popup again and can be collected, but the server's coins
                // stay at coins + 8000, so each link pays its bonus only once.
                GameObject.Find("DataMgr").SendMessage("FacebookBonus_CallBack", "link-1");   // the same link again
                run.RunUntil(() => GameObject.Find(Alerts + "FaceBookBonus(Clone)") != null, 5);
                run.Input("wait 1");
                run.Input("click " + Alerts + "FaceBookBonus(Clone) OnClickCollect");
                run.Input("wait 1");
                Assert.Null(GameObject.Find(Alerts + "FaceBookBonus(Clone)"));
                Assert.Equal(coins + 8000, Player(run).Coins);
            }
        }
            [Fact]
        public void InviteView_FromTheTopBar_ListsNoFriendsWithoutFacebook_AndInviteClosesIt()
        {
            using (GameRun run = new GameRun().Lobby())
            {
                // With no social login there are no friends, so no Invite_0 entry is listed. The
                // alert check follows OnClickInvite with no wait, so the view closes at once.
                run.Input("click Camera/Center/TopBar/GoldGiftsFriendBox OnClickFriend");
                run.RunUntil(() => GameObject.Find(Alerts + "InviteSystem(Clone)") != null, 5);
                Assert.DoesNotContain("Invite_0", run.Screen());
                run.Input("click " + Alerts + "InviteSystem(Clone) OnClickInvite");
                Assert.False(GameRun.Mgr.m_AlertMgr.F_IsHasAlert());
            }
        }
    }
}
