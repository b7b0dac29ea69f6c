// Stand-in for Unity's player loop. This class is the stand-in's own surface for example/, not part
// of Unity's API: it registers scene builders, boots afresh, runs frames, presses keys and hands
// every report (scene loaded, sound, URL, quit, ads, log) to one callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Purchasing;

namespace UnityEngine {

    public static class StandIn {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<double, Action>> invokes = new List<KeyValuePair<double, Action>>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static double time;
        internal static int frame;
        static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string sceneToLoad;
        static bool copying;

        /// <summary>Receives each report as one line.</summary>
        public static Action<string> onReport;

        public static void Report(string line) {
            onReport?.Invoke(line);
        }

        public static void RegisterScene(string name, Action build) {
            scenes[name] = build;
        }

        /// <summary>Destroys every object and forgets all waits: a fresh boot.</summary>
        public static void Reset() {
            foreach (GameObject go in objects.ToArray()) {
                Destroy(go);
            }
            coroutines.Clear();
            invokes.Clear();
            keysPressed.Clear();
            sceneToLoad = null;
            AudioListener.volume = 1;
            UnityPurchasing.paid = false;
        }

        public static void PressKey(KeyCode key) {
            keysPressed.Add(key);
        }

        /// <summary>The root objects in creation order.</summary>
        public static List<GameObject> Roots() {
            return objects.FindAll(go => go.transform.parent == null);
        }

        public static void RunFrame(float seconds) {
            frame++;
            time += seconds;
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            foreach (Component component in components.ToArray()) {
                if (component is MonoBehaviour behaviour && behaviour.awoken && !behaviour.started && Live(behaviour)) {
                    behaviour.started = true;
                    // A Start that returns IEnumerator is called as a plain method here, so its
                    // body never runs; Unity runs such a Start as a coroutine.
                    Call(behaviour, Method(behaviour.GetType(), "Start"));
                }
            }
            foreach (Component component in components.ToArray()) {
                if (component is MonoBehaviour behaviour && behaviour.started && Live(behaviour)) {
                    Call(behaviour, Method(behaviour.GetType(), "Update"));
                }
            }
            foreach (KeyValuePair<double, Action> invoke in invokes.ToArray()) {
                if (time >= invoke.Key - 0.0001) {
                    invokes.Remove(invoke);
                    invoke.Value();
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray()) {
                if (coroutines.Contains(coroutine) && coroutine.Ready()) {
                    coroutine.Step();
                }
            }
            keysDown.Clear();
            if (sceneToLoad != null) {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in Roots()) {
                    if (!go.dontDestroyOnLoad) {
                        // Objects destroyed on a scene change get no OnDestroy call, which Unity
                        // would make.
                        Destroy(go);
                    }
                }
                Report("scene loaded " + scene);
                scenes[scene]();
            }
        }

        static bool Live(MonoBehaviour behaviour) {
            return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy;
        }

        internal static List<GameObject> Subtree(GameObject root) {
            List<GameObject> found = new List<GameObject> { root };
            for (int i = 0; i < found.Count; i++) {
                foreach (Transform child in found[i].transform.children) {
                    found.Add(child.gameObject);
                }
            }
            return found;
        }

        internal static Component Attach(GameObject go, Component component) {
            component.owner = go;
            go.components.Add(component);
            components.Add(component);
            Awaken(go);
            return component;
        }

        /// <summary>Runs Awake once on each behaviour below root that is now active.</summary>
        internal static void Awaken(GameObject root) {
            if (copying) {
                return;
            }
            foreach (GameObject go in Subtree(root)) {
                foreach (Component component in go.components.ToArray()) {
                    if (component is MonoBehaviour behaviour && !behaviour.awoken && Live(behaviour)) {
                        behaviour.awoken = true;
                        Call(behaviour, Method(behaviour.GetType(), "Awake"));
                    }
                }
            }
        }

        internal static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject root) {
                root.transform.SetParent(null, false);
                foreach (GameObject go in Subtree(root)) {
                    go.destroyed = true;
                    objects.Remove(go);
                    foreach (Component component in go.components) {
                        component.destroyed = true;
                        components.Remove(component);
                    }
                }
                coroutines.RemoveAll(c => c.owner.destroyed);
            }
            else if (obj is Component component) {
                component.gameObject.components.Remove(component);
                components.Remove(component);
                coroutines.RemoveAll(c => c.owner == component);
            }
        }

        /// <summary>
        /// Copies original with its children and components; public fields that point inside the
        /// original point at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject original) {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            copying = true;
            GameObject copy = CopyTree(original, null, copies);
            copying = false;
            foreach (KeyValuePair<object, object> pair in copies) {
                if (pair.Key is Component) {
                    foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                        object value = field.GetValue(pair.Key);
                        // Only public instance fields are carried over, and a list or other object
                        // they hold is shared rather than duplicated; Unity's Instantiate also
                        // copies private [SerializeField] fields and gives the clone its own
                        // copies of serialized lists.
                        field.SetValue(pair.Value, value != null && copies.ContainsKey(value) ? copies[value] : value);
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies) {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components) {
                if (!(component is Transform)) {
                    copies[component] = Attach(copy, (Component)Activator.CreateInstance(component.GetType(), true));
                }
            }
            foreach (Transform child in original.transform.children) {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>The most derived parameterless method of that name, whatever its access.</summary>
        internal static MethodInfo Method(Type type, string name) {
            string key = type.FullName + "." + name;
            if (!methods.ContainsKey(key)) {
                MethodInfo found = null;
                for (Type t = type; t != null && found == null; t = t.BaseType) {
                    found = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = found;
            }
            return methods[key];
        }

        internal static void Call(object target, MethodInfo method) {
            if (method == null) {
                return;
            }
            try {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e) {
                // An exception from Awake, Start or Update escapes RunFrame and stops the rest of
                // the frame; Unity logs such an exception and goes on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
