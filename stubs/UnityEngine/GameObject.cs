// Stands in for the engine's GameObject: a node of the scene with its components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every game object of the running scenes (not assets), in creation order.
        internal static readonly List<GameObject> live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        readonly Transform ownTransform;
        bool activeSelfValue = true;
        string tagValue = "Untagged";
        // Kept when another scene loads (DontDestroyOnLoad).
        internal bool keptOnLoad;
        // A loaded asset (prefab) rather than an object of the scene: it runs no messages.
        internal bool isAsset;
        // A prefab with no file, or a copy of one: it answers GetComponent by adding the component.
        internal bool isPlaceholder;
        // How many placeholder children stand between it and its prefab's root (0 for the root).
        internal int placeholderGeneration;
        // A prop's prefab (its Prefabs.txt line names a collider) or a child its line makes, or a copy: it makes up no script.
        internal bool prop;
        // Made up by a placeholder when the code asked for a child of that name (Transform.Find).
        internal bool standIn;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type type in components)
                AddComponent(type);
        }

        internal GameObject(string name, bool isAsset)
        {
            this.name = name;
            this.isAsset = isAsset;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            if (!isAsset)
                live.Add(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any value is kept here; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public string tag
        {
            get { return tagValue; }
            // Any string is stored here; Unity throws when the tag is not defined in the project.
            set { tagValue = value; }
        }

        public bool CompareTag(string tag)
        {
            // A plain string compare, so an undefined tag just gives false; Unity logs an error
            // for it.
            return tagValue == tag;
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed)
                    return false;
                for (Transform each = ownTransform; each != null; each = each.parentTransform)
                    if (!each.owner.activeSelfValue)
                        return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
                return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (activeInHierarchy != wasActive)
                HierarchyActiveChanged(!wasActive);
        }

        // Sends Awake/OnEnable or OnDisable to the behaviours of this object and of its children that follow it.
        internal void HierarchyActiveChanged(bool nowActive)
        {
            foreach (Component component in components.ToArray())
                if (component is Behaviour behaviour && !behaviour.destroyed)
                {
                    if (nowActive)
                        behaviour.Activate();
                    else
                        behaviour.Deactivate();
                    if (destroyed || activeInHierarchy != nowActive)
                        return;
                }
            foreach (Transform child in ownTransform.children.ToArray())
                if (child.owner.activeSelfValue && !child.destroyed)
                    child.owner.HierarchyActiveChanged(nowActive);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                    if (required != null && FindComponent(required) == null)
                        AddComponent(required);
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.owner = this;
            components.Add(component);
            Placeholders.FillSerializedFields(component, isPlaceholder);
            if (component is Behaviour behaviour && activeInHierarchy)
                behaviour.Activate();
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component FindComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component) && !component.destroyed)
                    return component;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component found = FindComponent(type);
            // Unity's GetComponent never adds anything; here a placeholder adds a missing type if
            // it is a concrete component, and a prop adds only engine types from the assembly of
            // Object, so an interface or abstract type still gives null.
            if (found == null && isPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                && !(prop && type.Assembly != typeof(Object).Assembly))
                found = AddComponent(type);
            // A prefab's animator has a controller with its clips; the placeholder's holds one blank clip, Idle.
            if (found is Animator animator && animator.runtimeAnimatorController == null && isPlaceholder)
                animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "Idle" } } };
            return found;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type type)
        {
            return components.FindAll(component => type.IsInstanceOfType(component) && !component.destroyed).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return Array.ConvertAll(GetComponents(typeof(T)), component => (T)(object)component);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        // On a placeholder that has none, the component is added to the object itself.
        Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component[] found = GetComponentsInChildren(type, includeInactive);
            // Unity returns null when nothing is found; a placeholder here adds the component to
            // itself through GetComponent.
            return found.Length > 0 ? found[0] : isPlaceholder ? GetComponent(type) : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), component => (T)(object)component);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        // This object's components and its children's, depth first; inactive ones only when asked.
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset)
                return;
            found.AddRange(GetComponents(type));
            foreach (Transform child in ownTransform.children)
                if (!child.destroyed && (includeInactive || child.owner.activeSelfValue))
                    child.owner.CollectInChildren(type, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform each = ownTransform; each != null; each = each.parentTransform)
                if (each.owner.activeInHierarchy || isAsset)
                {
                    Component found = each.owner.FindComponent(type);
                    if (found != null)
                        return found;
                }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Calls the method on every script of this object that has it.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // Scripts are called here even when the object is inactive; Unity sends no message to
            // an inactive object.
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                    received |= EngineHost.CallMethod(behaviour, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // The active game object of that name, or at that path ("Root/Child").
        public static GameObject Find(string name)
        {
            if (name == null)
                return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject gameObject in live.ToArray())
            {
                if (gameObject.destroyed || !gameObject.activeInHierarchy || gameObject.name != first)
                    continue;
                if (name.StartsWith("/") && gameObject.ownTransform.parentTransform != null)
                    continue;
                if (slash < 0)
                    return gameObject;
                Transform found = gameObject.ownTransform.Find(path.Substring(slash + 1));
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag just gives an empty array here; Unity throws for it.
            return live.FindAll(gameObject => !gameObject.destroyed && gameObject.activeInHierarchy && gameObject.tagValue == tag).ToArray();
        }

        // A primitive is drawn: it comes with its renderer.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject primitive = new GameObject(type.ToString());
            // Only a MeshRenderer is added; Unity's primitives also get a MeshFilter with the mesh
            // and a collider.
            primitive.AddComponent<MeshRenderer>();
            return primitive;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            if (activeInHierarchy)
                HierarchyActiveChanged(false);
            foreach (Transform child in ownTransform.children.ToArray())
                child.owner.DestroyNow();
            foreach (Component component in components.ToArray())
                if (component is Behaviour behaviour && !behaviour.destroyed)
                {
                    if (behaviour.awoken)
                        EngineHost.SendMessageToBehaviour(behaviour, "OnDestroy");
                    if (behaviour is MonoBehaviour monoBehaviour)
                        monoBehaviour.CancelInvoke();
                }
            ownTransform.SetParentRaw(null);
            foreach (Component component in components)
                component.destroyed = true;
            destroyed = true;
            live.Remove(this);
        }
    }
}
