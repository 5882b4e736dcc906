// Small helpers the scene builders use to make objects, buttons and texts the way a scene file would hold them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static class B
    {
        public static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = null)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            if (tag != null) g.tag = tag;
            if (!active) g.SetActive(false);
            return g;
        }
        public static GameObject Obj(string name, GameObject parent, bool active = true, string tag = null) => Obj(name, parent?.transform, active, tag);

        public static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();
        public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component => Obj(name, parent, active).AddComponent<T>();

        /// <summary>A button whose onClick the scene wires to the script method it calls.</summary>
        public static Button Btn(string name, GameObject parent, UnityAction onClick = null, bool active = true)
        {
            var g = Obj(name, parent, active);
            g.AddComponent<Image>();
            var b = g.AddComponent<Button>();
            if (onClick != null) b.onClick.AddPersistentListener(onClick);
            return b;
        }
        public static Text Txt(string name, GameObject parent, string text = "", bool active = true)
        {
            var t = Obj(name, parent, active).AddComponent<Text>();
            t.text = text;
            return t;
        }
        public static Image Img(string name, GameObject parent, bool active = true) => Obj(name, parent, active).AddComponent<Image>();

        public static Transform At(string name, GameObject parent, float x, float y, float z)
        {
            var t = Obj(name, parent).transform;
            t.position = new Vector3(x, y, z);
            return t;
        }

        /// <summary>A trigger volume at a world position, which `enter NAME` walks into.</summary>
        public static GameObject Trigger(string name, GameObject parent, Vector3 position, bool active = true)
        {
            var g = Obj(name, parent, active);
            g.transform.position = position;
            g.AddComponent<BoxCollider>().isTrigger = true;
            return g;
        }

        /// <summary>An EasyTween on the object, animating that object itself.</summary>
        public static EasyTween Tween(GameObject g) => g.GetComponent<EasyTween>() ?? g.AddComponent<EasyTween>();

        /// <summary>Fills every script field the builder left unset as Unity's deserializer would; the scripts
        /// named also get blank objects for their unset engine-object fields (missing art, objects not built here).</summary>
        public static void FinishScene(params Component[] withBlanks)
        {
            foreach (var c in withBlanks) Fill.Defaults(c, true);
            var done = new System.Collections.Generic.HashSet<Component>();
            for (int pass = 0; pass < 6; pass++)
            {
                var todo = Host.AllObjects().SelectMany(g => g.GetComponents<Component>()).Where(c => !(c is Transform) && !done.Contains(c)).ToArray();
                if (todo.Length == 0) break;
                foreach (var c in todo) { done.Add(c); Fill.Defaults(c); }
            }
        }
    }
}
