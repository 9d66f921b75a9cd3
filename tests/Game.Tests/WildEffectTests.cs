/*
 * Each test enters "wildfx2" or a single-feature setup ("wfxlong", "wfxlock", "wfxmedusa") and
 * forces icons. It then waits for the effect's objects under the reward panel or the reels and
 * checks the payout, mostly through AssertFeaturePaid against the balance read before the spin.
 * Cells in the icon strings are numbered three per reel, and effect objects with a cell suffix,
 * such as StandWild_4, IconAnim_4 or StandIcon_11, sit at the cell of the icon that raised them.
 * Shown and PropWildReels only read the scene, so they report what is displayed at the moment of
 * the call.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The wild and icon effects of the reward panel and the reels, on the machine whose pack turns them on ("wildfx2").</summary>
    public class WildEffectTests
    {
        const string Reels = "Camera/SlotsAndReward/Slots_5_3";

        static bool Shown(string path) { return GameObject.Find(path) != null; }

        /// <summary>The reels (1 to 5) whose symbols show the wild prop's wild.</summary>
        static int[] PropWildReels()
        {
            // Every SlotsIcon_pre under the reels that shows "Wild5_5" counts. The reel number is
            // parsed from the characters after the first four of the icon's grandparent's name.
            // The result is sorted ascending, repeats a reel once per matching icon, and is empty
            // when no icon shows the sprite.
            return GameObject.Find(Reels).GetComponentsInChildren<SlotsIcon_pre>().Where(s => s.IconSprite.spriteName == "Wild5_5")
                .Select(s => int.Parse(s.transform.parent.parent.name.Substring(4))).OrderBy(r => r).ToArray();
        }

        [Fact]
        public void StandWildAndIconWild_TheElevenFillsItsReelTheFourteenTurnsWildAndTheLinesPayWithTheWilds()
        {
            using (GameRun run = GameTests.EnterGame("wildfx2"))
            {
                long coins = Player(run).Coins;
                // The 11 sits on cell 4 and the 14 on cell 1.
                Spin(run, "2,14,3,4,11,5,6,2,1,3,3,4,5,6,2");
                // StandWild_4 is named after the 11's cell.
                run.RunUntil(() => Shown("Camera/RewardPanel/StandWild_4"), 10);
                run.RunUntil(() => Shown("Camera/RewardPanel/IconWild"), 10);
                run.RunUntil(CanSpin, 30);
                // lines 1, 7, 8 and 9 start with three 2s counting the wilds: 15 times the line bet each
                AssertFeaturePaid(run, coins, 4 * 15 * 100);
            }
        }

        [Fact]
        public void WildProp_TheNineteenUsesThePropWhoseRoundsEndOnTheMiddleCellsAsWildsThenTheyPay()
        {
            using (GameRun run = GameTests.EnterGame("wildfx2"))
            {
                long coins = Player(run).Coins;
                // The 19 on cell 14 brings in the wild prop.
                Spin(run, "5,2,3,4,6,1,6,5,4,6,1,3,2,4,19");
                run.RunUntil(() => Shown("Camera/RewardPanel/WildProp"), 10);
                // The prop's rounds are over once it is gone and the machine can spin.
                run.RunUntil(() => !Shown("Camera/RewardPanel/WildProp") && CanSpin(), 30);
                // The rounds leave the prop's wild on reels 2, 3 and 4.
                Assert.Equal(new[] { 2, 3, 4 }, PropWildReels());
                // line 1: the 2 and the three wilds, 60 times the line bet
                AssertFeaturePaid(run, coins, 60 * 100);
                // the next spin shows the reels' own symbols again
                Spin(run, "5,2,3,4,6,1,6,5,4,6,1,3,2,4,1");
                // With the same icons but a 1 in place of the 19, no reel keeps the prop's wild.
                Assert.Empty(PropWildReels());
            }
        }

        [Fact]
        public void JumpWildAndMiddleBigIcon_TheFrogHoldsTheReelsThenTheFifteenGrowsOverTheMiddleReelAndItsEventPays()
        {
            using (GameRun run = GameTests.EnterGame("wildfx2"))
            {
                long coins = Player(run).Coins;
                // The 15s sit on cells 0 and 7, and the frog's 21 on cell 12.
                Spin(run, "15,2,3,4,5,6,1,15,2,3,4,5,21,6,1");
                JumpWild_pre jump = GameObject.Find("Camera/SlotsAndReward/DiamondPlane/JumpWildBar").GetComponent<JumpWild_pre>();
                run.RunUntil(() => jump.JumpEff.activeSelf, 5);
                // the reels stop only once the frog has jumped
                Assert.Equal(1.5f, Db.m_slotsDB.StopSpinTime);
                run.RunUntil(() => !jump.JumpEff.activeSelf, 5);
                Assert.Equal(0f, Db.m_slotsDB.StopSpinTime);
                run.RunUntil(() => Shown("Camera/RewardPanel/MiddleBigIcon"), 10);
                MiddleBigIconMain_pre big = GameObject.Find("Camera/RewardPanel/MiddleBigIcon").GetComponent<MiddleBigIconMain_pre>();
                // The grown icon shows first, and then the event's effect.
                Assert.True(big.IconObj.activeSelf);
                run.RunUntil(() => big.EffObj.activeSelf, 10);
                run.RunUntil(() => !Shown("Camera/RewardPanel/MiddleBigIcon") && CanSpin(), 20);
                // The event pays 5 × 900 = 4,500.
                AssertFeaturePaid(run, coins, 5 * 900);
            }
        }

        [Fact]
        public void MiddleBigIcon_WithoutItsEventTheIconGrowsAndGoesWithoutTheEventEffect()
        {
            using (GameRun run = GameTests.EnterGame("wildfx2"))
            {
                long coins = Player(run).Coins;
                // A 15 on cell 7 with no 21 grows the icon but runs no event.
                Spin(run, "1,2,3,4,5,6,1,15,2,3,4,5,6,6,1");
                run.RunUntil(() => Shown("Camera/RewardPanel/MiddleBigIcon"), 10);
                MiddleBigIconMain_pre big = GameObject.Find("Camera/RewardPanel/MiddleBigIcon").GetComponent<MiddleBigIconMain_pre>();
                // big == null uses Unity's overloaded equality, which is true once the component
                // has been destroyed.
                run.RunUntil(() => big == null && CanSpin(), 20);
                Assert.False(big.EffObj.activeSelf);
                // Nothing is paid as feature pay.
                AssertFeaturePaid(run, coins, 0);
            }
        }

        [Fact]
        public void ScattarExtraAndSpeedUp_TwoThirteensSpeedUpTheThirdReelAndThreePayTheirPrizes()
        {
            using (GameRun run = GameTests.EnterGame("wildfx2"))
            {
                long coins = Player(run).Coins;
                // The 13s sit on cells 0, 4 and 8.
                Spin(run, "13,2,3,4,13,5,6,1,13,2,3,4,5,6,1");
                // the third reel waits after two 13s: its speed-up effect, and the two 13s lit
                run.RunUntil(() => Shown(Reels + "/SpeedUpAnim(Clone)/SpeedEff"), 10);
                // Two firstSpeedUpAnim_pre must exist, one for each 13 on the first two reels.
                Assert.Equal(2, GameObject.Find(Reels).GetComponentsInChildren<firstSpeedUpAnim_pre>().Length);
                run.RunUntil(CanSpin, 20);
                // The speed-up object is gone once the spin ends.
                Assert.False(Shown(Reels + "/SpeedUpAnim(Clone)"));
                // Sorting by length and then text puts "900" before "1800", where plain string
                // order would put "1800" first. The three labels are 1, 2 and 3 times the 900 bet.
                Assert.Equal(new[] { "900", "1800", "2700" }, GameObject.Find(Reels).GetComponentsInChildren<ScattarExtra_pre>().Select(e => e.ExtraLab.text).OrderBy(t => t.Length).ThenBy(t => t));
                // 900 × (1 + 2 + 3) = 5,400.
                AssertFeaturePaid(run, coins, 900 * (1 + 2 + 3));
            }
        }

        [Fact]
        public void BigIconAnim_AThreeByThreeBlockPlaysAsOneBigIconBeforeTheLines()
        {
            using (GameRun run = GameTests.EnterGame("wildfx2"))
            {
                long coins = Player(run).Coins;
                // Cells 0 to 8 are all 6, which fills the first three reels.
                Spin(run, "6,6,6,6,6,6,6,6,6,1,2,3,4,5,1");
                run.RunUntil(() => Shown("Camera/RewardPanel/BigIconAnim"), 10);
                // The block plays its big effect before the lines.
                Assert.True(GameObject.Find("Camera/RewardPanel/BigIconAnim").GetComponent<BigIconAnim_pre>().BigIconEff.activeSelf);
                run.RunUntil(() => !Shown("Camera/RewardPanel/BigIconAnim") && CanSpin(), 20);
                // every line starts with three 6s: 4 times the line bet each
                Assert.Equal(coins - 900 + 9 * 4 * 100, Player(run).Coins);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void LongStandWild_TheElevensReelStandsAsOneLongWildWhoseAnimationLightsTheSevens()
        {
            using (GameRun run = GameTests.EnterGame("wfxlong"))
            {
                long coins = Player(run).Coins;
                // The 7s sit on cells 0 and 11, and the 11 on cell 4.
                Spin(run, "7,2,3,4,11,5,6,2,1,3,4,7,5,6,1");
                run.RunUntil(() => Shown("Camera/RewardPanel/StandWild_4"), 10);
                // The stand animation lights the cells of the two 7s.
                run.RunUntil(() => Shown("Camera/RewardPanel/StandIcon_0") && Shown("Camera/RewardPanel/StandIcon_11"), 5);
                // StandIcon_0's WildSpr must show the sprite "01".
                Assert.Equal("01", GameObject.Find("Camera/RewardPanel/StandIcon_0").GetComponent<RewardAnim256_pre>().WildSpr.spriteName);
                run.RunUntil(CanSpin, 20);
                // lines 1, 8 and 9: a 2, the wild and a 2, 15 times the line bet each
                AssertFeaturePaid(run, coins, 3 * 15 * 100);
                // The next spin clears the lit 7s.
                Spin(run, Lose);
                Assert.False(Shown("Camera/RewardPanel/StandIcon_0"));
            }
        }

        [Fact]
        public void LockIcon_InFreeSpinsEachOneLocksItsCellAndPaysThereUntilTheRoundEnds()
        {
            using (GameRun run = GameTests.EnterGame("wfxlock"))
            {
                const string end = "Camera/alertCamera/FreeSpinEnd(Clone)";
                // The 10s on cells 0, 6 and 12 start the free spins.
                Spin(run, "10,2,3,4,6,5,10,6,2,3,4,5,10,6,2");
                run.RunUntil(() => Shown("Camera/alertCamera/FreeSpinStart"), 20);
                // the first free spin has a 1 on cell 4 (lines 2, 6 and 8: 1,200)
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = "5,6,6,4,1,6,5,6,6,3,2,4,2,3,4";
                // The free-spin icons are set before the start click, so the first free spin uses
                // them.
                run.Input("click Camera/alertCamera/FreeSpinStart OnClickStart");
                run.RunUntil(() => Shown("Camera/RewardPanel/IconAnim_4"), 20);
                // The locked cell keeps the sprite "1".
                Assert.Equal("1", GameObject.Find("Camera/RewardPanel/IconAnim_4").GetComponent<LockIcon_pre>().IconSprite.spriteName);
                // the other four have a 2 there, which the lock keeps a 1: line 1 then starts with three 1s (2,000; line 2: 400)
                RunSpinning(run, "5,1,6,4,2,6,5,1,6,3,2,4,2,3,4", () => Shown(end), 120);
                // The lock is cleared when the round ends.
                Assert.False(Shown("Camera/RewardPanel/IconAnim_4"));
                // 1,200 from the first spin plus four spins at 2,000 + 400 = 2,400 each: 1,200 +
                // 9,600 = 10,800.
                Assert.Contains("FreeSpinEnd(Clone)/FreeSpinWin: \"10,800\"", run.Screen());
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void MedusaRespin_TwoSixteensTurnTheirReelsToStoneForOneFreeRespinThenTheyFold()
        {
            using (GameRun run = GameTests.EnterGame("wfxmedusa"))
            {
                long coins = Player(run).Coins;
                // The 16s sit on cells 0 and 13, which are on reels 0 and 4.
                Spin(run, "16,2,3,4,5,6,1,2,3,6,5,4,1,16,2");
                MedusaRespinGame_pre medusa = GameObject.Find("Camera/SlotsAndReward/DiamondPlane/MedusaRespinGameObj").GetComponent<MedusaRespinGame_pre>();
                // The long icons of both stone reels must show.
                run.RunUntil(() => medusa.LongIconObj[0].activeSelf && medusa.LongIconObj[4].activeSelf, 10);
                // The reels to expand next are stored as "0" and "4".
                Assert.Equal(new[] { "0", "4" }, Db.m_slotsDB.ExpandingRowListNext);
                // the respin starts by itself, the bar lit, and takes no bet: line 1 is a 5, a 5 and the stone wild (500)
                GameRun.Mgr.m_PhoneHelper.AdminTestValue = "1,2,3,4,5,6,1,5,3,6,2,4,1,2,3";
                // Spins == 2 shows that the respin counts as a spin of its own.
                run.RunUntil(() => Player(run).Spins == 2 && CanSpin(), 30);
                // After the respin, the bar and reel 4's stone are still up.
                Assert.True(medusa.JihuoEff.activeSelf && medusa.LongIconObj[4].activeSelf);
                // coins − 900 + 500: one bet covers both spins.
                Assert.Equal(coins - 900 + 5 * 100, Player(run).Coins);
                // the next spin folds the stone reels
                Spin(run, Lose);
                // The stone reels and the bar's effect are both gone after the folding spin.
                Assert.False(medusa.LongIconObj[0].activeSelf || medusa.JihuoEff.activeSelf);
                // The expanding list is emptied as well.
                Assert.Empty(Db.m_slotsDB.ExpandingRowListNext);
                // The level's current points must equal the balance.
                Assert.Equal(Player(run).Coins, Db.m_LvDB.V_GetNowPoint);
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
