using UnityEngine;

/// <summary>
/// Splash timer; after NextTime seconds it destroys itself and shows Loig.
/// </summary>
public class Belravex_pre : MonoBehaviour {
    public GameObject Loig;
    public float NextTime = 4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        NextTime -= Time.deltaTime;
        if(NextTime <= 0)
        {
            // Destroy takes effect at the end of the frame, so the next line still runs.
            Destroy(this.gameObject);
            Loig.SetActive(true);
        }
	}
}
