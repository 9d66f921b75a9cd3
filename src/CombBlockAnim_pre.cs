using UnityEngine;

/// <summary>
/// The freeze box the reward panel shows over a block of same symbols, from the block's top-left
/// cell. It stays until the panel destroys it at its next StartSpin.
/// </summary>
public class CombBlockAnim_pre : MonoBehaviour
{
    public GameObject BlockEff;

    /// <summary>
    /// One effect serves every block type, so blockType changes nothing here.
    /// </summary>
    public void Init(EM_IconBlockType blockType)
    {
        BlockEff.SetActive(true);
    }
}
