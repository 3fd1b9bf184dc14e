// Stands in for the Unity engine's player loop: Awake, Start, Update, trigger messages, coroutines and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds the scene of a build index; the host sets it.
        public static Action<int> buildScene;
        internal static int? sceneToLoad;
        private static double time;
        private static readonly List<Routine> routines = new List<Routine>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            sceneToLoad = null;
            time = 0;
            Application.quit = false;
            Input.held = Input.released = false;
        }

        // One frame of game time; true when it ended by loading a scene.
        public static bool Frame()
        {
            time += Time.deltaTime;
            for (MonoBehaviour b; (b = Running().FirstOrDefault(b => !b.started)) != null;)
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Running().Where(b => b.started)) Send(b, "Update");
            Triggers();
            foreach (var r in routines.ToArray())
            {
                // Coroutines stop only when their object is destroyed; Unity also stops them when
                // the object is deactivated.
                if (!objects.Contains(r.owner.gameObject)) routines.Remove(r);
                else if (time >= r.resumeAt) Step(r);
            }
            if (sceneToLoad is not int index) return false;
            sceneToLoad = null;
            objects.RemoveAll(g => !g.persistent);
            Console.WriteLine("scene " + index);
            buildScene(index);
            return true;
        }

        private static IEnumerable<MonoBehaviour> Running() =>
            objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.enabled && objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy);

        private static void Triggers()
        {
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    // Only OnTriggerEnter2D is sent, never OnTriggerStay2D or OnTriggerExit2D, and
                    // any two overlapping circles qualify when one is a trigger, whereas Unity
                    // also needs a Rigidbody2D on one of them.
                    if (!a.Holds(b.transform.position, b.radius)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>()) Send(m, "OnTriggerEnter2D", b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>()) Send(m, "OnTriggerEnter2D", a);
                }
            touching = now;
        }

        // Runs a coroutine to its next yield.
        internal static void Step(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.steps.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
                return;
            }
            r.resumeAt = time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
            routines.Add(r);
        }

        // Calls a script's message (Awake, Start, Update, OnTriggerEnter2D) by name, as Unity does.
        internal static void Send(Component target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("error: " + e.InnerException.Message);
            }
        }
    }
}
