using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>The win boxes: the win display puts one box (RewardBoxNew_pre) on each cell of a win, which plays its symbol.</summary>
    public class RewardBoxTests
    {
        [Fact]
        public void MinersGold_ALineWinShowsABoxOnEachOfItsCellsWhoseSymbolsBreakTheCoversTheTwelvesWon()
        {
            using (GameRun run = GameTests.EnterGame("miners"))
            {
                MinersGoldTurntable_pre mine = GameObject.Find("Camera/SlotsAndReward/DiamondPlane/MinersGoldBar").GetComponent<MinersGoldTurntable_pre>();
                run.RunUntil(() => mine.MiniTurntableValue2.text == "0/20", 5);
                // line 1 (cells 1, 4, 7) pays three 5s; the three 12s break twelve covers
                Spin(run, "12,5,3,12,5,4,6,5,2,4,12,3,6,4,2");
                // each cell of the line gets a box showing its symbol there
                SlotsWinLineMgr lines = GameObject.Find("Camera/LineFather/LinePanel").GetComponent<SlotsWinLineMgr>();
                System.Func<string[]> shown = () => lines.GetComponentsInChildren<RewardBoxNew_pre>().SelectMany(b => b.GetComponentsInChildren<UISprite>())
                    .Where(s => s.spriteName == "5").Select(s => s.transform.localPosition.x + "," + s.transform.localPosition.y).ToArray();
                run.RunUntil(() => shown().Length == 3, 10);
                Assert.Equal(new[] { 1, 4, 7 }.Select(c => Db.m_RewardConfig.F_GetPosByIconIndex(c)).Select(p => p.x + "," + p.y), shown());
                run.RunUntil(() => mine.MiniTurntableValue2.text == "12/20", 5);
                run.RunUntil(CanSpin, 20);
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
