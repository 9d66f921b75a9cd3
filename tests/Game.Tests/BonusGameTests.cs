/*
 * Each fact enters a catalogue machine through GameTests.EnterGame, forces a reel result with
 * Spin, runs frames until a pop-up clone appears under Camera/alertCamera, then drives it with
 * click and wait inputs. The glorious test reads every expected figure from the mission table's
 * GloriousPlayMiniGameAll strings, while the move bar test takes the paid amount from the test
 * server's FeaturePaid record. Both tests read the coins before the spin that opens the pick, and
 * finish with CloseAndAssertPaid on that figure and the prize.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The bonus games shown as pop-ups (the glorious pick, the move bar's pick), each on the catalogue machine whose pack turns it on.</summary>
    public class BonusGameTests
    {
        [Fact]
        public void Glorious_ThreeFourteensWithoutALineWinOpenThePickWhoseTotalIsShownAndPaid()
        {
            using (GameRun run = GameTests.EnterGame("glorious"))
            {
                const string game = "Camera/alertCamera/GloriousPlayMiniGame(Clone)";
                long coins = Player(run).Coins;
                Spin(run, "14,1,2,3,14,4,5,2,14,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(game) != null, 15);
                string[] all = Db.m_slotsDB.V_NowMission.GloriousPlayMiniGameAll;
                // the bar's grand jackpot is the grand tier's prize for three picks
                GloriousPlay_pre bar = GameObject.Find("Camera/SlotsAndReward/DiamondPlane/GloriousPlay").GetComponent<GloriousPlay_pre>();
                // The grand jackpot is parsed from entry 3: its fourth '|' field, then the third
                // ',' item, then the third '-' part. For example, an item "a-b-250000" must show
                // as "250,000", because "n0" adds group separators and no decimals.
                Assert.Equal(long.Parse(all[3].Split('|')[3].Split(',')[2].Split('-')[2]).ToString("n0"), bar.JackPotLab[3].text);
                GloriousPlayMiniGame_pre pick = GameObject.Find(game).GetComponent<GloriousPlayMiniGame_pre>();
                run.Input("click " + game + " OnClickChoose1");
                // Only after this 3.1-second wait is the main pick panel expected to be active,
                // with its heading built as "PICK " plus the count held in all[5].
                run.Input("wait 3.1");
                Assert.True(pick.MainObj.activeSelf);
                Assert.Equal("PICK " + all[5], pick.MainPick.text);
                // There is one click per allowed pick, on tiles OnClickMain0 upward, with a
                // 1.1-second wait after each. If all[5] is "3", tiles 0, 1 and 2 are clicked.
                for (int tile = 0; tile < int.Parse(all[5]); tile++)
                {
                    run.Input("click " + game + " OnClickMain" + tile);
                    run.Input("wait 1.1");
                }
                run.Input("wait 5");
                Assert.True(pick.EndObj.activeSelf);
                // all[9] is both the total shown on the end panel and the amount
                // CloseAndAssertPaid expects on top of the coins read before the spin.
                Assert.Equal(long.Parse(all[9]).ToString("n0"), pick.EndWin.text);
                CloseAndAssertPaid(run, game, coins, long.Parse(all[9]));
            }
        }

        [Fact]
        public void MoveBar_FifteensLightTheBarAndTheSpinThatFillsItOpensThePickWhoseMultiplierOfTheBaseIsPaid()
        {
            using (GameRun run = GameTests.EnterGame("bonusmovebar"))
            {
                const string game = "Camera/alertCamera/MoveBarMiniGame(Clone)", win = "Camera/alertCamera/MoveBarWinStep(Clone)";
                MoveBar_pre bar = GameObject.Find("Camera/SlotsAndReward/DiamondPlane/MoveBarObj").GetComponent<MoveBar_pre>();
                Spin(run, "15,1,2,3,15,4,1,2,3,4,5,6,1,2,3");
                run.RunUntil(() => CanSpin(), 15);
                // The first spin has 15s at indexes 0 and 4, which lights two of the five collect
                // sprites. It ends without opening the pick.
                Assert.Equal(new[] { true, true, false, false, false }, bar.SpriteCollects.Select(s => s.activeSelf));
                Assert.Null(GameObject.Find(game));
                long coins = Player(run).Coins;
                Spin(run, "15,1,2,3,15,4,5,2,15,4,5,6,1,2,3");
                run.RunUntil(() => GameObject.Find(game) != null, 15);
                MoveBarMniGame_pre pick = GameObject.Find(game).GetComponent<MoveBarMniGame_pre>();
                // Icons 1 to 12 are clicked in order, stopping early once any title has its child
                // named "3" active. At most twelve clicks are made.
                for (int tile = 1; tile <= 12 && !pick.Title.Any(t => t.transform.Find("3").gameObject.activeSelf); tile++)
                    run.Input("click " + game + "/Icon" + tile);
                run.RunUntil(() => GameObject.Find(win) != null, 5);
                Assert.Null(GameObject.Find(game));
                // The paid amount is not worked out here. It is read from what the server recorded
                // for this player, then checked against the win pop-up's label and the coins.
                long paid = run.Server.FeaturePaid[Player(run).Id];
                Assert.Equal(paid.ToString("n0"), GameObject.Find(win).GetComponent<MoveBarWinStep_Pre>().label2.text);
                CloseAndAssertPaid(run, win, coins, paid);
            }
        }
    }
}
