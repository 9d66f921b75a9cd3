// The bonus games shown as pop-ups (the glorious pick, the move bar's pick) and their bars: the parts their prefabs hold in lists.
using System.Collections.Generic;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The glorious bar's four jackpot labels and its pick game: three cards (each with its label, cover, back and
        /// flip animation), eighteen tiles (a cover "Close" and a face "Open"), the tile's two effect looks and per tier
        /// (mini, minor, major, grand) its two prize labels, its lock and unlock looks and its marks for a second and a
        /// third pick; the views after the cards start switched off. The move bar's five lights and its pick game:
        /// twelve tiles "Icon1".."Icon12" (each tells the game OnClickGoto, and fades when opened) with their
        /// multipliers, the three multipliers' marks "1".."3", and the closing scale (its script's name,
        /// MoveBarMniGame_pre, is not its style's).
        /// </summary>
        static void WireBonusGames()
        {
            GloriousPlay_pre bar = ((GameObject)Resources.Load("GameBarResources/GloriousPlay")).GetComponent<GloriousPlay_pre>();
            bar.JackPotLab = Parts<UILabel>(bar, "JackPotLab", 4);

            GloriousPlayMiniGame_pre glory = Popup<GloriousPlayMiniGame_pre>("GloriousPlayMiniGame");
            glory.ChooseLable = new List<UILabel>(Parts<UILabel>(glory, "ChooseLable", 3));
            glory.ChooseLableHei = new List<GameObject>(Objects(Parts<Transform>(glory, "ChooseLableHei", 3)));
            glory.ChooseLableHeiDi = new List<GameObject>(Off(Objects(Parts<Transform>(glory, "ChooseLableHeiDi", 3))));
            glory.ChooseButtonObj = Objects(Parts<BoxCollider>(glory, "ChooseButtonObj", 3));
            glory.ChooseAnim = Parts<Animator>(glory, "ChooseAnim", 3);
            foreach (Animator flip in glory.ChooseAnim) flip.enabled = false;
            glory.MainButtonEffArr = Objects(Parts<Transform>(glory, "MainButtonEff", 2));
            glory.MainButtonObj = Objects(Parts<BoxCollider>(glory, "MainButtonObj", 18));
            foreach (GameObject tile in glory.MainButtonObj)
            {
                Child(tile, "Close").AddComponent<UISprite>();
                Child(tile, "Open").AddComponent<UISprite>();
            }
            foreach (GameObject tier in new[] { glory.MainMiniObj, glory.MainMinorObj, glory.MainMajorObj, glory.MainGRANDObj })
            {
                Child(tier, "Lable0").AddComponent<UILabel>();
                Child(tier, "Lable1").AddComponent<UILabel>();
                Child(tier, "Lock");
                foreach (string look in new[] { "UnLock", "jihuo2", "jihuo3" }) Off(Child(tier, look));
            }
            glory.MainObj.SetActive(false);
            glory.EndObj.SetActive(false);

            MoveBar_pre moveBar = ((GameObject)Resources.Load("GameBarResources/MoveBar")).GetComponent<MoveBar_pre>();
            moveBar.SpriteCollects = Off(Objects(Parts<Transform>(moveBar, "SpriteCollect", 5)));

            Engine.RegisterPrefab("AllAlert/MoveBarMiniGame", typeof(MoveBarMniGame_pre));
            MoveBarMniGame_pre move = Popup<MoveBarMniGame_pre>("MoveBarMiniGame");
            move.Main = Objects(Parts<UISprite>(move, "Icon", 12));
            foreach (GameObject tile in move.Main)
            {
                tile.AddComponent<BoxCollider>();
                tile.AddComponent<TweenAlpha>().enabled = false;
                UIButtonMessage press = tile.AddComponent<UIButtonMessage>();
                press.target = move.gameObject;
                press.functionName = "OnClickGoto";
            }
            move.Multiple = Off(Objects(Parts<UISprite>(move, "Multiple", 12)));
            move.Title = Objects(Parts<Transform>(move, "Title", 3));
            foreach (GameObject title in move.Title)
                for (int i = 1; i <= 3; i++) Off(Child(title, i.ToString()));
            move.gameObject.AddComponent<TweenScale>().enabled = false;
        }
    }
}
