// Stand-in for the Unity engine: the frame loop that the host and tests call, Time, coroutines
// and the scene manager (scenes are built by builders registered per build index).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static float fixedAccumulator;

        /// <summary>
        /// Every active object in the scene, parents before their children.
        /// </summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>(roots.Where(r => r.activeSelf).Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--)
                    if (go.transform.children[i].gameObject.activeSelf) stack.Push(go.transform.children[i].gameObject);
            }
        }

        static List<MonoBehaviour> Running() =>
            ActiveObjects().ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed).ToList();

        static void Each(string message)
        {
            foreach (var b in Running())
                if (b.started && b.gameObject.activeInHierarchy && !b.destroyed) b.Call(message);
        }

        /// <summary>
        /// One frame of deltaTime seconds: Start for new components, FixedUpdate at
        /// Time.fixedDeltaTime, Update, the coroutines, LateUpdate, then the end of the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (var b in Running())
                if (!b.started && b.gameObject.activeInHierarchy) { b.CallAwake(); b.started = true; b.Call("Start"); }
            for (fixedAccumulator += deltaTime; fixedAccumulator >= Time.fixedDeltaTime; fixedAccumulator -= Time.fixedDeltaTime)
                Each("FixedUpdate");
            Each("Update");
            foreach (var b in Running())
                foreach (var co in b.coroutines.ToList())
                    if (b.gameObject.activeInHierarchy && !b.destroyed) co.Step();
            Each("LateUpdate");
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            SceneManager.BuildPending();
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                if (go.transform.parentTransform == null) roots.Remove(go);
                else go.transform.parentTransform.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static void UnloadScene()
        {
            foreach (var go in roots.Where(r => !r.keepOnLoad).ToList()) DestroyNow(go);
        }

        /// <summary>
        /// Quitting: OnApplicationQuit on every running component.
        /// </summary>
        public static void Quit()
        {
            foreach (var b in Running()) b.Call("OnApplicationQuit");
        }

        /// <summary>
        /// Empties the scene and the clock, as a new start of the player.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in roots.ToList()) DestroyNow(go);
            destroyQueue.Clear();
            Time.time = 0;
            fixedAccumulator = 0;
            SceneManager.Reset();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A running coroutine: null waits a frame, WaitForSeconds waits that long, and a yielded
    /// IEnumerator or Coroutine runs to its end first.
    /// </summary>
    public class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        float resumeTime;
        int resumeFrame;
        Coroutine waitingFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            if (done || Time.frameCount < resumeFrame || Time.time < resumeTime || (waitingFor != null && !waitingFor.done)) return;
            waitingFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: resumeTime = Time.time + w.seconds; resumeFrame = Time.frameCount + 1; return;
                    case Coroutine c: waitingFor = c; return;
                    default: resumeFrame = Time.frameCount + 1; return;
                }
            }
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public enum LoadSceneMode { Single }

    public class AsyncOperation : YieldInstruction { }

    public static class SceneManager
    {
        /// <summary>
        /// The scenes of the build settings: one builder per build index, registered by the host.
        /// </summary>
        public static readonly Dictionary<int, Action> buildSettings = new Dictionary<int, Action>();
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        static int? pending;
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// At the end of the frame every root object not kept by DontDestroyOnLoad is destroyed and
        /// the scene of that build index is built.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            return new AsyncOperation();
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            BuildPending();
        }

        internal static void BuildPending()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            EngineLoop.UnloadScene();
            buildSettings[index]();
            active = new Scene { buildIndex = index };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            active = default;
        }
    }
}
