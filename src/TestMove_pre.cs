/*
 * Moves its transform endlessly along curved HOTween paths. Each flight runs from the current
 * local position through the waypoint m_next to m_end. Its completion callback, DestroyEnd, resets
 * the object to (600, 300, 0), picks a new duration, waypoint and ease, and starts the next
 * flight.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class TestMove_pre : MonoBehaviour {

    public Vector3 m_end;
    public Vector3 m_next;

    public int[] IndexList;
    public float m_time;
    public EaseType m_ease;
    public int index = 0;
	// Use this for initialization

	void Start () {

        m_time = Random.Range(4f, 5);
        float x = -300;
        float y = 250;


        m_next.x = x;
        m_next.y = y;

        Fly();
    }

    void DestroyEnd()
    {
        index++;
        // Eases cycle through IndexList, which must not be empty. With three entries, the flights
        // after the first use entries 1, 2, 0, 1 and so on.
        m_ease = (EaseType)IndexList[index % IndexList.Length];

        this.transform.localPosition = new Vector3(600, 300, 0);
        
        m_time = Random.Range(4f, 5);
        // These are integer ranges that exclude the upper bound, so x falls in -300..499 and y in
        // -200..299.
        float x = Random.Range(-300, 500);
        float y = Random.Range(-200, 300);


        m_next.x = x;
        m_next.y = y;

        Fly();
    }

    public void Fly()
    {
        Vector3[] path = new Vector3[3];
        path[0] = this.transform.localPosition;
        path[1] = m_next;
        path[2] = m_end;

        HOTween.To(this.transform, m_time,
        new TweenParms().Prop("localPosition", new PlugVector3Path(path, PathType.Curved))
        .Ease(m_ease).OnStepComplete(DestroyEnd));
    }

}
