// The free-spin start pop-ups of the choice and the wheel: the parts their prefabs hold in lists or switch on.
using UnityEngine;

namespace HeadlessPlayer
{
    public static partial class Scenes
    {
        /// <summary>
        /// The choice's effect slots (the effects 0 to 9, each loaded by the pop-up into its empty slot) and its panels,
        /// which it switches on once its effect has played; the free-spin wheel's three segment labels.
        /// </summary>
        static void WireFreeSpinStartPopups()
        {
            FreeSpinSelect_pre select = Popup<FreeSpinSelect_pre>("FreeSpinSelect");
            select.EffFreeSpinWild = new GameObject[10];
            Off(select.FreeSpinWildObj, select.FreeSpinPandasObj, select.EffPandaFreeSpin, select.FreeSpinWildOnceObj);
            FreeSpinTurn_pre turn = Popup<FreeSpinTurn_pre>("FreeSpinTurn");
            turn.TimesLab = Parts<UILabel>(turn, "TimesLab", 3);
        }
    }
}
