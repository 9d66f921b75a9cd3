using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Issue 9: the scripts that only a scene or prefab starts run on the stand-in once their object exists
    /// (Changing8_pre belongs to the MinersGoldTNT feature's machines: issue 8).</summary>
    public class RestTests
    {
        [Fact]
        public void SceneAndPrefabScripts_RunTheirLifecycleInAMachineWithoutErrors()
        {
            using (GameRun run = GameTests.EnterGame())
            {
                Engine.Exceptions.Clear();
                foreach (Type script in new[] { typeof(AlertInstance), typeof(AnimMsger), typeof(StopAnimation), typeof(Btn_HoveImg),
                    typeof(FingerEFF), typeof(BackGround_16_10), typeof(ParticleHelper), typeof(UILoadingTips), typeof(Lable_pre),
                    typeof(Belravex_pre), typeof(BoxAnim_pre), typeof(Anim_300x300_pre), typeof(MissionAnim_pre),
                    typeof(RedFly_pre), typeof(TestMove_pre), typeof(ShowInfo_pre), typeof(WaitSpin_pre), typeof(ScenceAddCoins_pre),
                    typeof(DayBonusItem_pre), typeof(SelScenceMgr2), typeof(DebugManger) })
                {
                    Engine.RegisterPrefab("rest/" + script.Name, script);
                    GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("rest/" + script.Name));
                    if (script == typeof(SelScenceMgr2)) go.AddComponent<UIPanel>();
                }
                run.Input("wait 2");
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
