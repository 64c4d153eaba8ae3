// Stands in for the engine's Component and Behaviour: the parts attached to a game object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return owner.CompareTag(tag);
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return owner.GetComponents<T>();
        }

        public Component[] GetComponents(Type type)
        {
            return owner.GetComponents(type);
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return owner.GetComponentInChildren(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            owner.GetComponentsInChildren(includeInactive, result);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return owner.GetComponentsInChildren(type, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return owner.GetComponentInParent<T>();
        }

        public Component GetComponentInParent(Type type)
        {
            return owner.GetComponentInParent(type);
        }

        public void SendMessage(string methodName)
        {
            owner.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            owner.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            owner.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            owner.SendMessage(methodName, null, options);
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            // Destroying the Transform here destroys its whole game object; Unity refuses to
            // destroy a Transform and logs an error instead.
            if (this is Transform)
            {
                owner.DestroyNow();
                return;
            }
            if (this is Behaviour behaviour)
                behaviour.DisableAndDestroy();
            owner.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool enabledSelf = true;

        // Engine state: Awake has run, OnEnable has run without an OnDisable since, Start has run.
        internal bool awoken, enableCalled, started;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value)
                    return;
                enabledSelf = value;
                if (!destroyed && owner != null && owner.activeInHierarchy && awoken)
                    UpdateEnabledState();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledSelf && !destroyed && owner != null && owner.activeInHierarchy && awoken; }
        }

        // Brings OnEnable/OnDisable in line with whether the behaviour is now enabled on an active object.
        internal void UpdateEnabledState()
        {
            bool shouldBeEnabled = enabledSelf && owner.activeInHierarchy && !destroyed;
            if (shouldBeEnabled && !enableCalled)
            {
                enableCalled = true;
                EngineHost.SendMessageToBehaviour(this, "OnEnable");
            }
            else if (!shouldBeEnabled && enableCalled)
            {
                enableCalled = false;
                EngineHost.SendMessageToBehaviour(this, "OnDisable");
            }
        }

        // Runs Awake once, the first time the behaviour is on an active object, then OnEnable.
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                EngineHost.SendMessageToBehaviour(this, "Awake");
            }
            if (!destroyed && owner.activeInHierarchy)
                UpdateEnabledState();
        }

        internal void Deactivate()
        {
            if (enableCalled)
            {
                enableCalled = false;
                EngineHost.SendMessageToBehaviour(this, "OnDisable");
            }
            if (this is MonoBehaviour monoBehaviour)
                monoBehaviour.StopAllCoroutines();
        }

        internal void DisableAndDestroy()
        {
            Deactivate();
            if (awoken)
                EngineHost.SendMessageToBehaviour(this, "OnDestroy");
            if (this is MonoBehaviour monoBehaviour)
                monoBehaviour.CancelInvoke();
        }
    }
}
