// Stands in for the engine's object copying (Instantiate): a deep copy of a hierarchy with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        // Returned by CopyValue for values the engine does not serialize: the copy keeps its own.
        static readonly object NotSerialized = new object();

        // Copies the object (a game object with all its children, or a component with its game object),
        // puts it where the original is or where the place action says, then wakes it.
        internal static Object Instantiate(Object original, Action<Transform> place)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                return original.CloneObject();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component component && !(component is Transform))
                    CopyFields(component, (Component)pair.Value, map);
            Transform.MarkAsset(copy, false);
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            place?.Invoke(copy.transform);
            if (copy.activeInHierarchy)
                copy.HierarchyActiveChanged(true);
            return map[original];
        }

        // Builds the copy as an asset first, so that no message runs before every field is in place.
        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, true);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.isPlaceholder = source.isPlaceholder;
            copy.placeholderGeneration = source.placeholderGeneration;
            copy.prop = source.prop;
            if (!source.activeSelf)
                copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocalPlace(source.transform);
            foreach (Component component in source.components)
                if (!(component is Transform) && !component.destroyed)
                {
                    Component copied = (Component)Activator.CreateInstance(component.GetType(), true);
                    copied.owner = copy;
                    copy.components.Add(copied);
                    if (component is Behaviour behaviour)
                        ((Behaviour)copied).enabled = behaviour.enabled;
                    map[component] = copied;
                }
            foreach (Transform child in source.transform.children)
                if (!child.destroyed)
                    CopyHierarchy(child.owner, map).transform.SetParentRaw(copy.transform);
            return copy;
        }

        // Copies the serialized fields (all fields of engine components), pointing references inside the copy to the copy.
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !IsSerialized(field))
                        continue;
                    object value = CopyValue(field.GetValue(source), map, 0, field.IsDefined(typeof(SerializeField), false));
                    if (value == NotSerialized)
                    {
                        if (!engineType)
                            continue;
                        value = field.GetValue(source);
                    }
                    field.SetValue(target, value);
                }
            }
        }

        // Public fields and [SerializeField] ones, not static, readonly or [NonSerialized].
        internal static bool IsSerialized(FieldInfo field)
        {
            if (field.IsInitOnly || field.IsStatic || field.IsDefined(typeof(NonSerializedAttribute), false))
                return false;
            return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
        }

        // A new object of the type, through its parameterless constructor where it has one.
        internal static object NewInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth, bool persistent = false)
        {
            if (value == null)
                return null;
            if (value is Object reference)
                return map.TryGetValue(reference, out Object mapped) ? mapped : reference;
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || type.IsValueType)
                return value;
            // An event binding to a method of a component inside the copy points to the copy's component: a serialized
            // one always, any other only from a prefab (where it stands for the prefab's binding).
            if (value is Delegate binding && binding.Target is Component target && (persistent || target.gameObject.isAsset) && map.TryGetValue(target, out Object copiedTarget))
                return Delegate.CreateDelegate(type, copiedTarget, binding.Method);
            if (value is Delegate && persistent)
                return value;
            if (depth > 7)
                return NotSerialized;
            if (value is Array array && array.Rank == 1)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int index = 0; index < array.Length; index++)
                {
                    object element = CopyValue(array.GetValue(index), map, depth + 1, persistent);
                    copy.SetValue(element == NotSerialized ? null : element, index);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    object copied = CopyValue(element, map, depth + 1, persistent);
                    copy.Add(copied == NotSerialized ? null : copied);
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !type.IsGenericType)
            {
                object copy = NewInstance(type);
                for (Type each = type; each != null && each != typeof(object); each = each.BaseType)
                    foreach (FieldInfo field in each.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (IsSerialized(field))
                        {
                            object copied = CopyValue(field.GetValue(value), map, depth + 1, field.IsDefined(typeof(SerializeField), false));
                            field.SetValue(copy, copied == NotSerialized ? null : copied);
                        }
                return copy;
            }
            return NotSerialized;
        }
    }
}
