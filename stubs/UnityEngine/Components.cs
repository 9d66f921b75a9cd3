// Stand-in for the engine's built-in components used here: Camera, Collider, BoxCollider, AudioSource, Animator.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.LiveObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        /// <summary>Orthographic projection (size 1): screen pixels to world units around the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = Screen.height / 2f;
            Vector3 local = new Vector3((p.x - Screen.width / 2f) / half, (p.y - half) / half, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }

    /// <summary>Sound output: remembers what plays; blank clips have no length, so only a looping source stays playing.</summary>
    public class AudioSource : Behaviour
    {
        float m_StartTime;
        bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.time < m_StartTime + clip.length); } }
        public void Play() { m_Playing = true; m_StartTime = Time.time; }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { }
    }
}
