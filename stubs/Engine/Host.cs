// Stand-in for the engine's player loop: the driver the example and tests call (scenes, frames, object paths),
// script messages by reflection, coroutines and their yields, Time and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static float Step = 1 / 60f;
        public static TextWriter Out = Console.Out;
        public static List<string> Errors = new List<string>();
        public static bool Quiet;
        // When set (tests, which run frames without waiting), a frame waits for a request in flight, so it takes one frame.
        public static bool WaitForWeb;
        public static string DataFolder = ".";
        public static string Version = "1.0.0";
        public static string DeviceId = "device-0001";

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static AsyncOperation pendingLoad;
        internal static int sceneIndex = -1;
        internal static double time, unscaledTime;
        internal static int frame;

        public static List<GameObject> Roots
        {
            get { return roots; }
        }

        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject go in roots.ToArray())
            {
                if (!go.keep)
                {
                    go.Remove();
                }
            }
            sceneIndex = buildIndex;
            if (scenes.TryGetValue(buildIndex, out Action build))
            {
                build();
            }
        }

        internal static AsyncOperation QueueLoad(int buildIndex)
        {
            pendingLoad = new AsyncOperation { index = buildIndex };
            return pendingLoad;
        }

        public static void Frame()
        {
            if (pendingLoad != null)
            {
                AsyncOperation op = pendingLoad;
                pendingLoad = null;
                LoadScene(op.index);
                op.isDone = true;
            }
            while (pendingStart.Count > 0)
            {
                Behaviour[] list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (Behaviour b in list)
                {
                    if (!b.started && b.enabled && !b.gone && b.gameObject.activeInHierarchy)
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                }
            }
            behaviours.RemoveAll(b => b.gone);
            foreach (Behaviour b in behaviours.ToArray())
            {
                if (b.started && !b.gone && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.stamp != frame && c.born != frame && !(c.wait is WaitForEndOfFrame) && c.Ready())
                {
                    c.Resume();
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.stamp != frame && c.wait is WaitForEndOfFrame)
                {
                    c.Resume();
                }
            }
            time += Step * Time.timeScale;
            unscaledTime += Step;
            frame++;
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            Transform t = roots.Find(g => g.name == parts[0])?.transform;
            for (int i = 1; i < parts.Length && t != null; i++)
            {
                int index = int.Parse(parts[i]);
                t = index < t.childCount ? t.children[index] : null;
            }
            return t?.gameObject;
        }

        public static string Path(Transform t)
        {
            return t.parentT == null ? t.name : Path(t.parentT) + "/" + t.parentT.children.IndexOf(t);
        }

        public static void Reset()
        {
            // Disabled first, as an unloaded scene is, so the scripts' OnDisable run.
            foreach (GameObject root in roots.ToArray())
            {
                root.SetActive(false);
            }
            roots.Clear();
            behaviours.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            scenes.Clear();
            Errors.Clear();
            pendingLoad = null;
            sceneIndex = -1;
            time = unscaledTime = 0;
            frame = 0;
            Time.timeScale = 1f;
            PlayerPrefs.data = null;
        }

        internal static void Forget(Behaviour b)
        {
            if (b != null)
            {
                b.gone = true;
            }
        }

        internal static void Log(string line)
        {
            Out.WriteLine(line);
        }

        internal static void Error(string line, string detail)
        {
            Errors.Add(line + (detail == null ? "" : Environment.NewLine + detail));
            Log("error: " + line);
        }

        // A script's exception: logged with the script's name, and the frame goes on.
        public static void Fail(object script, Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Error(script.GetType().Name + ": " + e.GetType().Name + ": " + e.Message, e.StackTrace);
        }

        // The object's active-in-hierarchy state may have changed: tell its (and its children's) behaviours.
        internal static void Changed(GameObject go, bool was)
        {
            if (was != go.activeInHierarchy)
            {
                Spread(go, !was);
            }
        }

        static void Spread(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && go.components.Contains(b))
                {
                    if (on)
                    {
                        b.Activate();
                    }
                    else
                    {
                        b.Deactivate();
                    }
                }
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                if (t.gameObject.active)
                {
                    Spread(t.gameObject, on);
                }
            }
        }

        // A parameterless instance method, private ones of base classes too, as the engine finds messages.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Send(Behaviour b, string message)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                if (m.Invoke(b, null) is IEnumerator routine && b is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Fail(b, e);
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Error("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!", null);
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, method = method, stamp = -1, born = frame };
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void Stop(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.FindAll(match))
            {
                c.done = true;
            }
            coroutines.RemoveAll(match);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal double until;
        internal bool done;
        internal int stamp, born;
        internal bool finished;

        internal bool Ready()
        {
            switch (wait)
            {
                case WaitForSeconds _:
                    return Host.time + 1e-6 >= until;
                case WaitForSecondsRealtime _:
                    return Host.unscaledTime + 1e-6 >= until;
                case Coroutine inner:
                    return inner.finished;
                case AsyncOperation op:
                    return op.isDone;
                case WWW www:
                    if (Host.WaitForWeb) www.Wait();
                    return www.isDone;
                // WaitForFixedUpdate also lands here and goes on at the next frame like a null
                // yield, unlike Unity, which resumes it after the next physics step.
                default:
                    return true;
            }
        }

        internal void Resume()
        {
            stamp = Host.frame;
            Step();
        }

        internal void Step()
        {
            bool more, failed = false;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                more = false;
                failed = true;
                Host.Fail(owner, e);
            }
            if (done)
            {
                return;
            }
            if (!more)
            {
                done = true;
                finished = !failed;
                Host.coroutines.Remove(this);
                // A coroutine waiting on this one goes on at once (one stopped or failed leaves it waiting).
                foreach (Coroutine c in Host.coroutines.FindAll(c => c.wait == this && finished))
                {
                    c.Resume();
                }
                return;
            }
            wait = routine.Current;
            if (wait is WaitForSeconds s)
            {
                until = Host.time + s.seconds;
            }
            else if (wait is WaitForSecondsRealtime r)
            {
                until = Host.unscaledTime + r.seconds;
            }
            else if (wait is IEnumerator nested)
            {
                wait = owner.StartCoroutine(nested);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int index;

        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// deltaTime and unscaledDeltaTime come from the fixed Host.Step, not from the measured
        /// length of the frame as in Unity.
        /// </summary>
        public static float deltaTime
        {
            get { return Host.Step * timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return Host.Step; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            // The scene loads all at once at the start of the next Host.Frame, which then sets
            // isDone, and a second call before that replaces the first. Unity can spread an async
            // load over several frames.
            return Host.QueueLoad(sceneBuildIndex);
        }

        public static Scene GetActiveScene()
        {
            // Before any scene is loaded this gives build index -1, while Unity always has an
            // active scene.
            return new Scene { buildIndex = Host.sceneIndex };
        }
    }
}
