// Stand-in for the Unity engine's player loop. Unity is the host that runs the game; here the host (the
// example or a test) advances frames with Step. It calls the MonoBehaviour messages, runs coroutines,
// destroys objects at the end of a frame, fills serialized fields as Unity's serializer does, and copies
// object trees for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool inFrame;
        static float fixedTime;

        /// <summary>Called at each fixed step, with its length, after FixedUpdate: the physics stand-in moves its bodies here.</summary>
        internal static event Action<float> fixedStep;

        /// <summary>Every exception that a message or coroutine threw; Unity logs them and goes on.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        /// <summary>Advances one frame of the given length in seconds.</summary>
        public static void Step(float seconds)
        {
            inFrame = true;
            Time.Advance(seconds);
            ForEach(b => !b.started, b =>
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            });
            fixedTime += Time.deltaTime;
            var frameDelta = Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                ForEach(b => b.started, b => Send(b, "FixedUpdate"));
                fixedStep?.Invoke(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;
            ForEach(b => b.started, b => Send(b, "Update"));
            foreach (var behaviour in behaviours.ToArray())
                foreach (var coroutine in behaviour.coroutines.ToArray())
                    if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy && !coroutine.done)
                        RunCoroutine(behaviour, coroutine);
            ForEach(b => b.started, b => Send(b, "LateUpdate"));
            foreach (var entry in destroyQueue.ToArray())
                if (entry.Value <= Time.time)
                {
                    destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            Input.EndFrame();
            inFrame = false;
        }

        /// <summary>Advances frames of the given step until the given time has passed.</summary>
        public static void Run(float seconds, float step = 1f / 60f)
        {
            for (var t = 0f; t < seconds - step / 2; t += step)
                Step(step);
        }

        static void RunCoroutine(MonoBehaviour behaviour, Coroutine coroutine)
        {
            try
            {
                coroutine.MoveNext();
            }
            catch (Exception e)
            {
                Log(e);
                coroutine.done = true;
            }
            if (coroutine.done)
                behaviour.coroutines.Remove(coroutine);
        }

        static void ForEach(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> action)
        {
            foreach (var behaviour in behaviours.ToArray())
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy && when(behaviour))
                    action(behaviour);
        }

        /// <summary>Destroys every object, empties the scenes, sets time back to its start and clears what the service stand-ins keep, for a fresh run.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null)
                    DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            exceptions.Clear();
            fixedTime = 0f;
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            Application.Reset();
            Resources.Reset();
            GameAnalyticsSDK.GameAnalytics.Reset();
            Hive.InAppPurchases.InAppPurchases.Reset();
            Hive.Ads.Appodeal.Reset();
            Hive.LocalNotifications.Reset();
            Hive.GameCenter.AchievementsPlatform.Reset();
        }

        static void Log(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null)
                e = t.InnerException;
            exceptions.Add(e);
            Debug.LogException(e);
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var found))
                return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
            return messages[(type, name)] = found;
        }

        /// <summary>Calls a message on a behaviour if it has one; returns what it returned.</summary>
        internal static object Send(MonoBehaviour behaviour, string name, object value = null)
        {
            var method = FindMessage(behaviour.GetType(), name);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Log(e);
                return null;
            }
        }

        internal static void Added(Component component)
        {
            if (component is not MonoBehaviour behaviour || component.gameObject.isAsset)
                return;
            behaviours.Add(behaviour);
            if (behaviour.gameObject.activeInHierarchy)
                Wake(behaviour);
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.enableSent && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.enableSent = true;
                Send(behaviour, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour behaviour)
        {
            if (!behaviour.enableSent)
                return;
            behaviour.enableSent = false;
            Send(behaviour, "OnDisable");
        }

        internal static void UpdateEnabled(MonoBehaviour behaviour)
        {
            if (behaviour.enabled)
                Wake(behaviour);
            else
                Sleep(behaviour);
        }

        /// <summary>Sends Awake/OnEnable or OnDisable through a tree whose activeInHierarchy changed.</summary>
        internal static void ActiveChanged(GameObject root, bool was)
        {
            if (root.isAsset || root.activeInHierarchy == was)
                return;
            foreach (var go in root.Tree().ToArray())
                foreach (var behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!was)
                    {
                        if (go.activeInHierarchy)
                            Wake(behaviour);
                    }
                    else
                    {
                        Sleep(behaviour);
                        behaviour.StopAllCoroutines();
                    }
                }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            if (!inFrame && t <= 0f)
                DestroyNow(obj);
            else
                destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                foreach (var part in go.Tree().Reverse().ToArray())
                {
                    foreach (var component in part.components.ToArray())
                        DestroyComponent(component);
                    part.destroyed = true;
                    objects.Remove(part);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Transform t)
                DestroyNow(t.gameObject);
            else if (obj is Component component)
            {
                DestroyComponent(component);
                component.gameObject.components.Remove(component);
            }
            else
                obj.destroyed = true;
        }

        static void DestroyComponent(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Sleep(behaviour);
                behaviour.StopAllCoroutines();
                if (behaviour.awoken)
                    Send(behaviour, "OnDestroy");
                behaviours.Remove(behaviour);
            }
            component.destroyed = true;
        }

        // ---- serialization ----

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            return Resources.SerializedFields(type).Where(f => !f.IsInitOnly && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType));
        }

        static bool IsSerializableClass(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(type) && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type);
        }

        /// <summary>As Unity's serializer, a class without a parameterless constructor is made without running one.</summary>
        static object NewSerializable(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>As Unity's serializer does, a null UnityEvent, List, array or [Serializable] class field gets an empty instance.</summary>
        internal static void FillSerializedFields(object target, int depth = 0)
        {
            // Filling stops past depth 7 here, so [Serializable] class fields nested deeper stay
            // null; Unity's serializer goes down to a depth of 10.
            if (depth > 7)
                return;
            foreach (var field in SerializedFields(target.GetType()))
            {
                if (field.GetValue(target) != null)
                    continue;
                var type = field.FieldType;
                object value = null;
                if (type.IsArray)
                    value = Array.CreateInstance(type.GetElementType(), 0);
                else if (IsList(type) || typeof(Events.UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract)
                    value = Activator.CreateInstance(type);
                else if (IsSerializableClass(type))
                {
                    value = NewSerializable(type);
                    FillSerializedFields(value, depth + 1);
                }
                if (value != null)
                    field.SetValue(target, value);
            }
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            var copies = new List<(Component from, Component to)>();
            var root = CopyTree(source, null, map, copies);
            foreach (var (from, to) in copies)
                if (from is Transform ft)
                {
                    var tt = (Transform)to;
                    tt.localPosition = ft.localPosition;
                    tt.localRotation = ft.localRotation;
                    tt.localScale = ft.localScale;
                }
                else
                    foreach (var field in SerializedFields(from.GetType()))
                    {
                        var value = Copy(field.GetValue(from), field.FieldType, map, 0);
                        if (value != Skip)
                            field.SetValue(to, value);
                    }
            root.name = source.name + "(Clone)";
            if (parent != null)
                root.transform.SetParent(parent, worldSpace);
            if (position.HasValue)
                root.transform.position = position.Value;
            if (rotation.HasValue)
                root.transform.rotation = rotation.Value;
            foreach (var (_, to) in copies)
                Added(to);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> copies)
        {
            var go = new GameObject(source.name, false) { layer = source.layer, tag = source.tag };
            map[source] = go;
            if (!source.activeSelf)
                go.SetActive(false);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            foreach (var component in source.components)
            {
                Component copy;
                if (component is Transform)
                    copy = go.AddComponent(component.GetType());
                else
                {
                    copy = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.gameObject = go;
                    copy.name = go.name;
                    if (component is Behaviour b)
                        ((Behaviour)copy).isEnabled = b.enabled;
                    go.components.Add(copy);
                }
                map[component] = copy;
                copies.Add((component, copy));
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map, copies);
            return go;
        }

        static readonly object Skip = new object();

        /// <summary>A deep copy of a serialized value; references into the copied tree point at the copies.</summary>
        static object Copy(object value, Type type, Dictionary<object, object> map, int depth)
        {
            if (value == null)
                return null;
            if (value is Object obj)
                return map.TryGetValue(obj, out var mapped) ? mapped : obj;
            if (type.IsValueType || value is string)
                return value;
            // Past depth 7 a value comes back as Skip, so the copy keeps what its constructor set,
            // or gets a null element in an array or list; Unity copies down to a depth of 10.
            if (depth > 7)
                return Skip;
            // Gives a new, empty event, so listeners on the original are not copied; Unity's
            // Instantiate carries over the persistent listeners set in the inspector.
            if (value is Events.UnityEventBase)
                return Activator.CreateInstance(value.GetType());
            if (value is Array array)
            {
                var element = array.GetType().GetElementType();
                var result = Array.CreateInstance(element, array.Length);
                for (var i = 0; i < array.Length; i++)
                    result.SetValue(Copy(array.GetValue(i), element, map, depth + 1) is var v && v != Skip ? v : null, i);
                return result;
            }
            if (IsList(value.GetType()))
            {
                var element = value.GetType().GetGenericArguments()[0];
                var result = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in (IList)value)
                    result.Add(Copy(item, element, map, depth + 1) is var v && v != Skip ? v : null);
                return result;
            }
            if (IsSerializableClass(value.GetType()))
            {
                var result = NewSerializable(value.GetType());
                foreach (var field in SerializedFields(value.GetType()))
                {
                    var v = Copy(field.GetValue(value), field.FieldType, map, depth + 1);
                    if (v != Skip)
                        field.SetValue(result, v);
                }
                return result;
            }
            return Skip;
        }
    }
}
