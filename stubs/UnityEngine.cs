// Stand-in for the game engine's object model (UnityEngine): objects, components, behaviours with
// their lifecycle, Invoke and coroutines, and the frame loop that runs them. No physics, no drawing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Base of all the scene holds; a destroyed object equals null, as in the engine.
    /// </summary>
    public class Object {
        public string name;
        internal bool m_Destroyed;

        public static bool operator ==(Object a, Object b){
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            if(aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b){
            return !(a == b);
        }

        /// <summary>
        /// Copies a GameObject with copies of its components; they wake once all are in place.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.m_Active = false;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach(Component component in source.m_Components){
                if(!(component is Transform)){
                    copy.Attach((Component)component.MemberwiseClone());
                }
            }
            copy.SetActive(source.activeSelf);
            return copy;
        }

        public static void Destroy(Object obj){
            obj.m_Destroyed = true;
            if(obj is GameObject go){
                foreach(Component component in go.m_Components){
                    component.m_Destroyed = true;
                }
                Engine.m_Scene.Remove(go);
            }
        }

        public static T FindObjectOfType<T>() where T : Object {
            foreach(GameObject go in Engine.m_Scene){
                T found = go.GetComponent<T>();
                if(go.activeSelf && found != null) return found;
            }
            return null;
        }
    }

    /// <summary>
    /// A scene object: a name, a tag, an active flag and its components, a Transform first.
    /// </summary>
    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;

        public GameObject(string name){
            this.name = name;
            Engine.m_Scene.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf{
            get{ return m_Active; }
        }

        public static GameObject Find(string name){
            return Engine.m_Scene.FirstOrDefault(go => go.name == name && go.activeSelf);
        }

        public void SetActive(bool value){
            if(value == m_Active) return;
            m_Active = value;
            foreach(Component component in m_Components.ToArray()){
                if(value){
                    component.Enable();
                }else if(component.m_Enabled){
                    component.m_Enabled = false;
                    component.Call("OnDisable");
                }
            }
        }

        public bool CompareTag(string tag){
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component {
            return (T)Attach(System.Activator.CreateInstance<T>());
        }

        internal Component Attach(Component component){
            component.gameObject = this;
            component.m_Awoken = component.m_Enabled = component.m_Started = false;
            m_Components.Add(component);
            if(component is Transform t){
                // A RectTransform added to a UI object takes the Transform's place.
                transform = t;
            }
            if(m_Active){
                component.Enable();
            }
            return component;
        }

        public T GetComponent<T>(){
            return m_Components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>(){
            return m_Components.OfType<T>().ToArray();
        }

        public void SendMessage(string methodName, object value){
            foreach(Component component in m_Components.ToArray()){
                component.Call(methodName, value);
            }
        }
    }

    /// <summary>
    /// A part of a GameObject; the engine calls its lifecycle methods by name.
    /// </summary>
    public class Component : Object {
        public GameObject gameObject;
        internal bool m_Awoken;
        internal bool m_Enabled;
        internal bool m_Started;

        public Transform transform{
            get{ return gameObject.transform; }
        }

        public T GetComponent<T>(){
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Awake once, then OnEnable; before the scene's first frame both wait for that frame.
        /// </summary>
        internal void Enable(){
            if(!Engine.m_Loaded || m_Destroyed) return;
            m_Enabled = true;
            if(!m_Awoken){
                m_Awoken = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        internal void Call(string method, params object[] args){
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if(info != null && !m_Destroyed){
                info.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    /// <summary>
    /// A scripted component: timed calls by name and coroutines, both on scaled time.
    /// </summary>
    public class MonoBehaviour : Component {
        public void Invoke(string methodName, float time){
            InvokeRepeating(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate){
            Engine.m_Timers.Add(new Engine.Timer{ owner = this, method = methodName, due = Engine.m_Time + time, repeat = repeatRate });
        }

        public void CancelInvoke(){
            Engine.m_Timers.RemoveAll(timer => (object)timer.owner == this && timer.method != null);
        }

        public void StartCoroutine(IEnumerator routine){
            Engine.Resume(new Engine.Timer{ owner = this, routine = routine });
        }
    }

    /// <summary>
    /// What a coroutine yields to wait that many seconds of scaled time.
    /// </summary>
    public class WaitForSeconds {
        internal float m_Seconds;

        public WaitForSeconds(float seconds){
            m_Seconds = seconds;
        }
    }

    /// <summary>
    /// The stand-in's own frame loop: the host builds a scene, then runs it one frame at a time.
    /// </summary>
    public static class Engine {
        public const float FRAME = 0.02f;
        internal static List<GameObject> m_Scene = new List<GameObject>();
        internal static List<Timer> m_Timers = new List<Timer>();
        internal static bool m_Loaded;
        internal static float m_Time;

        internal class Timer {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
            public float repeat;
        }

        /// <summary>
        /// One frame: wakes what became active, Start before a first update, FixedUpdate and
        /// Update of active behaviours, then the calls and coroutines that are due.
        /// </summary>
        public static void Frame(){
            m_Loaded = true;
            Time.deltaTime = FRAME * Time.timeScale;
            m_Time += Time.deltaTime;
            List<Component> live = m_Scene.Where(go => go.activeSelf).SelectMany(go => go.m_Components).ToList();
            foreach(Component component in live.Where(c => !c.m_Enabled)){
                component.Enable();
            }
            foreach(Component component in live.Where(c => c.m_Enabled && !c.m_Started)){
                component.m_Started = true;
                component.Call("Start");
            }
            foreach(string step in new[]{ "FixedUpdate", "Update" }){
                foreach(Component component in live.Where(c => c.m_Enabled && c.m_Started)){
                    component.Call(step);
                }
            }
            foreach(Timer timer in m_Timers.ToArray()){
                if(timer.due > m_Time || !m_Timers.Contains(timer)) continue;
                if(timer.routine != null || timer.repeat <= 0 || timer.owner == null){
                    m_Timers.Remove(timer);
                }
                timer.due += timer.repeat;
                if(timer.routine != null){
                    Resume(timer);
                }else{
                    timer.owner.Call(timer.method);
                }
            }
            Input.m_Keys.Clear();
        }

        internal static void Resume(Timer timer){
            if(timer.owner != null && timer.routine.MoveNext()){
                WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
                timer.due = m_Time + (wait == null ? 0 : wait.m_Seconds);
                m_Timers.Add(timer);
            }
        }

        /// <summary>
        /// Takes a built object out of the scene, to be copied by Instantiate only.
        /// </summary>
        public static void MakePrefab(GameObject go){
            m_Scene.Remove(go);
        }

        /// <summary>
        /// Destroys every object and pending call, and sets time back to normal speed.
        /// </summary>
        public static void Clear(){
            foreach(GameObject go in m_Scene.ToArray()){
                Object.Destroy(go);
            }
            m_Timers.Clear();
            m_Loaded = false;
            Time.timeScale = 1;
        }
    }
}
