// Stand-in helper (no real counterpart): a hidden object whose Update drives HOTween tweens and delivers Facebook SDK answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class PluginRunner : MonoBehaviour
{
    static PluginRunner s_Runner;

    // Run once on the next frame.
    readonly List<Action> m_Later = new List<Action>();
    // Run every frame with Time.deltaTime until they answer false.
    readonly List<Func<float, bool>> m_Steps = new List<Func<float, bool>>();

    static PluginRunner Get()
    {
        if (s_Runner == null)
        {
            GameObject go = new GameObject("PluginRunner");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            s_Runner = go.AddComponent<PluginRunner>();
        }
        return s_Runner;
    }

    public static void Later(Action action) { Get().m_Later.Add(action); }

    public static void Every(Func<float, bool> step) { Get().m_Steps.Add(step); }

    void Update()
    {
        if (m_Later.Count > 0)
        {
            Action[] later = m_Later.ToArray();
            m_Later.Clear();
            foreach (Action a in later) a();
        }
        if (m_Steps.Count > 0)
        {
            Func<float, bool>[] steps = m_Steps.ToArray();
            foreach (Func<float, bool> s in steps)
                if (!s(Time.deltaTime)) m_Steps.Remove(s);
        }
    }
}
