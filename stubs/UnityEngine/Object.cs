// Stands in for the engine's Object: the base of every engine object, with creation, copy and destruction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;
        readonly int instanceId = ++nextInstanceId;
        string objectName;

        // Set once the object is destroyed: from then on it compares equal to null.
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            if (other is Object otherObject)
                return this == otherObject;
            return other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool IsNull(Object value)
        {
            return (object)value == null || value.destroyed || value.IsBlankStandIn();
        }

        // A child that a placeholder made up when the code asked for it by name, and that nothing has used since (no
        // component, no child): the code's own "is it there yet" check finds nothing, as on a prefab that lacks it.
        internal bool IsBlankStandIn()
        {
            GameObject gameObject = this as GameObject ?? (this as Component)?.owner;
            return (object)gameObject != null && gameObject.standIn && gameObject.components.Count == 1 && gameObject.transform.childCount == 0;
        }

        public static bool operator ==(Object left, Object right)
        {
            bool leftNull = IsNull(left), rightNull = IsNull(right);
            if (leftNull || rightNull)
                return leftNull && rightNull;
            return ReferenceEquals(left, right);
        }

        public static bool operator !=(Object left, Object right)
        {
            return !(left == right);
        }

        public static implicit operator bool(Object value)
        {
            return !IsNull(value);
        }

        // A copy of an asset that is not a game object: its fields as they are.
        internal virtual Object CloneObject()
        {
            Object copy = (Object)MemberwiseClone();
            typeof(Object).GetField(nameof(instanceId), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(copy, ++nextInstanceId);
            return copy;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Instantiate(original, copy =>
            {
                copy.position = position;
                copy.rotation = rotation;
            });
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
                EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            DestroyImmediate(obj, false);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsNull(obj))
                obj.DestroyNow();
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        // Tears the object down at once; game objects and components do more.
        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            if (gameObject != null)
                gameObject.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // The live objects of the type on active game objects, in creation order.
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in GameObject.live.ToArray())
            {
                if (gameObject.destroyed || !gameObject.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(gameObject))
                    found.Add(gameObject);
                foreach (Component component in gameObject.components)
                    if (type.IsInstanceOfType(component))
                        found.Add(component);
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), found => (T)found);
        }
    }
}
