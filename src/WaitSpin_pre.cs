/*
 * Shows a spin effect: F_StartPlay creates one SpinEff child at a fixed offset and squash unless
 * one exists. F_StopPlay destroys it, so a later start makes a new one.
 */
using UnityEngine;

public class WaitSpin_pre : MonoBehaviour {
    public GameObject SpinEff;
    GameObject m_IconEff;
    // Use this for initialization
    public void F_StopPlay()
    {
        Destroy(m_IconEff);
    }
    public void F_StartPlay()
    {
        if (m_IconEff == null)
        {
            m_IconEff = Instantiate(SpinEff) as GameObject;
            m_IconEff.name = "SpinEff";
            m_IconEff.transform.parent = transform;
            m_IconEff.transform.localPosition = new Vector3(7, 0, 0);
            m_IconEff.transform.localScale = new Vector3(0.65f, 1f, 1f);
        }
    }
}
