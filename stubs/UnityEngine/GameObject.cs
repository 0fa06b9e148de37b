// Stand-in for the Unity engine (UnityEngine.GameObject): components, activation, tags and layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keep, asset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, typeof(Transform)) { }
        /// <summary>A RectTransform among the types becomes the object's transform, as for UI objects.</summary>
        public GameObject(string name, params Type[] types) : this(name, types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform))
        {
            foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = (Transform)AddComponentRaw(transformType);
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        /// <summary>A prefab (an asset, not in the scene) gets no lifecycle until it is instantiated.</summary>
        internal bool IsAsset { get { return transform.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfValue == value) return;
            activeSelfValue = value;
            Engine.Activate(this);
        }
        public bool CompareTag(string t) { return tag == t; }

        internal Component AddComponentRaw(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.behaviours.Add(mb);
            return c;
        }
        public Component AddComponent(Type t)
        {
            Component c = AddComponentRaw(t);
            Engine.Activate(this);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return transform.Subtree().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            // Only the whole name is matched, so a path such as "Canvas/Panel", which Unity's Find
            // resolves through the hierarchy, finds nothing here.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.IsAsset);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Tags are free strings here, so an undefined tag gives null, unlike Unity, which
            // throws for a tag not defined in the project.
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && !g.IsAsset);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (GameObject g in transform.Subtree().Reverse().ToList())
            {
                foreach (Component c in g.components.ToList()) c.DestroyNow();
                g.destroyed = true;
                Engine.objects.Remove(g);
            }
            transform.SetParent(null, false);
        }
    }
}
