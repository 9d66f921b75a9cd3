// The input lines: the stand-in for touch (click), keys, the passing of time and the screen (show).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace HeadlessPlayer
{
    public static class Commands
    {
        /// <summary>Game time run after every command, so that the game answers it.</summary>
        public const float AfterCommand = 0.1f;

        /// <summary>Runs one input line; false when the run should end (quit).</summary>
        public static bool Execute(string line, TextWriter output)
        {
            string[] parts = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
            switch (parts[0])
            {
                case "click":
                    if (parts.Length < 2) { output.WriteLine("usage: click <object>[#<n>] [<handler>]"); return true; }
                    GameObject go = Find(parts[1]);
                    if (go == null) output.WriteLine("no active object " + parts[1]);
                    else go.SendMessage(parts.Length > 2 ? parts[2] : "OnClick");
                    break;
                case "key":
                    KeyCode key;
                    if (parts.Length < 2 || !Enum.TryParse(parts[1], true, out key)) { output.WriteLine("usage: key <KeyCode>"); return true; }
                    Engine.PressKey(key);
                    break;
                case "wait":
                    float seconds;
                    if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    { output.WriteLine("usage: wait <seconds>"); return true; }
                    Run(seconds);
                    return !Engine.QuitRequested;
                case "show":
                    Show(output);
                    return true;
                case "quit":
                    return false;
                default:
                    output.WriteLine("unknown command " + parts[0] + " (click, key, wait, show, quit)");
                    return true;
            }
            Run(AfterCommand);
            return !Engine.QuitRequested;
        }

        /// <summary>The object an input line names: by name or path as GameObject.Find takes it, or with #n (from 1) the n-th
        /// active object of that name or path in the order `show` walks the screen, for objects of the same name
        /// (AllJackpotDiaFather/DiaSon#3).</summary>
        static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#'), n;
            if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) return GameObject.Find(name);
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (go.transform.parent == null) Collect(go.transform, go.name, name.Substring(0, hash), found);
            return n >= 1 && n <= found.Count ? found[n - 1] : null;
        }

        static void Collect(Transform t, string path, string name, List<GameObject> found)
        {
            if (name.StartsWith("/") ? path == name.Substring(1) : path == name || path.EndsWith("/" + name)) found.Add(t.gameObject);
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Collect(child, path + "/" + child.name, name, found);
        }

        /// <summary>Runs frames for that much game time, stopping early when the game quits.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / Engine.FrameTime - 0.001f);
            for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Step();
        }

        /// <summary>The screen: one line per active object showing a view script, label text or sprite name, as
        /// path: &lt;Script&gt; "text" [sprite].</summary>
        public static void Show(TextWriter output)
        {
            output.WriteLine("--- screen (frame " + Engine.Frame + ", scene " + Application.loadedLevelName + ")");
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                if (go.transform.parent == null) ShowTree(go.transform, go.name, output);
            output.WriteLine("---");
        }

        static void ShowTree(Transform t, string path, TextWriter output)
        {
            StringBuilder line = new StringBuilder();
            // the scene's views and pop-ups by their script (the managers on the persistent root are not on screen)
            if (t.root.tag != "ControlManager")
                foreach (ViewBase view in t.GetComponents<ViewBase>()) line.Append(" <").Append(view.GetType().Name).Append('>');
            UILabel label = t.GetComponent<UILabel>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text)) line.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) line.Append(" [").Append(sprite.spriteName).Append(']');
            if (line.Length > 0) output.WriteLine(path + ":" + line);
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) ShowTree(child, path + "/" + child.name, output);
        }
    }
}
