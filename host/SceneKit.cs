// The host's scene-building helpers: objects, components (with their [RequireComponent] parts),
// and Fill, which gives a component's still-unset scene references what the Unity scene would
// hold (placeholders), so each builder states only the references and values that matter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Kit
    {
        /// <summary>Project widgets with no outside references: made as placeholders like engine parts.</summary>
        static readonly HashSet<Type> widgets = new HashSet<Type>
        {
            typeof(ImageTextScripts), typeof(ChangeImgButton), typeof(ToggleButton), typeof(ChangeImageBt),
            typeof(SpineGauge), typeof(StarScripts), typeof(iTweenPath), typeof(ItemRanking), typeof(MyTextScripts),
        };
        /// <summary>Scene references left unset because no placeholder fits (a project script): "Type.field".</summary>
        public static readonly List<string> unset = new List<string>();

        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }
        public static GameObject Obj(string name, GameObject parent, bool active = true) { return Obj(name, parent == null ? null : parent.transform, active); }
        public static GameObject At(this GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); return go; }

        /// <summary>Adds a component and the parts its [RequireComponent] names, as the editor does.</summary>
        public static Component Add(GameObject go, Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && go.GetComponent(need) == null) Add(go, need);
            return go.AddComponent(t);
        }
        public static T Add<T>(this GameObject go) where T : Component { return (T)Add(go, typeof(T)); }
        /// <summary>A new object holding one script.</summary>
        public static T New<T>(string name, Transform parent = null, bool active = true) where T : Component { return Obj(name, parent, active).Add<T>(); }
        public static T New<T>(Transform parent = null) where T : Component { return New<T>(typeof(T).Name, parent); }

        public static Text Label(string name, Transform parent, string text = "") { var t = New<Text>(name, parent); t.text = text; return t; }
        public static List<Sprite> Sprites(string prefix, int n) { return Enumerable.Range(0, n).Select(i => new Sprite { name = prefix + i }).ToList(); }
        public static List<T> Many<T>(string prefix, Transform parent, int n) where T : Component
        {
            return Enumerable.Range(0, n).Select(i => Fill(New<T>(prefix + i, parent))).ToList();
        }

        /// <summary>Gives every unset serialized field of c what a scene would hold: "" for strings,
        /// empty lists and arrays, new [Serializable] values, named sprites / clips / materials, and a
        /// child placeholder object for GameObject, Transform and engine-component references.</summary>
        public static T Fill<T>(T c) where T : Component
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!f.IsPublic) continue;
                    object v = f.GetValue(c);
                    if (v is UnityEngine.Object o ? o != null : v != null) continue;
                    object made = Make(f.FieldType, f.Name, c.transform);
                    if (made != null) f.SetValue(c, made);
                    else if (typeof(Component).IsAssignableFrom(f.FieldType)) unset.Add(c.GetType().Name + "." + f.Name);
                }
            return c;
        }
        public static void FillAll(GameObject root)
        {
            foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true)) Fill(c);
        }

        static object Make(Type t, string name, Transform parent)
        {
            if (t == typeof(string)) return "";
            if (t == typeof(GameObject)) return Obj(name, parent);
            if (t == typeof(Transform)) return Obj(name, parent).transform;
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || t == typeof(RectTransform) || !(t.Namespace != null || widgets.Contains(t))) return null;
                var c = Add(Obj(name, parent), t);
                if (c is ImageTextScripts digits)
                {
                    digits.lst = Enumerable.Range(0, 6).Select(i => New<Image>("digit" + i, digits.transform)).ToList();
                    digits.lstSprite = Sprites("number_", 10);
                }
                if (widgets.Contains(t)) Fill(c);
                if (c is ChangeImgButton bt) bt.lbChange.gameObject.Add<Outline>();
                return c;
            }
            if (t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Material))
            {
                var o = (UnityEngine.Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t.IsClass && !typeof(UnityEngine.Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null)
                return Activator.CreateInstance(t);
            return null;
        }
    }
}
