// Stand-in for the Unity engine's Resources: reads the files shipped under a Resources folder (copied to
// Resources/ beside the program). A ScriptableObject loads from a JSON file of the same path, and so do
// the values a prefab's component sets, where the project ships them; in that file a key that names an
// engine component (such as "Rigidbody2D") is a further component that the prefab's object holds, with
// its values, and a part's field takes the part's own values and place ("localPosition"). An asset
// that does not exist here loads as a blank placeholder: art as an empty object, a prefab (a component
// type) as a new object carrying that component, whose null serialized references to components and
// GameObjects are filled with blank child parts carrying those types (a body or collider on the object
// itself, as physics parts stand), and its null references to art (materials, clips) with blank art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            var key = typeof(T).FullName + ":" + path;
            if (!loaded.TryGetValue(key, out var asset))
            {
                asset = Create(typeof(T), path);
                if (asset != null)
                    asset.name = Path.GetFileName(path);
                loaded[key] = asset;
            }
            return (T)asset;
        }

        internal static void Reset()
        {
            loaded.Clear();
        }

        static string FindFile(string path, string extension = null)
        {
            var dir = Path.GetDirectoryName(Path.Combine(root, path));
            if (!Directory.Exists(dir))
                return null;
            return Directory.GetFiles(dir, Path.GetFileName(path) + (extension ?? ".*")).OrderBy(f => f).FirstOrDefault();
        }

        static Object Create(Type type, string path)
        {
            if (type == typeof(TextAsset))
            {
                var file = FindFile(path);
                return file == null ? null : new TextAsset { bytes = File.ReadAllBytes(file) };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var file = FindFile(path, ".json");
                if (file == null)
                    return null;
                var concrete = type.IsAbstract ? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Single(t => type.IsAssignableFrom(t) && !t.IsAbstract) : type;
                var asset = Activator.CreateInstance(concrete, true);
                using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
                    Fill(asset, doc.RootElement);
                return (Object)asset;
            }
            if (type == typeof(GameObject))
                return new GameObject(Path.GetFileName(path), true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var prefab = Placeholder(new GameObject(Path.GetFileName(path), true), type, new Stack<Type>());
                var file = FindFile(path, ".json");
                if (file != null)
                    using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
                        Fill(prefab, doc.RootElement);
                return prefab;
            }
            return (Object)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// Adds the component and fills its null references with child parts, never looping back into a
        /// type already being filled.
        /// </summary>
        static Component Placeholder(GameObject go, Type type, Stack<Type> filling)
        {
            var component = go.AddComponent(type);
            filling.Push(type);
            foreach (var field in Engine.SerializedFields(type))
            {
                var fieldType = field.FieldType;
                if (field.GetValue(component) as Object != null || filling.Contains(fieldType))
                    continue;
                if (typeof(Object).IsAssignableFrom(fieldType) && !typeof(Component).IsAssignableFrom(fieldType)
                    && fieldType != typeof(GameObject) && !fieldType.IsAbstract)
                    field.SetValue(component, Activator.CreateInstance(fieldType, true));
                else if (fieldType == typeof(Rigidbody2D) || typeof(Collider2D).IsAssignableFrom(fieldType) && !fieldType.IsAbstract)
                    field.SetValue(component, go.GetComponent(fieldType) ?? go.AddComponent(fieldType));
                else if (fieldType == typeof(GameObject) || fieldType == typeof(Transform) || fieldType == typeof(RectTransform)
                    || typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract)
                {
                    var child = new GameObject(field.Name, true);
                    child.transform.SetParent(go.transform, false);
                    field.SetValue(component, fieldType == typeof(GameObject) ? child
                        : fieldType == typeof(Transform) ? child.transform
                        : Placeholder(child, fieldType, filling));
                }
            }
            filling.Pop();
            return component;
        }

        /// <summary>Sets each serialized field named in the JSON object, base classes' private fields too. On a prefab's
        /// component, a part that a field holds takes the values given under that field's name, "localPosition" places
        /// the component, and an engine component's name gives the object that component with its values.</summary>
        static void Fill(object target, JsonElement json)
        {
            foreach (var property in json.EnumerateObject())
            {
                var field = SerializedFields(target.GetType()).FirstOrDefault(f => f.Name == property.Name);
                var engineType = typeof(Component).Assembly.GetType("UnityEngine." + property.Name);
                if (field != null && field.GetValue(target) is Component part)
                    Fill(part, property.Value);
                else if (field != null)
                    field.SetValue(target, Convert(property.Value, field.FieldType));
                else if (target is Component placed && property.Name == "localPosition")
                    placed.transform.localPosition = (Vector3)Convert(property.Value, typeof(Vector3));
                else if (target is Component owner && engineType != null && typeof(Component).IsAssignableFrom(engineType))
                    Fill(owner.GetComponent(engineType) ?? owner.gameObject.AddComponent(engineType), property.Value);
            }
        }

        static object Convert(JsonElement json, Type type)
        {
            if (type == typeof(string))
                return json.GetString();
            if (type.IsEnum)
                return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
            if (type.IsPrimitive)
                return System.Convert.ChangeType(json.ValueKind == JsonValueKind.True || json.ValueKind == JsonValueKind.False ? json.GetBoolean() : json.GetDouble(), type);
            var value = Activator.CreateInstance(type, true);
            Fill(value, json);
            return value;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (; type != null && type != typeof(object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute), false))
                        yield return field;
        }
    }
}
