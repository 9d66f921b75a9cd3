// Stand-in for HOTween's path plug-ins (Holoville.HOTween.Plugins): a Vector3 value along a path of points, straight or curved through them.
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
    public abstract class ABSTweenPlugin
    {
        // The value at eased time t in [0, 1].
        internal abstract object Evaluate(float t);
    }

    public class PlugVector3Path : ABSTweenPlugin
    {
        readonly Vector3[] m_Path;
        readonly PathType m_Type;

        public PlugVector3Path(Vector3[] path, PathType pathType)
        {
            m_Path = path;
            m_Type = pathType;
        }

        // Each segment between two points takes an equal share of t; a curved path is a Catmull-Rom spline through the points.
        internal override object Evaluate(float t)
        {
            int segs = m_Path.Length - 1;
            if (segs < 1) return m_Path.Length == 1 ? m_Path[0] : Vector3.zero;
            float s = Mathf.Clamp01(t) * segs;
            int i = Mathf.Min((int)s, segs - 1);
            float u = s - i;
            Vector3 p1 = m_Path[i], p2 = m_Path[i + 1];
            if (m_Type == PathType.Linear) return p1 + (p2 - p1) * u;
            Vector3 p0 = i > 0 ? m_Path[i - 1] : p1;
            Vector3 p3 = i + 2 <= segs ? m_Path[i + 2] : p2;
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }
    }
}
