// The slot machine's wild and icon effects (standing wild, the wild of a change, wild prop, middle big icon, jump wild bar, scatter prizes, reel speed-up, Medusa respin bar): the parts their prefabs hold in lists or start switched off.
using System.Collections.Generic;
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The reward panel's standing wild (StandWildAnim_pre) and changed wild (RewardAnim_pre, with its three
        /// first-look effects) prefabs; the wild prop's intro effect and time per wild count (up to the 15 cells);
        /// the middle big icon's event effect switched off; the jump wild bar ("GameBarResources/JumpWild"); each
        /// reel's scatter prize label (ScattarExtra_pre) and each machine's speed-up effects (SpeedUpAnim_pre with
        /// its generic effect, firstSpeedUpAnim_pre with its sprite's atlas); Medusa's respin bar
        /// ("GameBarResources/MedusaRespinGame") with one long icon per reel.
        /// </summary>
        static void WireWildEffects(SlotsRewardMgr reward, SlotsAndRewardMgr frame, GameObject prefabs)
        {
            StandWildAnim_pre stand = IconEffect<StandWildAnim_pre>(prefabs, "StandWildAnim_pre").GetComponent<StandWildAnim_pre>();
            Off(stand.EffMutil2);
            Off(stand.EffMutil3);
            reward.StandWildAnim_pre = stand.gameObject;
            RewardAnim_pre wild = IconEffect<RewardAnim_pre>(prefabs, "RewardAnim_pre").GetComponent<RewardAnim_pre>();
            wild.OnlyFristEff = Off(Children(wild.gameObject, "OnlyFristEff", 3));
            Off(wild.Boom);
            Off(wild.changeWild);
            reward.RewardAnim_pre = wild.gameObject;

            WildPropMain_pre prop = reward.WildPropMainPre.GetComponent<WildPropMain_pre>();
            prop.WildEff = new GameObject[15];
            prop.WildTime = new float[15];
            prop.m_Audios = new AudioClip[15];
            for (int i = 0; i < 15; i++)
            {
                prop.WildEff[i] = Off(Child(prop.gameObject, "WildEff" + i));
                prop.WildTime[i] = 1.5f;
                prop.m_Audios[i] = new AudioClip { name = "WildEff" + i };
            }
            Off(reward.MiddleBigIconMainPre.GetComponent<MiddleBigIconMain_pre>().EffObj);

            JumpWild_pre jump = Child(prefabs, "JumpWild").AddComponent<JumpWild_pre>();
            Wire(jump);
            Off(jump.JumpEff);
            frame.JumpWild = jump.gameObject;
            MedusaRespinGame_pre medusa = Child(prefabs, "MedusaRespinGame").AddComponent<MedusaRespinGame_pre>();
            medusa.LongIconObj = Off(Children(medusa.gameObject, "LongIcon", 5));
            Wire(medusa);
            Off(medusa.JihuoEff);
            frame.MedusaRespinPre = medusa.gameObject;

            GameObject extra = IconEffect<ScattarExtra_pre>(prefabs, "ScattarExtra");
            SpeedUpAnim_pre speedUp = Child(prefabs, "SpeedUpAnim").AddComponent<SpeedUpAnim_pre>();
            speedUp.SpeedEffList = new List<GameObject> { Child(speedUp.gameObject, "SpeedEff") };
            Wire(speedUp);
            firstSpeedUpAnim_pre first = IconEffect<firstSpeedUpAnim_pre>(prefabs, "firstSpeedUpAnim").GetComponent<firstSpeedUpAnim_pre>();
            first.SpecAnimImg.atlas = first.m_speedUpAtlas;
            first.SpecAnimImg.enabled = false;
            foreach (Slots_5_3Pre machine in frame.GetComponentsInChildren<Slots_5_3Pre>(true))
            {
                machine.SpeedUpAnimPre = speedUp.gameObject;
                machine.FirstSpeedUpAnimPre = first.gameObject;
                foreach (Slots_RowPre row in machine.GetComponentsInChildren<Slots_RowPre>(true)) row.ScattarExtra = extra;
            }
        }
    }
}
