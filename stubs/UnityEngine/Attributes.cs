// Stand-ins for the Unity engine's inspector and serialization attributes; they only mark fields here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped here; in Unity it places the script under that path in the
        /// editor's Add Component menu.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>AddComponent adds the required components first, where they are missing.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type[] types;

        public RequireComponent(Type type)
        {
            types = new[] { type };
        }

        public RequireComponent(Type type, Type type2)
        {
            types = new[] { type, type2 };
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message)
            : base(message)
        {
        }
    }
}
