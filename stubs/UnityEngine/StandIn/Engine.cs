// The engine stand-in's core: the object registry, the life cycle, Destroy, Instantiate, coroutines and the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> sDestroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
        static int sLoading;

        /// <summary>Builds objects as a scene load does: no life cycle runs until build returns, then every active object wakes.</summary>
        public static void LoadScene(Action build)
        {
            sLoading++;
            try { build(); }
            finally { sLoading--; }
            if (sLoading == 0) foreach (GameObject go in SceneObjects()) if (go.transform.parent == null) Refresh(go);
        }

        /// <summary>Marks a GameObject (and what is under it) as a prefab template: it runs no life cycle, its copies do.</summary>
        public static GameObject MarkTemplate(GameObject go) { go.mTemplate = true; return go; }

        /// <summary>Forgets every object, coroutine and pending call, and resets time, input and the log, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sObjects)
            {
                go.mDestroyed = true;
                foreach (Component c in go.mComponents) c.mDestroyed = true;
            }
            sObjects.Clear(); sBehaviours.Clear(); sCoroutines.Clear(); sDestroyQueue.Clear();
            Time.Reset(); InputDriver.Reset(); Application.sQuit = false; Debug.Messages.Clear();
            Resources.Clear();
        }

        /// <summary>Runs one frame of the player loop with the given (unscaled) delta time.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            InputDriver.BeginFrame();
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
                if (Live(mb) && !mb.mStarted && mb.isActiveAndEnabled)
                {
                    mb.mStarted = true;
                    Call(mb, "Start");
                }
            // Unlike Unity's player loop, this frame runs no FixedUpdate, physics or OnGUI step;
            // it calls only Start, Update, coroutines, LateUpdate, end-of-frame coroutines and
            // then the due destroys.
            ForEachStarted("Update");
            StepCoroutines(false);
            ForEachStarted("LateUpdate");
            StepCoroutines(true);
            // Queued destroys run only after the end-of-frame coroutines, so those coroutines
            // still see the object as alive, while Unity destroys before rendering, which comes
            // ahead of WaitForEndOfFrame.
            for (int i = 0; i < sDestroyQueue.Count; i++)
            {
                if (sDestroyQueue[i].Value > Time.time) continue;
                Object o = sDestroyQueue[i].Key;
                sDestroyQueue.RemoveAt(i--);
                if (o) DestroyNow(o);
            }
            InputDriver.EndFrame();
        }

        /// <summary>Runs the player loop for the given simulated seconds.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds && !Application.sQuit; t += deltaTime) Step(deltaTime);
        }

        /// <summary>Runs the player loop in real time until Application.Quit.</summary>
        public static void RunRealTime(int framesPerSecond = 60)
        {
            var clock = Stopwatch.StartNew();
            double last = 0;
            while (!Application.sQuit)
            {
                double now = clock.Elapsed.TotalSeconds;
                Step((float)Math.Max(now - last, 1e-4));
                last = now;
                int wait = (int)(1000.0 / framesPerSecond - (clock.Elapsed.TotalSeconds - now) * 1000.0);
                if (wait > 0) Thread.Sleep(wait);
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.mDestroyed && !mb.gameObject.IsTemplate; }

        static void ForEachStarted(string message)
        {
            foreach (MonoBehaviour mb in sBehaviours.ToArray())
                if (Live(mb) && mb.mStarted && mb.isActiveAndEnabled) Call(mb, message);
        }

        internal static void Register(GameObject go) { sObjects.Add(go); }
        internal static List<GameObject> SceneObjects() { return sObjects.FindAll(go => !go.mDestroyed && !go.IsTemplate); }

        internal static void Added(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            sBehaviours.Add(mb);
            RefreshBehaviour(mb);
        }
        internal static void EnabledChanged(Behaviour b) { if (b is MonoBehaviour mb) RefreshBehaviour(mb); }

        /// <summary>Brings the life cycle of the object's behaviours and those under it in line with their active state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (sLoading > 0 || go.IsTemplate) return;
            foreach (Component c in go.mComponents.ToArray()) if (c is MonoBehaviour mb) RefreshBehaviour(mb);
            foreach (Transform child in go.transform.mChildren.ToArray()) Refresh(child.gameObject);
        }

        static void RefreshBehaviour(MonoBehaviour mb)
        {
            if (sLoading > 0 || mb.mDestroyed || mb.gameObject.IsTemplate) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.mAwoken)
            {
                mb.mAwoken = true;
                Call(mb, "Awake");
                active = !mb.mDestroyed && mb.gameObject.activeInHierarchy;
            }
            if (active && mb.enabled && !mb.mEnabledCalled)
            {
                mb.mEnabledCalled = true;
                Call(mb, "OnEnable");
            }
            else if (!(active && mb.enabled) && mb.mEnabledCalled)
            {
                mb.mEnabledCalled = false;
                if (!active) StopCoroutines(mb, c => true);
                Call(mb, "OnDisable");
            }
        }

        internal static void QueueDestroy(Object obj, float delay) { sDestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.mChildren.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c);
                if (go.transform.parent != null) go.transform.parent.mChildren.Remove(go.transform);
                go.mDestroyed = true;
                sObjects.Remove(go);
            }
            else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.mComponents.Remove(c);
            }
            else obj.mDestroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.mEnabledCalled) { mb.mEnabledCalled = false; Call(mb, "OnDisable"); }
                if (mb.mAwoken) Call(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                sBehaviours.Remove(mb);
            }
            c.mDestroyed = true;
        }

        // --- messages ---

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            if (sMethods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition) { found = m; break; }
            return sMethods[key] = found;
        }

        static void Call(MonoBehaviour mb, string name) { CallMessage(mb, name, null); }

        /// <summary>Calls the named method with or without the argument; false when there is none.</summary>
        internal static bool CallMessage(object target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 1);
            if (m == null || (value == null && FindMethod(target.GetType(), name, 0) != null)) m = FindMethod(target.GetType(), name, 0) ?? m;
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        // --- coroutines ---

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.Done = true;
                return c;
            }
            sCoroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.Routine.MoveNext()) { Finish(c); return; }
            }
            catch (Exception e) { Debug.LogException(e); Finish(c); return; }
            c.Waiting = c.Routine.Current;
            c.Frame = Time.frameCount;
            if (c.Waiting is WaitForSeconds w) c.WaitUntil = Time.time + w.Seconds;
            else if (c.Waiting is IEnumerator nested) c.Waiting = StartCoroutine(c.Owner, nested, null);
        }

        static void Finish(Coroutine c) { c.Done = true; sCoroutines.Remove(c); }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.Waiting;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.WaitUntil;
            if (w is Coroutine other) return other.Done;
            if (w is IAwaitable a) return a.IsDone;
            return c.Frame < Time.frameCount;
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (c.Done) continue;
                if (c.Owner.mDestroyed) { Finish(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in sCoroutines.ToArray()) if (c.Owner == (object)owner && match(c)) Finish(c);
        }

        // --- Instantiate ---

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component source = original as Component;
            GameObject sourceGo = source != null ? source.gameObject : original as GameObject;
            if (sourceGo == null)
            {
                // An asset with no GameObject gets a shallow member-wise copy, so reference fields
                // such as a Material's property dictionaries are shared with the original, unlike
                // Unity, which copies serialized data into an independent object.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            sLoading++;
            GameObject clone;
            try
            {
                clone = CloneTree(sourceGo, map);
                foreach (KeyValuePair<Object, Object> pair in map) if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
                clone.name = sourceGo.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally { sLoading--; }
            Refresh(clone);
            return source != null ? map[source] : clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag };
            go.mActiveSelf = source.mActiveSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.mGameObject = go;
                go.mComponents.Add(copy);
                if (copy is MonoBehaviour mb) { mb.mEnabled = ((MonoBehaviour)c).mEnabled; sBehaviours.Add(mb); }
                else if (copy is Behaviour b) b.mEnabled = ((Behaviour)c).mEnabled;
                map[c] = copy;
            }
            foreach (Transform child in source.transform.mChildren)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static readonly object Skip = new object();
        static readonly Assembly sStubs = typeof(Engine).Assembly;

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(All))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) continue;
                    bool stub = t.Assembly == sStubs;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = CopyValue(f.GetValue(from), map, stub);
                    if (value != Skip) f.SetValue(to, value);
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool stub)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, stub); copy.SetValue(e == Skip ? null : e, i); }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) { object c = CopyValue(e, map, stub); list.Add(c == Skip ? null : c); }
                return list;
            }
            if (t.IsSerializable && !(v is Delegate) && !(v is IDictionary) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, map);
                return copy;
            }
            return stub ? v : Skip;
        }
    }

    /// <summary>Something a coroutine can yield and wait on until it is done (WWW, AsyncOperation).</summary>
    public interface IAwaitable { bool IsDone { get; } }
}
