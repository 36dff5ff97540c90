// Stand-in for the Unity engine's GameObject: components, active state, layer, tag and scene. An asset
// (a prefab loaded from Resources) gets no messages; Instantiate makes live copies of it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal int sceneHandle;
        bool _activeSelf = true;

        public int layer { get; set; }

        /// <summary>
        /// Any string can be set as a tag here, while Unity throws when the tag is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, false)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            AddTransform(new Transform());
            if (!asset)
            {
                sceneHandle = SceneManager.GetActiveScene().handle;
                Engine.objects.Add(this);
            }
        }

        void AddTransform(Transform t)
        {
            t.gameObject = this;
            t.name = name;
            transform = t;
            components.Insert(0, t);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Scene scene
        {
            get { return new Scene(sceneHandle); }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            var was = activeInHierarchy;
            _activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Asking for a second Transform returns the existing one here, while Unity logs an
            // error and returns null because an object can hold only one Transform.
            if (type == typeof(Transform))
                return transform;
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform rect)
                    return rect;
                var old = transform;
                components.Remove(old);
                AddTransform(new RectTransform());
                transform.Adopt(old);
                old.destroyed = true;
                return transform;
            }
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var required in require.types)
                    if (GetComponent(required) == null)
                        AddComponent(required);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            Engine.FillSerializedFields(component);
            Engine.Added(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// This walk also returns components found on inactive objects, while Unity's
        /// GetComponentInParent skips inactive objects unless includeInactive is passed.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        /// <summary>This object and all below it, parents before children.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToArray())
                foreach (var go in child.gameObject.Tree())
                    yield return go;
        }

        internal void MoveToScene(Scene scene)
        {
            foreach (var go in Tree())
                go.sceneHandle = scene.handle;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, with the value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
                return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(behaviour, methodName, value);
        }

        /// <summary>
        /// Only a whole-name match is found here, while Unity treats a name containing '/' as a
        /// path and walks the hierarchy along it.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }
    }
}
