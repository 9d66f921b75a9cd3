using UnityEngine;
using Xunit;
using static Game.Tests.FeatureTests;

namespace Game.Tests
{
    /// <summary>Free spins that begin with a choice or a wheel, as the machine's pack says.</summary>
    public class FreeSpinStartTests
    {
        const string Thirteens = "13,2,3,4,1,5,13,1,2,3,4,5,13,1,2";   // "fsselect": three 13s, no line

        /// <summary>Spins the grid given and waits for the pop-up.</summary>
        static void SpinTo(GameRun run, string icons, string popup)
        {
            GameRun.Mgr.m_PhoneHelper.AdminTestValue = icons;
            run.Input("click Camera/GameConsole OnClickSpin");
            run.Input("click Camera/GameConsole OnClickedSpinRelease");
            run.RunUntil(() => GameObject.Find(popup) != null, 20);
        }

        /// <summary>Plays the free spins losing, checks their count on the end pop-up, collects it and waits for the spin button.</summary>
        static void PlayFreeSpins(GameRun run, int spins)
        {
            RunSpinning(run, Lose, () => GameObject.Find(Alert("FreeSpinEnd")) != null, 300);
            Assert.Contains(Alert("FreeSpinEnd") + "/FreeSpinNum: \"" + spins + "\"", run.Screen());
            run.Input("click " + Alert("FreeSpinEnd") + " OnClickCollect");
            run.RunUntil(CanSpin, 20);
            Assert.Equal(1 + spins, Player(run).Spins);
            Assert.Equal(99100, Player(run).Coins);   // only the first spin's bet was taken
            Assert.Empty(Engine.Exceptions);
        }

        /// <summary>Waits for the plain start pop-up the wheels lead to, checks the spins it gives and starts them.</summary>
        static void Start(GameRun run, int spins)
        {
            run.RunUntil(() => GameObject.Find("Camera/alertCamera/FreeSpinStart") != null, 20);
            Assert.Contains("FreeSpinStart/FreeMoreNum: \"" + spins + "\"", run.Screen());
            run.Input("click Camera/alertCamera/FreeSpinStart OnClickStart");
        }

        [Fact]
        public void Select_ThreeThirteensOfferThePacksCountsAndTheOnePickedIsPlayed()
        {
            using (GameRun run = GameTests.EnterGame("fsselect"))
            {
                string select = Alert("FreeSpinSelect");
                SpinTo(run, Thirteens, select);
                run.RunUntil(() => GameObject.Find(select + "/FreeSpinWildObj") != null, 10);   // after its opening effect
                Assert.Contains(select + "/FreeSpinWildLab1: \"15\"", run.Screen());
                Assert.Contains(select + "/FreeSpinWildLab3: \"5\"", run.Screen());
                run.Input("click " + select + " OnClickStart2");
                Assert.Null(GameObject.Find(select));
                PlayFreeSpins(run, 10);
            }
        }

        [Fact]
        public void Select_AChoiceLeftOpenIsOfferedAgainOnEnteringTheMachineAfterARestart()
        {
            using (GameRun run = GameTests.EnterGame("fsselect"))
            {
                string select = Alert("FreeSpinSelect");
                SpinTo(run, Thirteens, select);
                Engine.Reset();   // the game is closed with the choice open, and started again
                HeadlessPlayer.Scenes.Register();
                Engine.LoadScene(HeadlessPlayer.Scenes.First);
                run.RunUntil(() => run.Screen().Contains("FacebookLogin(Clone)"));
                run.Input("click Camera/alertCamera/FacebookLogin(Clone) OnClickClose");
                run.RunUntil(() => GameObject.Find("MissionBox_0") != null, 20);
                GameTests.OpenMachine(run, "fsselect");
                run.RunUntil(() => GameObject.Find(select + "/FreeSpinWildObj") != null, 30);
                run.Input("click " + select + " OnClickStart3");
                PlayFreeSpins(run, 5);
            }
        }

        [Fact]
        public void Turntable_FourNinesTurnItToItsSecondSegmentWhoseTenFreeSpinsArePlayed()
        {
            using (GameRun run = GameTests.EnterGame("fsturntable"))
            {
                string wheel = Alert("TurntableScattar");
                SpinTo(run, "9,2,3,4,9,5,9,1,2,3,9,5,6,1,2", wheel);
                Assert.Equal(1, Db.m_slotsDB.V_TurntableScattarResult);
                Transform turning = GameObject.Find(wheel).GetComponent<TurntableScattar_pre>().Wheel;
                run.RunUntil(() => !turning.GetComponent<TweenRotation>().enabled, 5);
                Assert.Equal(300f, turning.localEulerAngles.z, 1);   // the second of six segments
                Start(run, 10);
                PlayFreeSpins(run, 10);
            }
        }

        [Fact]
        public void Turn_ThreeThirteensTurnTheWheelOfCountsToTheFirstWhoseFiveFreeSpinsArePlayed()
        {
            using (GameRun run = GameTests.EnterGame("fsturn"))
            {
                string wheel = Alert("FreeSpinTurn");
                SpinTo(run, "13,2,3,4,1,5,13,1,2,3,4,5,13,1,2", wheel);
                Assert.Contains(wheel + "/TimesLab2: \"10\"", run.Screen());
                run.RunUntil(() => run.Screen().Contains(wheel + "/WinLab: \"5\""), 5);
                Start(run, 5);
                PlayFreeSpins(run, 5);
            }
        }
    }
}
