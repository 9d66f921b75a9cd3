using UnityEngine;

/// <summary>
/// Marks an effect object listed in BigWinNew_pre.EffDes. BigWinNew_pre only keeps the list and
/// asks nothing of its entries, so this marker has no members.
/// </summary>
public class DestroyEff : MonoBehaviour
{
}
