/*
 * Shows one entry of mushroomList, chosen by an animation name, and destroys its own GameObject
 * when F_PlayAnimEnd is called.
 */
using UnityEngine;

public class BoxAnim_pre : ViewBase {
    public GameObject[] mushroomList;

    /// <summary>
    /// Maps "AnimN" to mushroomList[N-1], so "Anim3" activates element 2. Names outside Anim1 to
    /// Anim10 activate nothing. The list needs at least N entries for the chosen name, and other
    /// entries are left as they are.
    /// </summary>
    public void F_Init(string anim, Vector2 zoom)
    {
        //蘑菇号码
        if (anim == "Anim1")
        {
            mushroomList[0].SetActive(true);
        }
        else if (anim == "Anim2")
        {
            mushroomList[1].SetActive(true);
        }
        else if (anim == "Anim3")
        {
            mushroomList[2].SetActive(true);
        }
        else if (anim == "Anim4")
        {
            mushroomList[3].SetActive(true);
        }
        else if (anim == "Anim5")
        {
            mushroomList[4].SetActive(true);
        }
        else if (anim == "Anim6")
        {
            mushroomList[5].SetActive(true);
        }
        else if (anim == "Anim7")
        {
            mushroomList[6].SetActive(true);
        }
        else if (anim == "Anim8")
        {
            mushroomList[7].SetActive(true);
        }
        else if (anim == "Anim9")
        {
            mushroomList[8].SetActive(true);
        }
        else if (anim == "Anim10")
        {
            mushroomList[9].SetActive(true);
        }

    }

    public void F_PlayAnimEnd()
    {
        Destroy(gameObject);

    }
}
