// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): scenes are built by builders the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only progress and isDone exist here; Unity's AsyncOperation also has allowSceneActivation,
    /// priority and a completed event.
    /// </summary>
    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "", pending;
        static List<(string scene, AsyncOperation op)> loads = new List<(string, AsyncOperation)>();

        public static void AddBuilder(string name, Action build) => builders[name] = build;
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string name) => pending = name;
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            loads.Add((name, op));
            return op;
        }

        // Run at the start of each frame: an async load grows over about two seconds, then the scene changes.
        internal static void LoadPending()
        {
            foreach (var l in loads.ToList())
            {
                l.op.progress = Mathf.Clamp01(l.op.progress + Engine.step / 2);
                if (l.op.progress >= 1) { loads.Remove(l); l.op.isDone = true; pending = l.scene; }
            }
            if (pending == null) return;
            string name = pending;
            pending = null;
            if (!builders.TryGetValue(name, out Action build)) { Console.WriteLine("no scene " + name); return; }
            foreach (GameObject g in Engine.all.Where(g => g.transform.parent == null && !g.keep && !g.isAsset).ToList()) Engine.Kill(g);
            active = name;
            Engine.Deferred(build);
        }

        internal static void Reset() { pending = null; loads.Clear(); active = ""; }
    }
}
