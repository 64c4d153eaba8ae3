// Stands in for the engine's serialized defaults and for prefabs that have no file (placeholder prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        // How deep placeholder children may make placeholder children of their own.
        const int MaximumDepth = 2;
        static int depth;

        // Gives an added script the values the engine's serializer gives it (empty strings, arrays and lists,
        // new [Serializable] objects) and, on a placeholder, a placeholder child for each empty reference to a game object,
        // transform or component.
        internal static void FillSerializedFields(Component component, bool placeholder)
        {
            if (component.GetType().Assembly == typeof(Object).Assembly)
                return;
            depth++;
            try
            {
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Cloner.IsSerialized(field) && field.GetValue(component) == null)
                        {
                            object value = DefaultValue(field.FieldType, field.Name, component.gameObject, placeholder);
                            if (value != null)
                                field.SetValue(component, value);
                        }
            }
            finally
            {
                depth--;
            }
        }

        static object DefaultValue(Type type, string name, GameObject gameObject, bool placeholder)
        {
            if (type == typeof(string))
                return "";
            if (type.IsArray && type.GetArrayRank() == 1)
                return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return Activator.CreateInstance(type);
            if (typeof(Object).IsAssignableFrom(type))
                return placeholder && depth <= MaximumDepth ? PlaceholderChild(type, name, gameObject) : null;
            if (type.IsClass && !type.IsAbstract && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
                return Cloner.NewInstance(type);
            return null;
        }

        // A placeholder child named after the field, answering for a game object, a transform or a component.
        static object PlaceholderChild(Type type, string name, GameObject parent)
        {
            bool component = typeof(Component).IsAssignableFrom(type) && !type.IsAbstract;
            if (type != typeof(GameObject) && !component)
                return null;
            GameObject child = new GameObject(name, parent.isAsset);
            child.isPlaceholder = true;
            child.transform.SetParentRaw(parent.transform);
            if (type == typeof(GameObject))
                return child;
            return child.GetComponent(type);
        }

        // Prefab path -> the component type that prefab carries, read from Prefabs.txt in the Resources folder
        // (lines "path<TAB>TypeName").
        static Dictionary<string, string> prefabComponents;
        // Prefab path -> a third column "Field,List.Member=A;B": reference fields the prefab leaves empty, lists it fills.
        static readonly Dictionary<string, string[]> prefabFields = new Dictionary<string, string[]>();
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // A new placeholder prefab for a path with no file, carrying the component that Prefabs.txt names for it.
        internal static GameObject NewPrefab(string path)
        {
            GameObject prefab = new GameObject(System.IO.Path.GetFileName(path), true);
            prefab.isPlaceholder = true;
            if (prefabComponents == null)
            {
                prefabComponents = new Dictionary<string, string>();
                string listPath = System.IO.Path.Combine(Resources.RootPath, "Prefabs.txt");
                if (System.IO.File.Exists(listPath))
                    foreach (string line in System.IO.File.ReadAllLines(listPath))
                    {
                        string[] parts = line.StartsWith("#") ? Array.Empty<string>() : line.Split('\t');
                        if (parts.Length >= 2)
                            prefabComponents[parts[0].Trim()] = parts[1].Trim();
                        if (parts.Length >= 3)
                            prefabFields[parts[0].Trim()] = parts[2].Split(',');
                    }
            }
            if (prefabComponents.TryGetValue(path, out string typeName))
            {
                Type type = FindType(typeName);
                if (type != null)
                {
                    Component component = prefab.AddComponent(type);
                    foreach (string entry in prefabFields.GetValueOrDefault(path, Array.Empty<string>()))
                        if (entry.Contains('='))
                            AddListElements(component, entry);
                        else if (entry.Contains(':'))
                            SetMember(component, entry);
                        else if (entry.EndsWith("()"))
                            AddButton(component, entry.Trim().TrimEnd('(', ')'));
                        else if (entry.EndsWith(".*"))
                            FillSerializedFields(Holder(component, entry.Trim().TrimEnd('*', '.').Split('.')), true);
                        else
                            LeaveEmpty(component, entry.Trim());
                }
                else
                    Debug.LogError("Prefabs.txt names a type that no loaded assembly has: " + typeName);
            }
            return prefab;
        }

        // "ListField.Member=A;B": the prefab's list holds one placeholder child a value, its Member set to that value.
        // "Field.ListField.Member=A;B": the list of the component that the prefab's Field holds.
        static void AddListElements(Component component, string entry)
        {
            string[] names = entry.Split('=')[0].Trim().Split('.');
            component = Holder(component, names[..^2]);
            string listName = names[names.Length - 2];
            FieldInfo listField = component.GetType().GetField(listName, InstanceFields);
            Type elementType = listField.FieldType.GetGenericArguments()[0];
            FieldInfo member = elementType.GetField(names[names.Length - 1], InstanceFields);
            IList list = (IList)listField.GetValue(component);
            foreach (string value in entry.Split('=')[1].Split(';'))
            {
                object element = PlaceholderChild(elementType, listName + value, component.gameObject);
                member.SetValue(element, member.FieldType.IsEnum ? Enum.Parse(member.FieldType, value) : Convert.ChangeType(value, member.FieldType));
                list.Add(element);
            }
        }

        // "Field.Member:Value": the member of the component the prefab's Field holds has the value the prefab gives it;
        // a reference member refers to the prefab at that path (as a list's item prefab does), or with "." to the prefab itself.
        static void SetMember(Component component, string entry)
        {
            Component root = component;
            string[] names = entry.Split(':')[0].Trim().Split('.');
            component = Holder(component, names[..^1]);
            FieldInfo field = component.GetType().GetField(names[names.Length - 1], InstanceFields);
            string value = entry.Split(':')[1].Trim();
            if (!typeof(Object).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(component, Convert.ChangeType(value, field.FieldType));
                return;
            }
            LeaveEmpty(component, field.Name);
            GameObject prefab = value == "." ? root.gameObject : (GameObject)Resources.Load(value, typeof(GameObject));
            field.SetValue(component, field.FieldType == typeof(GameObject) ? prefab : prefab.GetComponent(field.FieldType));
        }

        // The component the fields hold, each in the one before ("Field.Field2.*": its own reference fields filled too);
        // a placeholder child where a field was too deep to be filled.
        static Component Holder(Component component, string[] fieldNames)
        {
            foreach (string fieldName in fieldNames)
            {
                FieldInfo field = component.GetType().GetField(fieldName, InstanceFields);
                if (field.GetValue(component) == null)
                    field.SetValue(component, PlaceholderChild(field.FieldType, fieldName, component.gameObject));
                component = (Component)field.GetValue(component);
            }
            return component;
        }

        // "Method()": a button child of that name whose click calls the component's public Method, as the prefab binds it.
        static void AddButton(Component component, string methodName)
        {
            GameObject button = new GameObject(methodName, component.gameObject.isAsset);
            button.isPlaceholder = true;
            button.transform.SetParentRaw(component.transform);
            ButtonBinding binding = button.AddComponent<ButtonBinding>();
            binding.Target = component;
            binding.Method = methodName;
        }

        // The placeholder child filled in for the field goes: the prefab has nothing there.
        static void LeaveEmpty(Component component, string fieldName)
        {
            FieldInfo field = component.GetType().GetField(fieldName, InstanceFields);
            Object child = field.GetValue(component) as Object;
            Object.DestroyImmediate(child is Component part ? part.gameObject : child);
            field.SetValue(component, null);
        }

        // The type of that full name, or of that name in any namespace.
        static Type FindType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName) ?? Array.Find(assembly.GetTypes(), each => each.Name == typeName);
                if (type != null)
                    return type;
            }
            return null;
        }
    }

    // A button's binding that a prefab makes to a public method of its component (a click calls it, its optional
    // parameters left at their defaults).
    internal class ButtonBinding : MonoBehaviour
    {
        public Component Target;
        public string Method;

        void OnClick()
        {
            MethodInfo method = Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.Public);
            method.Invoke(Target, Array.ConvertAll(method.GetParameters(), parameter => parameter.DefaultValue));
        }
    }
}
