// Stand-in for the Unity engine: the runtime behind the objects (live objects, messages, the
// frame loop, coroutines, Invoke, Destroy, Instantiate and scene loading). Internal; the host
// drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal enum Mode { Live, Loading, Asset }

        internal static Mode mode = Mode.Live;
        static readonly List<GameObject> liveObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static string activeScene = string.Empty;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static float fixedAccumulator;
        /// <summary>Slack for times summed from frame lengths.</summary>
        const float TimeEpsilon = 1e-4f;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        internal static bool CreatesLiveObjects { get { return mode != Mode.Asset; } }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return liveObjects.ToArray();
        }

        internal static IEnumerable<T> FindComponents<T>(bool includeInactive)
        {
            foreach (GameObject go in liveObjects.ToArray())
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is T found && !c.destroyed) yield return found;
            }
        }

        internal static void Register(GameObject go)
        {
            liveObjects.Add(go);
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                behaviours.Add(behaviour);
                if (mode == Mode.Live) Awaken(behaviour);
            }
        }

        /// <summary>Awake once the behaviour is live on an active object, then OnEnable.</summary>
        static void Awaken(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.enableSent && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enableSent = true;
                Call(behaviour, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour behaviour)
        {
            if (!behaviour.enableSent) return;
            behaviour.enableSent = false;
            Call(behaviour, "OnDisable");
        }

        /// <summary>Awakens every behaviour of a tree, parents before children.</summary>
        internal static void AwakenTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour behaviour) Awaken(behaviour);
            foreach (Transform child in go.transform) AwakenTree(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.live || mode != Mode.Live) return;
            if (nowActive)
            {
                AwakenTree(go);
                return;
            }
            foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Disable(behaviour);
                StopCoroutines(behaviour);
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour mono) || mono.owner == null || !mono.owner.live || mode != Mode.Live) return;
            if (mono.enabled) Awaken(mono);
            else Disable(mono);
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
            }
            methodCache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a message by name, whatever its access, with or without the argument.</summary>
        internal static object Invoke(MonoBehaviour target, string name, object argument)
        {
            MethodInfo method = FindMethod(target.GetType(), name);
            if (method == null) return null;
            object[] args = method.GetParameters().Length == 0 ? null : new[] { argument };
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message passes on to the caller unchanged, so it ends the
                // rest of the frame; Unity logs an exception thrown by a script callback and goes
                // on with the other behaviours.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static void Call(MonoBehaviour target, string name)
        {
            object result = Invoke(target, name, null);
            if (result is IEnumerator routine && !target.destroyed) StartCoroutine(target, routine);
        }

        internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour behaviour) || c.destroyed || FindMethod(c.GetType(), name) == null) continue;
                received = true;
                object result = Invoke(behaviour, name, value);
                if (result is IEnumerator routine) StartCoroutine(behaviour, routine);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            if (routine == null) { coroutine.done = true; return coroutine; }
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        static void Advance(Coroutine coroutine)
        {
            if (coroutine.stopped || coroutine.owner.destroyed)
            {
                coroutine.done = true;
                return;
            }
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch
            {
                // An exception from the routine ends the coroutine and escapes through the frame
                // loop; Unity logs a coroutine's exception, ends that coroutine and carries on
                // with the frame.
                coroutine.done = true;
                throw;
            }
            if (!more)
            {
                coroutine.done = true;
                return;
            }
            object current = coroutine.routine.Current;
            coroutine.waitFrame = Time.frameCount;
            if (current is WaitForSeconds wait) coroutine.waitFor = Time.time + wait.seconds;
            else if (current is IEnumerator nested) coroutine.waitFor = StartCoroutine(coroutine.owner, nested);
            else coroutine.waitFor = current;
        }

        static bool Ready(Coroutine coroutine, bool fixedStep)
        {
            object wait = coroutine.waitFor;
            if (wait is WaitForFixedUpdate) return fixedStep;
            if (fixedStep) return false;
            if (wait is float until) return Time.time >= until - TimeEpsilon && Time.frameCount > coroutine.waitFrame;
            if (wait is Coroutine nested) return nested.done;
            return Time.frameCount > coroutine.waitFrame;
        }

        static void RunCoroutines(bool fixedStep)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.stopped || coroutine.owner.destroyed) coroutine.done = true;
                if (coroutine.done || !Ready(coroutine, fixedStep)) continue;
                Advance(coroutine);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName = null)
        {
            foreach (Coroutine coroutine in coroutines)
            {
                if (coroutine.owner == owner && (methodName == null || coroutine.methodName == methodName)) coroutine.stopped = true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || Time.time < entry.time - TimeEpsilon) continue;
                invokes.Remove(entry);
                if (!entry.owner.destroyed) Call(entry.owner, entry.method);
            }
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        internal static void Destroy(Object target, float delay)
        {
            if (ReferenceEquals(target, null)) return;
            pendingDestroys.Add((target, Time.time + delay));
        }

        internal static void DestroyNow(Object target)
        {
            if (ReferenceEquals(target, null) || target.destroyed) return;
            // A Transform falls through to the last branch, which only flags it destroyed; Unity
            // refuses to destroy a Transform and logs an error.
            if (target is GameObject go)
            {
                if (go.live && go.activeInHierarchy) ActiveChanged(go, false);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (target is Component component && !(target is Transform))
            {
                if (component is MonoBehaviour behaviour)
                {
                    Disable(behaviour);
                    if (behaviour.awoken) Call(behaviour, "OnDestroy");
                    behaviours.Remove(behaviour);
                }
                component.destroyed = true;
                component.owner.components.Remove(component);
            }
            else target.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform) DestroyTree(child.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour behaviour)
                {
                    if (behaviour.awoken) Call(behaviour, "OnDestroy");
                    behaviours.Remove(behaviour);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
            liveObjects.Remove(go);
        }

        static void RunDestroys()
        {
            foreach (var entry in pendingDestroys.ToArray())
            {
                if (Time.time < entry.time - TimeEpsilon) continue;
                pendingDestroys.Remove(entry);
                DestroyNow(entry.target);
            }
        }

        /// <summary>Copies a GameObject tree, or the tree of a component, with its components.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Mode previous = mode;
            mode = Mode.Asset;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
            }
            finally
            {
                mode = previous;
            }
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                CopyFields(from, pair.Value, map);
                if (from is Behaviour behaviour) ((Behaviour)pair.Value).enabledValue = behaviour.enabledValue;
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            MakeLive(copy);
            if (mode == Mode.Live) AwakenTree(copy);
            return (Object)map[original];
        }

        static Object CloneAsset(Object original)
        {
            Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.activeSelfValue = source.activeSelfValue;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(componentCopy);
                map[c] = componentCopy;
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void MakeLive(GameObject go)
        {
            go.live = true;
            liveObjects.Add(go);
            foreach (Component c in go.components)
                if (c is MonoBehaviour behaviour) behaviours.Add(behaviour);
            foreach (Transform child in go.transform) MakeLive(child.gameObject);
        }

        /// <summary>
        /// Copies the serialized fields (the engine's own types: all but [NonSerialized]; the game's:
        /// public or [SerializeField]), pointing references inside the copied tree at the copies.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object value = CopyValue(f.GetValue(from), map);
                    if (value != Unserialized) f.SetValue(to, value);
                }
            }
        }

        /// <summary>Marks a value the engine does not serialize: the copy keeps its own initial value.</summary>
        static readonly object Unserialized = new object();

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object obj) return map.TryGetValue(obj, out object mapped) ? mapped : obj;
            Type type = value.GetType();
            if (type.IsArray && type.GetArrayRank() > 1) return Unserialized;
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    object itemCopy = CopyValue(source.GetValue(i), map);
                    if (itemCopy != Unserialized) copy.SetValue(itemCopy, i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object itemCopy = CopyValue(item, map);
                    copy.Add(itemCopy == Unserialized ? null : itemCopy);
                }
                return copy;
            }
            if (type.IsValueType || (type.Attributes & TypeAttributes.Serializable) != 0 && !(value is IEnumerable))
            {
                if (type.Namespace == "System" || type.Namespace == "UnityEngine" && type.IsValueType) return value;
                object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object fieldValue = (f.Attributes & FieldAttributes.NotSerialized) != 0 ? Unserialized : CopyValue(f.GetValue(value), map);
                    if (fieldValue != Unserialized) f.SetValue(copy, fieldValue);
                }
                return copy;
            }
            return Unserialized;
        }

        /// <summary>One frame: Start, fixed steps, Update, coroutines, Invoke, LateUpdate, OnGUI, then
        /// the deferred destroys and scene load.</summary>
        internal static void Step(float seconds)
        {
            Time.frameCount++;
            float scaled = seconds * Time.timeScale;
            Time.BeginFrame(seconds, scaled);
            Input.BeginFrame();
            RunStarts();
            // The whole scaled step goes into the accumulator, so a long step runs every fixed
            // step it covers; Unity first caps a frame's time at Time.maximumDeltaTime.
            fixedAccumulator += scaled;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.BeginFixedStep();
                RunStarts();
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                RunCoroutines(true);
                Time.inFixedStep = false;
            }
            Time.EndFixedSteps(scaled);
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            // OnGUI is sent once per frame here; Unity calls it several times a frame, once for
            // each GUI event such as layout and repaint.
            Broadcast("OnGUI");
            Input.EndFrame();
            RunDestroys();
            if (pendingScene != null) LoadPendingScene();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started || !behaviour.awoken || !behaviour.enabled || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started || !behaviour.enabled || behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) continue;
                Call(behaviour, message);
            }
        }

        internal static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            // A scene name that was never registered throws here; Unity logs an error for a scene
            // missing from the build and loads nothing.
            if (!scenes.TryGetValue(name, out Action build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (GameObject go in liveObjects.ToArray())
                if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed) DestroyNow(go);
            coroutines.RemoveAll(c => c.owner.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
            pendingDestroys.RemoveAll(d => d.target.destroyed);
            activeScene = name;
            int before = liveObjects.Count;
            mode = Mode.Loading;
            try
            {
                build();
            }
            finally
            {
                mode = Mode.Live;
            }
            foreach (GameObject go in liveObjects.GetRange(before, liveObjects.Count - before))
                if (go.transform.parent == null && !go.destroyed) AwakenTree(go);
        }

        internal static void Reset()
        {
            foreach (GameObject go in liveObjects.ToArray())
                if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
            liveObjects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            pendingScene = null;
            activeScene = string.Empty;
            fixedAccumulator = 0f;
            mode = Mode.Live;
        }
    }
}
