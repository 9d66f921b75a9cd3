// Stand-in for HOTween (Holoville.HOTween): tweens a named property of a target over game time and calls its step-complete callback.
using System.Reflection;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        // Runs the tween from the next frame on; a destroyed target ends it silently.
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tw = new Tweener(target, duration, parms);
            PluginRunner.Every(tw.Step);
            return tw;
        }
    }

    public class Tweener
    {
        readonly object m_Target;
        readonly float m_Duration;
        readonly TweenParms m_Parms;
        readonly PropertyInfo m_Property;
        float m_Elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            m_Target = target;
            m_Duration = duration;
            m_Parms = parms;
            // Only a property is looked up here, not a field, unlike HOTween, which tweens either;
            // when the name matches no property, the target is left unchanged while the tween
            // still runs to its end and calls its callback.
            m_Property = target.GetType().GetProperty(parms.m_PropName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        internal bool Step(float dt)
        {
            if (m_Target is UnityEngine.Object && (UnityEngine.Object)m_Target == null) return false;
            m_Elapsed += dt;
            float t = m_Duration > 0f ? m_Elapsed / m_Duration : 1f;
            if (t > 1f) t = 1f;
            object value = m_Parms.m_Plugin.Evaluate(Easing.Apply(m_Parms.m_Ease, t));
            if (m_Property != null) m_Property.SetValue(m_Target, value);
            if (t < 1f) return true;
            if (m_Parms.m_OnStepComplete != null) m_Parms.m_OnStepComplete();
            return false;
        }
    }

    public class TweenParms
    {
        internal string m_PropName;
        internal ABSTweenPlugin m_Plugin;
        internal EaseType m_Ease = EaseType.Linear;
        internal TweenDelegate.TweenCallback m_OnStepComplete;

        public TweenParms Prop(string propName, ABSTweenPlugin plugin)
        {
            m_PropName = propName;
            m_Plugin = plugin;
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            m_Ease = easeType;
            return this;
        }

        public TweenParms OnStepComplete(TweenDelegate.TweenCallback callback)
        {
            m_OnStepComplete = callback;
            return this;
        }
    }

    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public enum PathType { Linear, Curved }

    public enum EaseType
    {
        Linear,
        EaseInSine, EaseOutSine, EaseInOutSine,
        EaseInQuad, EaseOutQuad, EaseInOutQuad,
        EaseInCubic, EaseOutCubic, EaseInOutCubic,
        EaseInQuart, EaseOutQuart, EaseInOutQuart,
        EaseInQuint, EaseOutQuint, EaseInOutQuint,
        EaseInExpo, EaseOutExpo, EaseInOutExpo,
        EaseInCirc, EaseOutCirc, EaseInOutCirc,
        EaseInElastic, EaseOutElastic, EaseInOutElastic,
        EaseInBack, EaseOutBack, EaseInOutBack,
        EaseInBounce, EaseOutBounce, EaseInOutBounce,
        AnimationCurve
    }

    // The eases as functions of t in [0, 1]: each family has an "in" curve; out and in-out are built from it.
    static class Easing
    {
        internal static float Apply(EaseType ease, float t)
        {
            int v = (int)ease;
            // Any value past the last bounce ease, including AnimationCurve (31), falls back to
            // linear here, while HOTween shapes an AnimationCurve ease with the curve it is given.
            if (v < 1 || v > 30) return t;
            int family = (v - 1) / 3, kind = (v - 1) % 3;
            if (kind == 0) return In(family, t);
            if (kind == 1) return 1f - In(family, 1f - t);
            return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
        }

        static float In(int family, float x)
        {
            switch (family)
            {
                case 0: return 1f - (float)System.Math.Cos(x * System.Math.PI / 2);
                case 1: return x * x;
                case 2: return x * x * x;
                case 3: return x * x * x * x;
                case 4: return x * x * x * x * x;
                case 5: return x <= 0f ? 0f : (float)System.Math.Pow(2, 10 * x - 10);
                case 6: return 1f - (float)System.Math.Sqrt(1 - x * x);
                case 7: return x <= 0f || x >= 1f ? x : -(float)(System.Math.Pow(2, 10 * x - 10) * System.Math.Sin((10 * x - 10.75) * 2 * System.Math.PI / 3));
                case 8: return 2.70158f * x * x * x - 1.70158f * x * x;
                default: return 1f - BounceOut(1f - x);
            }
        }

        static float BounceOut(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1f / d) return n * x * x;
            if (x < 2f / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
            if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
            x -= 2.625f / d;
            return n * x * x + 0.984375f;
        }
    }
}
