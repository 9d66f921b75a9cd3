// The race's parts: the slot machine's race panel and notice ticker, the lobby's race ticker and race history.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// "RaceingPanel" (RaceingPanel_pre): its ranking rows, its "more" drawer holding the paid places' list
        /// (RaceReward_pre, copying its row prefab per place) and the results check box (RaceEndMove_pre); beside it
        /// the slot room's notice ticker (JackPotMove_pre), whose tweens call back their ends. The pop-up
        /// "AllAlert/RaceEndOnly" carries OnlyEndRace_pre; the result pop-up's row prefab carries EndRankInfo_pre.
        /// </summary>
        static void RaceingPanel(GameObject camera)
        {
            Engine.RegisterPrefab("AllAlert/RaceEndOnly", typeof(OnlyEndRace_pre));
            Popup<EndHasBonus_pre>("EndHasBonus").RankBoxPre = Asset("EndRankInfo", typeof(EndRankInfo_pre));
            RaceingPanel_pre race = Child(camera, "RaceingPanel").AddComponent<RaceingPanel_pre>();
            Wire(race, "NoFBLogin", "StartRacePanel", "MorePanelControl");
            RaceStartRacePanel_pre rows = race.StartRacePanel;
            rows.PlayerObj = new GameObject[4];
            rows.RankLab = new UILabel[4];
            rows.NameLab = new UILabel[4];
            rows.PtsLab = new UILabel[4];
            for (int i = 0; i < 4; i++)
            {
                rows.PlayerObj[i] = Off(Child(rows.gameObject, "Player" + (i + 1)));
                rows.RankLab[i] = Part<UILabel>(rows.PlayerObj[i], "RankLab");
                rows.NameLab[i] = Part<UILabel>(rows.PlayerObj[i], "NameLab");
                rows.PtsLab[i] = Part<UILabel>(rows.PlayerObj[i], "PtsLab");
            }
            RaceReward_pre reward = Part<RaceReward_pre>(race.MorePanelControl.gameObject, "RaceReward");
            reward.RewardBoxPre = Asset("RaceRewardBox", typeof(RaceRewardBox_pre));
            Wire(reward);
            race.MorePanelControl.RewardPanel = reward;
            Wire(Part<RaceEndMove_pre>(race.MorePanelControl.gameObject, "RaceEndMove"));

            JackPotMove_pre notice = Part<JackPotMove_pre>(camera, "JackPotMove");
            notice.JackPotTween = Tween<TweenPosition>(Child(notice.gameObject, "JackPot"), notice.gameObject, "JackPotMoveEnd");
            notice.JackPotTween2 = Tween<TweenPosition>(Child(notice.gameObject, "Race"), notice.gameObject, "RaceMoveEnd");
            Wire(notice);
        }

        /// <summary>
        /// The lobby's race ticker (RaceMove_pre, its tween calling back its end) and the level bar's race history
        /// (LvExpShow_pre.History: RaceScenceHistory_pre, copying its row prefab per race won).
        /// </summary>
        static void LobbyRace(GameObject center)
        {
            RaceMove_pre ticker = Part<RaceMove_pre>(center, "RaceMove");
            ticker.JackPotTween = Tween<TweenPosition>(Child(ticker.gameObject, "JackPot"), ticker.gameObject, "JackPotMoveEnd");
            Wire(ticker);

            LvExpShow_pre level = center.GetComponentInChildren<LvExpShow_pre>();
            level.History = Part<RaceScenceHistory_pre>(level.gameObject, "History");
            level.History.HistoryBoxPre = Asset("RaceScenceHistoryBox", typeof(RaceScenceHistoryBox_pre));
            Wire(level.History);
        }
    }
}
