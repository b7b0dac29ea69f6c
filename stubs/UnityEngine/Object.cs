// Stand-in for Unity (UnityEngine): objects, components, transforms and behaviours, with the
// lifecycle that the game's scripts rely on. Only the members that the scripts and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be copied here, and a component passed in throws on the cast;
        /// Unity's Instantiate also takes a component and returns that component on the clone.
        /// </summary>
        public static Object Instantiate(Object original) {
            return StandIn.Copy((GameObject)original);
        }

        /// <summary>
        /// Removal happens at once in this stub, so the object leaves every lookup straight away;
        /// Unity delays destruction until the current Update loop ends.
        /// </summary>
        public static void Destroy(Object obj) {
            StandIn.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.dontDestroyOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object {
            foreach (Component component in StandIn.components.ToArray()) {
                if (component is T found && !component.destroyed && component.gameObject.activeInHierarchy) {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        readonly RectTransform rectTransform;

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            StandIn.objects.Add(this);
            rectTransform = new RectTransform();
            StandIn.Attach(this, rectTransform);
        }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Transform transform {
            get { return rectTransform; }
        }

        /// <summary>
        /// Activation runs only Awake, on behaviours not yet awoken; unlike Unity, no OnEnable or
        /// OnDisable is ever called.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
            if (value) {
                StandIn.Awaken(this);
            }
            else {
                StandIn.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
            }
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>() {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() {
            List<T> found = new List<T>();
            foreach (GameObject go in StandIn.Subtree(this)) {
                if (go.activeInHierarchy) {
                    foreach (Component component in go.components) {
                        if (component is T t) {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component {
            return (T)StandIn.Attach(this, (Component)Activator.CreateInstance(typeof(T), true));
        }
    }

    public class Component : Object {
        internal GameObject owner;

        public GameObject gameObject {
            get { return owner; }
        }

        public Transform transform {
            get { return owner.transform; }
        }

        public T GetComponent<T>() {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() {
            return owner.GetComponentsInChildren<T>();
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount {
            get { return children.Count; }
        }

        /// <summary>
        /// worldPositionStays is ignored and localPosition never changes; Unity adjusts the local
        /// position to keep the world position when it is true.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays) {
            if (parentTransform != null) {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null) {
                newParent.children.Add(this);
            }
            StandIn.Awaken(gameObject);
        }

        public Transform GetChild(int index) {
            return children[index];
        }
    }

    public class RectTransform : Transform {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;

        public void SetSizeWithCurrentAnchors(Axis axis, float size) {
            if (axis == Axis.Horizontal) {
                sizeDelta.x = size;
            }
            else {
                sizeDelta.y = size;
            }
        }
    }

    public class YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int steppedFrame;
        internal double resumeTime;
        internal Coroutine waitingFor;

        internal bool Ready() {
            return StandIn.frame > steppedFrame && StandIn.time >= resumeTime - 0.0001 && (waitingFor == null || waitingFor.done);
        }

        internal void Step() {
            steppedFrame = StandIn.frame;
            resumeTime = 0;
            waitingFor = null;
            if (!routine.MoveNext()) {
                done = true;
                StandIn.coroutines.Remove(this);
                return;
            }
            if (routine.Current is WaitForSeconds wait) {
                resumeTime = StandIn.time + wait.seconds;
            }
            waitingFor = routine.Current as Coroutine;
        }
    }

    public class MonoBehaviour : Component {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine, steppedFrame = -1 };
            StandIn.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void Invoke(string methodName, float time) {
            StandIn.invokes.Add(new KeyValuePair<double, Action>(StandIn.time + time, () => {
                if (!destroyed && !owner.destroyed) {
                    StandIn.Call(this, StandIn.Method(GetType(), methodName));
                }
            }));
        }
    }
}
