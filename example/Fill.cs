// The engine's part of loading a scene: what Unity's deserializer gives every script field, and blank
// placeholders for art and objects that the scene would hold but this start does not build by hand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

namespace Example
{
    public static class Fill
    {
        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
            }
        }

        /// <summary>What Unity's deserializer leaves in a script's fields: "" for strings, empty arrays and lists,
        /// new UnityEvents and [Serializable] classes. With blanks, also a blank object for each unset engine-object field.</summary>
        public static T Defaults<T>(T c, bool blanks = false) where T : Component
        {
            foreach (var f in Fields(c.GetType()))
            {
                var v = f.GetValue(c);
                if (v is Object o && o != null) continue;
                if (v != null && !(v is Object)) { if (IsEvent(v.GetType()) || IsSerializableClass(f.FieldType)) FillPlain(v, 0); continue; }
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (typeof(Object).IsAssignableFrom(t)) { if (blanks && f.DeclaringType.Assembly != typeof(Object).Assembly && t.Assembly == typeof(Object).Assembly && !f.Name.StartsWith("current", StringComparison.OrdinalIgnoreCase)) f.SetValue(c, Blank(c.transform, f.Name, t)); }
                else if (IsEvent(t) || IsSerializableClass(t)) { var n = Activator.CreateInstance(t, true); FillPlain(n, 0); f.SetValue(c, n); }
            }
            return c;
        }

        static bool IsEvent(Type t) { for (; t != null; t = t.BaseType) if (t.Namespace == "UnityEngine.Events") return true; return false; }

        static bool IsSerializableClass(Type t) => t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        static void FillPlain(object o, int depth)
        {
            if (depth > 3) return;
            foreach (var f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!Serialized(f) || f.GetValue(o) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsEvent(t) || IsSerializableClass(t)) { var n = Activator.CreateInstance(t, true); FillPlain(n, depth + 1); f.SetValue(o, n); }
            }
        }

        /// <summary>A blank stand-in for missing art or an object the start does not build: named after the field.
        /// GameObjects whose name says they are a panel start hidden, as such panels do in a scene.</summary>
        public static Object Blank(Transform parent, string name, Type t)
        {
            if (t == typeof(GameObject))
            {
                var g = new GameObject(name);
                g.transform.SetParent(parent, false);
                if (name.IndexOf("panel", StringComparison.OrdinalIgnoreCase) >= 0) g.SetActive(false);
                return g;
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
                var g = new GameObject(name);
                g.transform.SetParent(parent, false);
                return t == typeof(Transform) ? g.transform : g.AddComponent(t);
            }
            if (t.IsAbstract) return null;
            try { var o = (Object)Activator.CreateInstance(t, true); o.name = name; return o; }
            catch (MissingMethodException) { return null; }
        }
    }
}
