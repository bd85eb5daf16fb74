// Stand-in for the Unity player's frame loop, and the one place a host drives it from: it
// registers scene builders, loads scenes, steps frames, feeds the input devices and collects what
// the game prints and draws. It is not Unity: only what the scripts of src/ rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static IDictionary<int, Action> scenes;
        static TextWriter output;
        static int hold, frame, pendingLoad;
        internal static Vector2? click;
        internal static Rect? focus;

        /// <summary>The GUI draws of the last frame: kind, absolute x y w h, texture name or text.</summary>
        public static readonly List<string> Draws = new List<string>();

        /// <summary>Every object of the loaded scenes, active or not, in creation order.</summary>
        public static IReadOnlyList<GameObject> Objects => live;

        public static IReadOnlyList<Component> Components(GameObject g) => g.components;

        /// <summary>Forgets every object and state, then loads scene 0 of these builders.</summary>
        public static void Start(IDictionary<int, Action> sceneBuilders, string prefsPath, TextWriter writer)
        {
            live.Clear();
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            Draws.Clear();
            Input.Clear();
            scenes = sceneBuilders;
            output = writer;
            hold = frame = 0;
            click = null;
            focus = null;
            Time.time = 0;
            Time.timeScale = 1;
            Screen.lockCursor = false;
            GUI.skin = null;
            // A fixed seed, so every run draws the same random numbers, unlike Unity, where they
            // differ between runs.
            Random.source = new System.Random(1);
            PlayerPrefs.Load(prefsPath);
            Load(0, true);
        }

        public static void Press(string button) => Input.held.Add(button);
        public static void Release(string button) => Input.held.Remove(button);
        public static void Axis(string name, float value) => Input.axes[name] = value;
        public static void Type(string text) => Input.typed += text;

        public static void Key(string name)
        {
            Input.keys.Add(name);
            if (name == "backspace")
                Type("\b");
        }

        /// <summary>A click takes the text field focus away, unless it falls in a text field.</summary>
        public static void Click(float x, float y)
        {
            click = new Vector2(x, y);
            focus = null;
        }

        /// <summary>Keeps the object and its children out of every scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var t in g.transform.Descendants())
            {
                live.Remove(t.gameObject);
                t.gameObject.live = false;
            }
            return g;
        }

        public static void Step(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var all = live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            Call(all, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed)
                    coroutines.Remove(c);
                else if (c.frame != frame && Time.time >= c.until && !Resume(c))
                    coroutines.Remove(c);
            }
            foreach (var a in live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<Animation>().ToList())
                if (a.enabled)
                    a.Advance(Time.deltaTime);
            Call(all, "LateUpdate");
            // Collisions and triggers are found once per frame after LateUpdate, not in a separate
            // physics step as in Unity.
            Collide();
            Draws.Clear();
            Call(all, "OnGUI");
            DestroyDue();
            Input.EndFrame();
            click = null;
            if (pendingLoad >= 0)
                Load(pendingLoad, false);
        }

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && !b.destroyed;

        /// <summary>Calls the method on each enabled behaviour of an active object, after its Start the first time.</summary>
        static void Call(List<MonoBehaviour> all, string method)
        {
            foreach (var b in all)
            {
                if (!Runs(b))
                    continue;
                // Start runs just before the behaviour's first call in whichever pass reaches it,
                // so one behaviour's Start can follow another's Update in the same frame. Unity
                // runs every pending Start before that frame's Updates.
                if (!b.started)
                {
                    b.started = true;
                    Invoke(b, "Start", null);
                }
                GUILayout.Reset();
                Invoke(b, method, null);
            }
        }

        internal static void LoadLevel(int index) => pendingLoad = index;

        static void Load(int index, bool first)
        {
            pendingLoad = -1;
            if (!scenes.TryGetValue(index, out var build))
            {
                Print("error: no scene " + index);
                return;
            }
            foreach (var g in live.ToList())
                if (g.transform.parent == null && !g.keep)
                    DestroyNow(g);
            hold++;
            try
            {
                build();
            }
            finally
            {
                hold--;
            }
            foreach (var g in live.ToList())
                Wake(g);
            DestroyDue();
            Application.loadedLevel = index;
            Print("scene: " + index);
            if (!first)
                Send(live.ToList(), "OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Runs Awake on the object's behaviours that have not had it, when it is active in a scene.</summary>
        internal static void Wake(GameObject g)
        {
            if (hold > 0 || !g.live || !g.activeSelf)
                return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.awoken)
                    continue;
                b.awoken = true;
                Invoke(b, "Awake", null);
            }
        }

        internal static void Print(string line) => output?.WriteLine(line);

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m))
                return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls the behaviour's method of that name, if it has one, printing what it throws.</summary>
        static bool Invoke(MonoBehaviour b, string name, object value)
        {
            var m = Method(b.GetType(), name);
            if (m == null)
                return false;
            try
            {
                var ps = m.GetParameters();
                object[] args = null;
                if (ps.Length == 1)
                {
                    var t = ps[0].ParameterType;
                    args = new[] { value == null ? (t.IsValueType ? Activator.CreateInstance(t) : null)
                        : t.IsInstanceOfType(value) ? value : Convert.ChangeType(value, t, CultureInfo.InvariantCulture) };
                }
                if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator routine)
                    StartCoroutine(b, routine);
            }
            catch (Exception e)
            {
                Error(b.GetType().Name + "." + name, e);
            }
            return true;
        }

        static void Error(string where, Exception e) => Print("error: " + where + ": " + e.GetType().Name + ": " + e.Message);

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            var received = false;
            foreach (var g in targets)
                if (g.activeSelf && !g.destroyed)
                    foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                        received |= Invoke(b, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Print("error: SendMessage " + method + " has no receiver");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Resume(c))
                coroutines.Add(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
        static bool Resume(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Error(c.owner.GetType().Name + " coroutine", e);
                return false;
            }
            c.frame = frame;
            // Only WaitForSeconds delays. Any other yielded value, a nested coroutine included,
            // resumes on the next frame, whereas Unity waits for a yielded coroutine to finish.
            c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        internal static void Destroy(Object o, float t) => doomed.Add((o, Time.time + t));

        static void DestroyDue()
        {
            foreach (var d in doomed.ToList())
            {
                if (d.due > Time.time)
                    continue;
                doomed.Remove(d);
                DestroyNow(d.target);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.SetParent(null);
                foreach (var t in g.transform.Descendants().ToList())
                {
                    live.Remove(t.gameObject);
                    t.gameObject.live = false;
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                }
            }
            o.destroyed = true;
        }

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            hold++;
            GameObject Clone(GameObject g, Transform parent)
            {
                var c = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
                c.transform.SetParent(parent);
                map[g] = c;
                map[g.transform] = c.transform;
                foreach (var k in g.components.Where(k => !(k is Transform)))
                    map[k] = c.AddComponent(k.GetType());
                foreach (var child in g.transform.children.ToList())
                    Clone(child.gameObject, c.transform);
                return c;
            }
            var source = (original as GameObject) ?? ((Component)original).gameObject;
            var root = Clone(source, null);
            root.name += "(Clone)";
            // Only public instance fields are copied to the clones; Unity's copy also takes
            // private fields marked SerializeField.
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            root.transform.position = position;
            root.transform.rotation = rotation;
            hold--;
            foreach (var g in map.Values.OfType<GameObject>().ToList())
                Wake(g);
            return map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out var clone) ? clone : o;
            if (!(value is Array a) || !typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                return value;
            var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (var i = 0; i < a.Length; i++)
                copy.SetValue(Remap(a.GetValue(i), map), i);
            return copy;
        }

        internal static List<SphereCollider> Colliders() =>
            live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<SphereCollider>().ToList();

        /// <summary>Trigger and collision messages for overlapping spheres, and particle hits.</summary>
        static void Collide()
        {
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (var i = 0; i < all.Count; i++)
                for (var j = i + 1; j < all.Count; j++)
                {
                    SphereCollider a = all[i], b = all[j];
                    if (a.transform.root == b.transform.root
                        || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                        continue;
                    var first = !touching.Contains((a, b));
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (first)
                            Touch("OnTriggerEnter", a, b, b, a);
                        Touch("OnTriggerStay", a, b, b, a);
                    }
                    else if (first)
                        Touch("OnCollisionEnter", a, b, new Collision { collider = b }, new Collision { collider = a });
                }
            // Only enter and stay messages exist here. Pairs that part send no OnTriggerExit or
            // OnCollisionExit, and touching solids get no OnCollisionStay, unlike Unity.
            touching = now;
            foreach (var e in live.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<ParticleEmitter>().ToList())
            {
                var wpc = e.GetComponent<WorldParticleCollider>();
                // One ray along the emitter's forward stands for all its particles and sends at
                // most one message per frame, unlike Unity's per-particle collisions.
                if (e.emit && wpc != null && Physics.Raycast(e.transform.position, e.transform.TransformDirection(Vector3.forward), out var hit, wpc.range))
                    Send(new[] { hit.collider.gameObject }, "OnParticleCollision", e.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }

        static void Touch(string method, Collider a, Collider b, object forA, object forB)
        {
            Send(new[] { a.gameObject }, method, forA, SendMessageOptions.DontRequireReceiver);
            Send(new[] { b.gameObject }, method, forB, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Records a GUI draw; a button or text field returns true when the frame's click falls in it.</summary>
        internal static bool Draw(string kind, Rect r, string content)
        {
            var abs = Absolute(r);
            Draws.Add(kind + " " + Mathf.Text(abs.x) + " " + Mathf.Text(abs.y) + " " + Mathf.Text(abs.width) + " "
                + Mathf.Text(abs.height) + " " + content);
            if (kind != "Button" && kind != "TextField" || click == null || !abs.Contains(click.Value))
                return false;
            click = null;
            return true;
        }

        /// <summary>The rect on the screen, relative to the open group and clipped to it.</summary>
        internal static Rect Absolute(Rect r)
        {
            var clip = GUI.groups.Count > 0 ? GUI.groups.Peek() : new Rect(0, 0, float.MaxValue, float.MaxValue);
            float x = Math.Max(clip.x, clip.x + r.x), y = Math.Max(clip.y, clip.y + r.y);
            return new Rect(x, y, Math.Max(0, Math.Min(clip.x + r.x + r.width, clip.x + clip.width) - x),
                Math.Max(0, Math.Min(clip.y + r.y + r.height, clip.y + clip.height) - y));
        }
    }
}
