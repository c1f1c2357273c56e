// Stand-in for Unity's player loop (UnityEngine is not available here). The host drives it: it
// registers the scenes, runs frames and reports contacts, pointer events and pauses. There is no
// renderer and no physics solver; Rigidbodies only move by their velocities.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every live object of the scene, in creation order.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        internal static readonly List<Object> destroyQueue = new List<Object>();

        /// <summary>
        /// While a scene or a copy is being built, Awake waits until it is whole.
        /// </summary>
        internal static bool loading;

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static float fixedTime;
        private static int frame;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float time;
            public int frame;
        }

        /// <summary>
        /// One frame of realTime seconds: a pending scene load, Start, FixedUpdate with the
        /// Rigidbody moves, Update, coroutines, then the end of frame (input cleared, destroys).
        /// </summary>
        public static void Frame(float realTime)
        {
            if (SceneManager.pending >= 0)
                Load();
            frame++;
            Time.realtimeSinceStartup += realTime;
            Time.deltaTime = realTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.started && behaviour.owner.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Broadcast("FixedUpdate");
                foreach (GameObject go in objects.ToArray())
                    if (go.activeInHierarchy && go.GetComponent<Rigidbody>() != null)
                        go.GetComponent<Rigidbody>().Step(Time.fixedDeltaTime);
            }
            Broadcast("Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (frame >= routine.frame && Time.time >= routine.time)
                {
                    routines.Remove(routine);
                    Step(routine);
                }

            Input.touches = new Touch[0];
            Input.keysDown.Clear();
            foreach (Object obj in destroyQueue.ToArray())
                Remove(obj);
            destroyQueue.Clear();
        }

        /// <summary>
        /// A and B touch (enter) or part (exit). Where either Collider is a trigger, both get
        /// OnTriggerEnter or OnTriggerExit with the other's Collider; otherwise an entering contact
        /// sends both OnCollisionEnter with a Collision on the other.
        /// </summary>
        public static void Contact(GameObject a, GameObject b, bool enter)
        {
            Collider colliderA = a.GetComponent<Collider>(), colliderB = b.GetComponent<Collider>();
            bool trigger = colliderA.isTrigger || colliderB.isTrigger;
            if (trigger)
            {
                string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
                SendTo(a, message, colliderB);
                SendTo(b, message, colliderA);
            }
            else if (enter)
            {
                SendTo(a, "OnCollisionEnter", new Collision(b));
                SendTo(b, "OnCollisionEnter", new Collision(a));
            }
        }

        /// <summary>
        /// Sends a message to every started script of the active objects.
        /// </summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.owner.activeInHierarchy)
                    Send(behaviour, message, args);
        }

        internal static void SendTo(GameObject go, string message, params object[] args)
        {
            foreach (Component component in go.components.ToArray())
                if (component is MonoBehaviour behaviour)
                    Send(behaviour, message, args);
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, found first from the most derived
        /// class. An exception is reported and the frame goes on, as in Unity.
        /// </summary>
        internal static void Send(MonoBehaviour target, string message, params object[] args)
        {
            string key = target.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            try
            {
                if (method != null)
                    method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException exception)
            {
                Console.Error.WriteLine(exception.InnerException);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        private static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                    return;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception);
                return;
            }
            var wait = routine.body.Current as WaitForSeconds;
            routine.time = Time.time + (wait != null ? wait.seconds : 0);
            routine.frame = frame + 1;
            routines.Add(routine);
        }

        /// <summary>
        /// Awake for each script of the object and its children that is active and not yet awake.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy)
                return;
            foreach (Component component in go.components.ToArray())
                if (component is MonoBehaviour behaviour && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Send(behaviour, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasLoading = loading;
            loading = true;
            GameObject copy = Copy(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            loading = wasLoading;
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Wake(copy);
            return copy;
        }

        private static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = copy;
            foreach (Component component in original.components)
                map[component] = copy.AddComponent(component.GetType());
            foreach (Transform child in original.transform.children)
                Copy(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: the scripts' public fields and the engine components'
        /// state; references into the copied hierarchy are pointed at their copies.
        /// </summary>
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false) && (field.IsPublic || type.Assembly == typeof(Object).Assembly))
                        field.SetValue(to, Remap(field.GetValue(from), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj && map.TryGetValue(obj, out Object copy))
                return copy;
            if (value is Object[] array)
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                    result.SetValue(Remap(array[i], map), i);
                return result;
            }
            return value;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component component in go.components)
                        if (component is MonoBehaviour behaviour)
                            behaviours.Add(behaviour);
            return behaviours;
        }

        private static void Remove(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (!(obj is GameObject go))
            {
                ((Component)obj).owner.components.Remove((Component)obj);
                return;
            }
            objects.Remove(go);
            foreach (Component component in go.components)
                component.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
                Remove(child.gameObject);
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes it.
        /// </summary>
        private static void Load()
        {
            int index = SceneManager.pending;
            SceneManager.pending = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.transform.root.gameObject.keep)
                    Remove(go);
            SceneManager.loaded = index;
            loading = true;
            SceneManager.buildSettings[index]();
            loading = false;
            foreach (GameObject go in objects.ToArray())
                Wake(go);
        }
    }
}
