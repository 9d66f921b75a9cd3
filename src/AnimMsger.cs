/*
 * Forwards an AnimEnd message to Obj as a call to the method named FunName.
 */
using UnityEngine;

public class AnimMsger : MonoBehaviour {

    public GameObject Obj = null;
    public string FunName = null;

    void AnimEnd()
    {
        if (Obj != null)
        {
            Obj.SendMessage(FunName);
        }
    }
}
