// Stand-in for the Unity engine's player loop: calls the message methods of behaviours by name, runs
// coroutines and Invoke calls, and loads scenes by build index. Driven by the host through
// UnityEngine.SceneManagement.SceneManager. No rendering, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static List<Routine> routines = new List<Routine>();
        internal static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static AsyncOperation pendingLoad;
        static int frame;
        static float fixedTime;
        static bool loading;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Call(object target, string methodName, params object[] args)
        {
            MethodInfo method;
            if (!methods.TryGetValue((target.GetType(), methodName), out method))
            {
                for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
                    method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                methods[(target.GetType(), methodName)] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return b && b.gameObject && b.gameObject.activeInHierarchy;
        }

        // Awake runs once, when the object is or first becomes active; during a scene build it waits
        // until the builder has set the references, as a scene file would.
        internal static void Awaken(GameObject go)
        {
            if (loading)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Awaken(child.gameObject);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            routine.frame = frame;
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds resumes in the next frame. Unity instead
            // waits until a yielded AsyncOperation is done, or until a yielded nested coroutine
            // ends.
            routine.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.enabled && b.started && Live(b))
                        Call(b, message);
        }

        internal static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time = frame * deltaTime;

            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && b.enabled && !b.started && Live(b))
                    {
                        b.started = true;
                        Call(b, "Start");
                    }

            fixedTime += deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 0.0001f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
            }
            Broadcast("Update");

            foreach (Invocation call in invokes.ToArray())
            {
                if (!Live(call.target))
                    invokes.Remove(call);
                else if (Time.time >= call.due - 0.0001f)
                {
                    if (call.rate < 0f)
                        invokes.Remove(call);
                    else
                        call.due += call.rate;
                    Call(call.target, call.method);
                }
            }

            foreach (Routine routine in routines.ToArray())
            {
                if (!Live(routine.owner))
                    routines.Remove(routine);
                else if (routine.frame < frame && Time.time >= routine.resumeAt - 0.0001f && routines.Contains(routine))
                    Step(routine);
            }

            Broadcast("LateUpdate");
            GUI.labels.Clear();
            // Called once a frame here, while Unity calls OnGUI several times a frame, once for
            // each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            GUI.tap = null;

            if (pendingLoad != null)
            {
                // Progress rises by a fixed 0.3 each frame, from 0 to 0.3, 0.6 and then 0.9, so
                // the scene loads in the third frame. Unity's progress follows the real loading
                // instead.
                pendingLoad.progress = Math.Min(0.9f, pendingLoad.progress + 0.3f);
                if (pendingLoad.progress >= 0.9f)
                {
                    AsyncOperation done = pendingLoad;
                    pendingLoad = null;
                    Load(done.buildIndex);
                    done.progress = 1f;
                    done.isDone = true;
                }
            }
        }

        internal static void Destroy(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
                Destroy(child.gameObject);
            go.transform.SetParent(null);
            objects.Remove(go);
            kept.Remove(go);
        }

        // Destroys every object not kept by DontDestroyOnLoad, then builds the scene.
        internal static void Load(int buildIndex)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !kept.Contains(go) && objects.Contains(go))
                    Destroy(go);
            Application.loadedLevel = buildIndex;
            loading = true;
            try
            {
                scenes[buildIndex]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.activeSelf)
                    Awaken(go);
        }
    }
}
