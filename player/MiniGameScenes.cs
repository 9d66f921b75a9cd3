// The mini-game scene builders.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// "MiniGame": "Camera" holding the manager (MiniPlayMgr) and its panels, each switched off until the
        /// manager shows it: the start panel (GameBaseStart_pre), the labels (InfoGetScore_pre, InfoLastStep_pre,
        /// InfoAddMulit_pre) and the result panel (OnlyEndResult_pre), which sends ResultInfoShowEnd to its
        /// parent, the manager.
        /// </summary>
        static void BuildMiniGame()
        {
            GameObject camera = new GameObject("Camera");
            GameObject mgrObj = Child(camera, "MiniPlayMgr");
            MiniPlayMgr mgr = mgrObj.AddComponent<MiniPlayMgr>();

            mgr.StartWin = Child(mgrObj, "GameBaseStart");
            mgr.StartWin.SetActive(false);
            mgr.StartWin.AddComponent<GameBaseStart_pre>().StartBtn = Child(mgr.StartWin, "StartBtn");

            mgr.GameWin = Child(mgrObj, "GameInfo");
            mgr.GameWin.SetActive(false);
            GameObject score = Child(mgr.GameWin, "InfoGetScore");
            mgr.ScoreInfo = score.AddComponent<InfoGetScore_pre>();
            mgr.ScoreInfo.AllScoreLab = Child(score, "AllScoreLab").AddComponent<UILabel>();
            GameObject step = Child(mgr.GameWin, "InfoLastStep");
            step.AddComponent<InfoLastStep_pre>().LastStep = Child(step, "LastStep").AddComponent<UILabel>();
            GameObject mulit = Child(mgr.GameWin, "InfoAddMulit");
            InfoAddMulit_pre mulitScr = mulit.AddComponent<InfoAddMulit_pre>();
            mulitScr.AddMulit = Child(mulit, "AddMulit").AddComponent<UILabel>();
            mulitScr.StayScoreLab = Child(mulit, "StayScoreLab").AddComponent<UILabel>();
            mulitScr.ChangeImg = Child(mulit, "ChangeImg").AddComponent<UISprite>();

            mgr.EndResult = Child(mgrObj, "OnlyEndResult");
            mgr.EndResult.SetActive(false);
            OnlyEndResult_pre end = mgr.EndResult.AddComponent<OnlyEndResult_pre>();
            end.CloseBtn = Child(mgr.EndResult, "CloseBtn");
            end.Lab_Score = Child(mgr.EndResult, "Lab_Score").AddComponent<UILabel>();
            end.BonusSound = new AudioClip { name = "BonusSound" };
        }
    }
}
