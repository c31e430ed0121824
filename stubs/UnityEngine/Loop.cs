// Stand-in for the Unity engine's player loop (UnityEngine, UnityEngine.SceneManagement): coroutines,
// frames, Time and scene loading. Frames are game time, not wall time: each lasts
// PlayerLoop.frameTime x Time.timeScale seconds and the engine never sleeps. PlayerLoop and
// SceneManager.sceneBuilder are the host's side, what the Unity player and its scene files do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator routine) => new Coroutine(this, routine);

        public void StopAllCoroutines()
        {
            foreach (Coroutine routine in Coroutine.running.Where(c => c.owner == this)) routine.finished = true;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Every operation of this engine is done when it is made: yielding one resumes on the next frame.
    public class AsyncOperation : YieldInstruction { }

    // Starts at once and runs to its first yield; then null or an operation resumes it on the next
    // frame, WaitForSeconds once that much scaled time has passed.
    public sealed class Coroutine : YieldInstruction
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal readonly MonoBehaviour owner;
        internal bool finished;
        readonly IEnumerator routine;
        float waitLeft;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            running.Add(this);
            Step();
        }

        // An exception is logged and ends the routine, as in Unity.
        void Step()
        {
            try { finished = !routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); finished = true; }
            waitLeft = !finished && routine.Current is WaitForSeconds wait ? wait.seconds : 0f;
        }

        internal void Frame()
        {
            if (finished) return;
            waitLeft -= Time.deltaTime;
            if (waitLeft <= 0f) Step();
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class PlayerLoop
    {
        public static float frameTime = 0.02f;

        // Runs frames until no routine waits, at most maxFrames; tells whether every routine ended.
        public static bool RunUntilIdle(int maxFrames = 20000)
        {
            for (int frame = 0; frame < maxFrames && Coroutine.running.Count > 0; frame++)
            {
                Time.deltaTime = frameTime * Time.timeScale;
                foreach (Coroutine routine in Coroutine.running.ToArray()) routine.Frame();
                Coroutine.running.RemoveAll(c => c.finished);
            }
            return Coroutine.running.Count == 0;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() => GameObject.scene.ToArray();
    }

    public static class SceneManager
    {
        // Set by the host: makes the named scene's objects and wires their fields, as a scene file does.
        public static Action<string> sceneBuilder;
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Drops the current scene's objects and routines, builds the named one, then calls every Awake
        // of its active objects before any Start.
        public static void LoadScene(string sceneName)
        {
            foreach (Coroutine routine in Coroutine.running) routine.finished = true;
            GameObject.scene = new List<GameObject>();
            active = new Scene { name = sceneName };
            sceneBuilder(sceneName);
            MonoBehaviour[] behaviours = GameObject.scene.Where(o => o.activeSelf)
                .SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours) Send(behaviour, "Awake");
            foreach (MonoBehaviour behaviour in behaviours) Send(behaviour, "Start");
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(behaviour, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }
}
