// Stand-in for the Unity engine: the frame loop that the host steps, sending the scripts their messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>
        /// One frame: Start where it is due, FixedUpdate, the physics step, Update, coroutines,
        /// LateUpdate, then the destroys and a scene load asked for in the frame, whose scripts start
        /// at once, so that they are ready for the host's next click.
        /// </summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            Behaviours().ForEach(StartOnce);
            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            Behaviours().ForEach(behaviour => behaviour.ResumeCoroutines());
            Broadcast("LateUpdate");
            foreach (Object obj in destroyQueue.ToList())
                DestroyNow(obj);
            destroyQueue.Clear();
            Input.EndFrame();
            SceneManager.LoadPending();
            Behaviours().ForEach(StartOnce);
        }

        internal static List<GameObject> ActiveObjects()
        {
            return objects.Where(go => go.activeInHierarchy).ToList();
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList();
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, message);
        }

        /// <summary>
        /// Sends a message to every script on the object, as the physics does.
        /// </summary>
        internal static void SendToObject(GameObject go, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                Send(behaviour, message, argument);
        }

        private static void StartOnce(MonoBehaviour behaviour)
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                Invoke(behaviour, "Start");
            }
        }

        /// <summary>
        /// Calls the script's method of that name, whatever its access, if its object is active;
        /// Start comes first.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
                return;
            StartOnce(behaviour);
            Invoke(behaviour, message, arguments);
        }

        private static void Invoke(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            (Type, string, int) key = (behaviour.GetType(), message, arguments.Length);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = key.Item1; method is null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                }
                messages[key] = method;
            }
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        private static void DestroyNow(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
                go.transform.children.ToList().ForEach(child => DestroyNow(child.gameObject));
                go.transform.parent = null;
                objects.Remove(go);
            }
        }

        /// <summary>
        /// Destroys every object, for a scene load.
        /// </summary>
        internal static void Clear()
        {
            objects.ToList().ForEach(DestroyNow);
        }
    }
}
