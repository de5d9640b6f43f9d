// 替身: Unity 引擎 (UnityEngine) 的对象模型与帧循环: Object, GameObject, Component, Transform,
// MonoBehaviour (消息按反射调用, Invoke, 协程). Unity 在这里无法运行, 只按脚本调用到的成员重写,
// 外加播放器驱动它所需的少数成员 (Engine: 建场景, 跑一帧, 暂停, 退出).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Rebuilds Unity's object model and frame loop in plain C#. Objects count as false once
    /// destroyed, and every GameObject owns a RectTransform as its first component. Messages such
    /// as Awake, Start and Update are found by reflection and called by the static Engine.
    /// Engine.Build holds back Awake and OnEnable until a whole scene or prefab is built. Frame
    /// runs one tick of Start, Update, Invoke calls, coroutines, LateUpdate and deferred
    /// destruction, and the player calls these to drive the game.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal Object Copy() { return (Object)MemberwiseClone(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>
        /// Destroying a Transform is silently ignored here, where Unity logs an error, and there is
        /// no overload with a delay.
        /// </summary>
        public static void Destroy(Object o) { Engine.Destroy(o); }
        /// <summary>
        /// Unity honours this only on root objects and warns otherwise; here the root of the given
        /// object is kept instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keep = true;
        }

        // 预制体的实例化: 用预制体的构建器造一个新的副本
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }
        /// <summary>
        /// Unlike Unity, a GameObject without a prefab builder cannot be cloned and throws, and
        /// other assets get a shallow member copy.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Engine.Clone(original);
            Transform t = (o as GameObject)?.transform ?? ((Component)o).transform;
            t.position = position;
            t.rotation = rotation;
            return o;
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T o = (T)Engine.Clone(original);
            Transform t = (o as GameObject)?.transform ?? ((Component)(Object)o).transform;
            t.SetParent(parent, false);
            return o;
        }
    }

    public enum Space { World, Self }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, isAsset, keep, awoken;
        internal Func<GameObject> builder;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        /// <summary>
        /// Every object gets a RectTransform, where Unity gives non-UI objects a plain Transform.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.assetBuild > 0;
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            if (!isAsset) Engine.objects.Add(this);
            if (Engine.building == 0 && !isAsset) Engine.Awaken(this);
        }

        public RectTransform transform { get { return (RectTransform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            Engine.ChangeActive(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (c is Behaviour b && awoken && activeInHierarchy && Engine.building == 0 && !isAsset) Engine.AwakeBehaviour(b);
            return c;
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (Transform t in transform.Subtree())
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        /// <summary>
        /// Unity logs an error by default when no script has the method; here the message is
        /// skipped silently, and a string value is converted to the parameter's type.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (Behaviour b in components.OfType<Behaviour>().ToList())
                if (!b.destroyed) Engine.Call(b, method, value);
        }

        // 按名字或路径查找 (只查激活的物体)
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects.ToList())
                if (!go.destroyed && go.activeInHierarchy && Engine.PathMatches(go.transform, name)) return go;
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public bool TryGetComponent<T>(out T component) { return gameObject.TryGetComponent(out component); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true, awoken, started;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy && !gameObject.isAsset)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
        // 引擎每帧调用 (动画器, 协程之外的内部更新)
        internal virtual void EngineTick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.InvokeCall { target = this, method = method, due = Time.time + time }); }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.target == this); }
        public void CancelInvoke(string method) { Engine.invokes.RemoveAll(i => i.target == this && i.method == method); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.coroutines.Add(c);
            Engine.Resume(c);
            return c;
        }
        public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.coroutines) if (c.stack.Contains(routine)) c.done = true; }
    }

    public class YieldInstruction { }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Func<bool> waitUntil;
    }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform t in c.Subtree()) yield return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Engine.ChangeActive(gameObject, () =>
            {
                _parent?.children.Remove(this);
                _parent = p;
                p?.children.Add(this);
            });
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (w - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 euler, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(euler);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        // 路径查找: "a/b/c", 只查直接子物体
        public Transform Find(string path)
        {
            Transform cur = this;
            foreach (string seg in path.Split('/'))
            {
                cur = cur.children.FirstOrDefault(c => !c.destroyed && c.name == seg);
                if (cur == null) return null;
            }
            return cur;
        }
        public void SetSiblingIndex(int i)
        {
            if (_parent == null) return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Max(0, Math.Min(i, _parent.children.Count)), this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Anchors are not modelled, so sizeDelta is the whole size and anchoredPosition is just
        /// localPosition.
        /// </summary>
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
        // 左下, 左上, 右上, 右下
        public void GetWorldCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = TransformPoint(new Vector3(r.x, r.y, 0));
            corners[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0));
            corners[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
            corners[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0));
        }
    }

    public static class Debug
    {
        // 日志写到标准错误, 标准输出留给播放器的画面
        public static Action<string> logger = s => Console.Error.WriteLine(s);
        public static void Log(object o) { logger("[log] " + o); }
        public static void LogError(object o) { logger("[error] " + o); }
    }

    // 播放器驱动引擎所用: 世界中的物体, 帧循环, 延时调用与协程
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int building, assetBuild;
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<InvokeCall> invokes = new List<InvokeCall>();
        static List<Object> toDestroy = new List<Object>();
        public static Action endOfFrame;
        public class InvokeCall { public MonoBehaviour target; public string method; public float due; }

        public static IEnumerable<GameObject> All { get { return objects.Where(o => !o.destroyed); } }

        // 在构建期间不发消息, 构建完成后统一 Awake/OnEnable (如同场景或预制体载入)
        public static T Build<T>(Func<T> build)
        {
            int start = objects.Count;
            building++;
            T result;
            try { result = build(); }
            finally { building--; }
            if (building == 0)
                foreach (GameObject go in objects.Skip(start).ToList()) Awaken(go);
            return result;
        }

        internal static void Awaken(GameObject go)
        {
            if (go.destroyed || go.isAsset || !go.activeInHierarchy) return;
            go.awoken = true;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) AwakeBehaviour(b);
        }
        internal static void AwakeBehaviour(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b._enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void ChangeActive(GameObject go, Action change)
        {
            var before = go.transform.Subtree().ToDictionary(t => t.gameObject, t => t.gameObject.activeInHierarchy);
            change();
            if (building > 0 || go.isAsset) return;
            foreach (var kv in before)
            {
                GameObject g = kv.Key;
                bool now = g.activeInHierarchy;
                if (now == kv.Value || g.destroyed) continue;
                if (now)
                {
                    g.awoken = true;
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) AwakeBehaviour(b);
                }
                else
                {
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                        if (b.awoken && b._enabled) Call(b, "OnDisable");
                    foreach (Coroutine c in coroutines) if (c.owner.gameObject == g) c.done = true;
                }
            }
        }

        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        // 按反射调用脚本的消息, 公有或私有都可以; 不带值的消息只找无参的方法 (如 Update, 而非 Animator.Update(float))
        static MethodInfo Method(Type type, string name, object arg)
        {
            if (!methods.TryGetValue((type, name, arg != null), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= (arg == null ? 0 : 1) && !x.IsAbstract)
                        .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[(type, name, arg != null)] = m;
            }
            return m;
        }
        // 播放器用: 这个脚本收不收得到这条消息
        public static bool Has(Behaviour b, string name, object arg = null) { return Method(b.GetType(), name, arg) != null; }
        public static object Call(Behaviour b, string name, object arg = null)
        {
            Type type = b.GetType();
            MethodInfo m = Method(type, name, arg);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg is string str && ps[0].ParameterType != typeof(string) && ps[0].ParameterType != typeof(object))
                arg = ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, str) : Convert.ChangeType(str, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            object[] args = ps.Length == 0 ? null : new[] { arg };
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(type.Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }

        internal static bool PathMatches(Transform t, string path)
        {
            bool rooted = path.StartsWith("/");
            string[] segs = path.Trim('/').Split('/');
            Transform cur = t;
            for (int i = segs.Length - 1; i >= 0; i--)
            {
                if (cur == null || cur.name != segs[i]) return false;
                cur = cur.parent;
            }
            return !rooted || cur == null;
        }

        internal static Object Clone(Object original)
        {
            // 资源 (如物理材质) 的实例化: 复制一份
            if (!(original is GameObject) && !(original is Component)) return original.Copy();
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            if (src.builder == null) throw new InvalidOperationException("只能实例化预制体: " + src.name);
            GameObject copy = Build(() =>
            {
                GameObject g = src.builder();
                g.name = src.name + "(Clone)";
                g.builder = src.builder;
                return g;
            });
            if (original is GameObject) return copy;
            if (original is Transform) return copy.transform;
            return copy.GetComponent(original.GetType());
        }

        internal static void Destroy(Object o)
        {
            if (o && !toDestroy.Contains(o)) toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform.Subtree().Reverse().ToList())
                {
                    GameObject g = t.gameObject;
                    bool active = g.activeInHierarchy;
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    {
                        if (b.awoken && b._enabled && active) Call(b, "OnDisable");
                        if (b.awoken) Call(b, "OnDestroy");
                    }
                    foreach (Component c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform._parent?.children.Remove(go.transform);
                go.transform._parent = null;
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b._enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        static bool Alive(Behaviour b) { return b && b.gameObject && !b.gameObject.isAsset; }

        // 跑一帧: Start, Update, 动画器, 延时调用, 协程, 帧末销毁与场景切换
        public static void Frame()
        {
            // Unlike Unity's player loop, no FixedUpdate or physics step runs in a frame.
            Time.time += Time.deltaTime;
            var behaviours = objects.ToList().Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>().ToList()).ToList();
            foreach (Behaviour b in behaviours)
                if (Alive(b) && b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (Behaviour b in behaviours)
                if (Alive(b) && b.started && b.isActiveAndEnabled)
                {
                    Call(b, "Update");
                    b.EngineTick();
                }
            foreach (InvokeCall i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.due > Time.time + 1e-4f) continue;
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method);
            }
            foreach (Coroutine c in coroutines.ToList()) Resume(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Behaviour b in behaviours)
                if (Alive(b) && b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            // 先换场景, 新场景 Awake 里销毁的物体 (重复的单例) 在本帧末就销毁, 收不到 Start
            endOfFrame?.Invoke();
            while (toDestroy.Count > 0)
            {
                var list = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        internal static void Resume(Coroutine c)
        {
            if (c.done) return;
            if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            if (c.waitUntil != null)
            {
                if (!c.waitUntil()) return;
                c.waitUntil = null;
            }
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError("协程 " + c.owner.GetType().Name + ": " + e);
                    c.done = true;
                    return;
                }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) { float due = Time.time + w.seconds; c.waitUntil = () => Time.time >= due - 1e-4f; }
                else if (y is AsyncOperation op) c.waitUntil = () => op.isDone;
                else if (y is Coroutine other) c.waitUntil = () => other.done;
                else c.waitUntil = () => true;
                return;
            }
            c.done = true;
        }

        // 换场景: 销毁旧场景 (保留 DontDestroyOnLoad 的物体) 后建新场景
        public static void ClearScene()
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
        }

        // 整个世界清空 (测试中模拟重新启动)
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            Time.timeScale = 1;
            SceneManagement.SceneManager.Reset();
            PhoneSdk.AdSdk.pending.Clear();
        }

        public static void Broadcast(string message, object arg = null)
        {
            foreach (GameObject go in objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
                        if (b.awoken && b.isActiveAndEnabled) Call(b, message, arg);
        }
    }
}
