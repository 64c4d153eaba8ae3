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
        const int MaximumDepth = 4;
        // How far below its prefab's root a placeholder child may stand: components added to placeholder children
        // later (a scroll view found on a placeholder by its centring child) make no endless line of children.
        const int MaximumGeneration = 4;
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
                        if (Cloner.IsSerialized(field) && field.GetValue(component) == null && !(placeholder && FilledByCode(field)))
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
                return placeholder && depth <= MaximumDepth && gameObject.placeholderGeneration < MaximumGeneration ? PlaceholderChild(type, name, gameObject) : null;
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
            child.placeholderGeneration = parent.placeholderGeneration + 1;
            child.transform.SetParentRaw(parent.transform);
            if (type == typeof(GameObject))
                return child;
            return child.GetComponent(type);
        }

        // Prefab path -> the component type that prefab carries, read from Prefabs.txt in the Resources folder
        // (lines "path<TAB>TypeName"). A prop's line (its type a collider: a wall, a chest) names every script the prop
        // carries: the prop, its copies and the children its line makes ("+Type") make up no other script, only the
        // engine's parts. "+Script" -> the fields its own code fills (lines "+Script<TAB>Field;Field").
        static Dictionary<string, string> prefabComponents;
        // Prefab path -> a third column "Field,List.Member=A;B,Field.Member=A,Button>Method,Field@Parent,+Type.Member=A;B,
        // /Path:Type.Member=A": reference fields the prefab leaves empty, lists it fills, a child's member it sets, clicks it
        // binds, children it nests, children carrying other components, a member of a component on a child at a path.
        static readonly Dictionary<string, string[]> prefabFields = new Dictionary<string, string[]>();
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Prefabs.txt's lines, read the first time a placeholder needs them.
        static Dictionary<string, string> PrefabList()
        {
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
            return prefabComponents;
        }

        // A script's field that its own code fills (a Prefabs.txt line "+Type<TAB>Field;Field"): the script is added by
        // the code, so no prefab fills the field, and the engine leaves it empty.
        static bool FilledByCode(FieldInfo field)
        {
            return PrefabList().TryGetValue("+" + field.DeclaringType.FullName, out string fields) && Array.IndexOf(fields.Split(';'), field.Name) >= 0;
        }

        // A new placeholder prefab for a path with no file, carrying the component that Prefabs.txt names for it.
        internal static GameObject NewPrefab(string path)
        {
            GameObject prefab = new GameObject(System.IO.Path.GetFileName(path), true);
            prefab.isPlaceholder = true;
            if (PrefabList().TryGetValue(path, out string typeName))
            {
                Type type = FindType(typeName);
                if (type != null)
                {
                    prefab.prop = typeof(Collider).IsAssignableFrom(type);
                    Component component = prefab.AddComponent(type);
                    foreach (string entry in prefabFields.GetValueOrDefault(path, Array.Empty<string>()))
                        if (entry.StartsWith("/") && entry.Contains('='))
                            SetChildMember(prefab, entry.Trim());
                        else if (entry.StartsWith("#") || entry.StartsWith("/"))
                            AddChild(prefab, entry.Trim());
                        else if (entry.StartsWith("+"))
                            AddChildren(prefab, entry.Substring(1));
                        else if (entry.Contains('>'))
                            BindClick(component, entry);
                        else if (entry.Contains('@'))
                            Nest(prefab, component, entry);
                        else if (entry.Contains('='))
                            AddListElements(prefab, component, entry);
                        else if (entry.Contains(':'))
                            SetMember(component, entry);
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

        // "ListField.Member=A;B": the prefab's list holds one placeholder child a value, its Member (a field or a property)
        // set to that value;
        // where Member is a delegate, each element's Member is bound to the list owner's method named A (the prefab's
        // event binding). "Field.Member=Type": the object in Field gets in Member an inactive placeholder child carrying
        // Type (a list's item template), or a plain value; "Field.Button.onClick=Method": the component Button on Field's
        // object calls, when clicked, the Method of the nearest part on the way that has one; "Animator.State=Method": the state's clip calls Method at its end ("A;B": its events in turn).
        // Leading "Part." names walk to a part's own fields first.
        static void AddListElements(GameObject prefab, Component component, string entry)
        {
            string[] names = entry.Split('=')[0].Trim().Split('.');
            string values = entry.Split('=')[1].Trim();
            object owner = component;
            object target = component;
            var chain = new List<object> { component };
            for (int i = 0; i < names.Length - 1; i++)
            {
                owner = target;
                FieldInfo step = target.GetType().GetField(names[i], InstanceFields);
                if (step == null && target is Transform parent && i == names.Length - 2)
                {
                    // "Holder.Part.Member=A;B": the transform holds one child a value, carrying Part with its Member set.
                    Type partType = FindType(names[i]);
                    FieldInfo partMember = partType.GetField(names[i + 1], InstanceFields);
                    foreach (string value in values.Split(';'))
                        partMember.SetValue(PlaceholderChild(partType, names[i] + value, parent.gameObject), Convert.ChangeType(value, partMember.FieldType));
                    return;
                }
                target = step == null ? ((Component)target).gameObject.GetComponent(FindType(names[i]))
                    : typeof(Component).IsAssignableFrom(step.FieldType) ? Holder((Component)target, new[] { names[i] }) : step.GetValue(target);
                chain.Insert(0, target);
            }
            if (target is Animator animator)
            {
                animator.stateEndEvents[names[names.Length - 1]] = values;
                return;
            }
            if (!(target is IList list))
            {
                FieldInfo field = target.GetType().GetField(names[names.Length - 1], InstanceFields);
                if (typeof(IList).IsAssignableFrom(field.FieldType))
                {
                    // An event list: one entry calling the method, made as the list's entry type makes it from a callback.
                    Type entryType = field.FieldType.GetGenericArguments()[0];
                    ConstructorInfo constructor = Array.Find(entryType.GetConstructors(), each => each.GetParameters().Length == 1 && typeof(Delegate).IsAssignableFrom(each.GetParameters()[0].ParameterType));
                    Type callback = constructor.GetParameters()[0].ParameterType;
                    object receiver = chain.Find(each => each.GetType().GetMethod(values) != null);
                    ((IList)field.GetValue(target)).Add(constructor.Invoke(new object[] { Delegate.CreateDelegate(callback, receiver, values) }));
                    return;
                }
                if (!typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(target, ValueOf(values, field.FieldType));
                    return;
                }
                if (field.GetValue(target) is Object filled)
                    Object.DestroyImmediate(filled is Component part ? part.gameObject : filled);
                GameObject template = (GameObject)PlaceholderChild(typeof(GameObject), names[names.Length - 1], prefab);
                Component carried = template.AddComponent(FindType(values));
                template.SetActive(false);
                field.SetValue(target, field.FieldType == typeof(GameObject) ? template : (object)carried);
                return;
            }
            Type elementType = target.GetType().GetGenericArguments()[0];
            if (!typeof(Object).IsAssignableFrom(elementType))
            {
                // "List.name=A;B" on a list of [Serializable] parts: one part a value, its references children of a child so named.
                foreach (string value in values.Split(';'))
                {
                    var holder = (GameObject)PlaceholderChild(typeof(GameObject), names[names.Length - 2] + value, ((Component)owner).gameObject);
                    object part = Cloner.NewInstance(elementType);
                    foreach (FieldInfo field in elementType.GetFields(InstanceFields))
                        if (Cloner.IsSerialized(field) && typeof(Object).IsAssignableFrom(field.FieldType))
                            field.SetValue(part, PlaceholderChild(field.FieldType, field.Name, holder));
                    list.Add(part);
                }
                return;
            }
            FieldInfo member = elementType.GetField(names[names.Length - 1], InstanceFields);
            PropertyInfo property = member == null ? elementType.GetProperty(names[names.Length - 1], InstanceFields) : null;
            Type memberType = member != null ? member.FieldType : property.PropertyType;
            if (typeof(Delegate).IsAssignableFrom(memberType))
            {
                foreach (object element in list)
                    member.SetValue(element, Delegate.CreateDelegate(member.FieldType, owner, values));
                return;
            }
            foreach (string value in values.Split(';'))
            {
                object element = PlaceholderChild(elementType, names[names.Length - 2] + value, ((Component)owner).gameObject);
                object memberValue = ValueOf(value, memberType);
                if (member != null)
                    member.SetValue(element, memberValue);
                else
                    property.SetValue(element, memberValue);
                list.Add(element);
            }
        }

        // "#Tag": the prefab's tag; "/Path/To/Child:Type#Tag": a child the prefab holds at that path (made along the way),
        // with that component and tag if given.
        static void AddChild(GameObject prefab, string entry)
        {
            string[] tagged = entry.Split('#');
            string[] typed = tagged[0].Split(':');
            GameObject target = prefab;
            foreach (string name in typed[0].Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform found = target.transform.Find(name);
                if ((object)found == null)
                {
                    found = new GameObject(name, prefab.isAsset).transform;
                    found.gameObject.isPlaceholder = true;
                    found.SetParentRaw(target.transform);
                }
                // One the code asked for before this entry was read is the prefab's own child.
                found.gameObject.standIn = false;
                target = found.gameObject;
            }
            if (typed.Length > 1)
                target.AddComponent(FindType(typed[1]));
            if (tagged.Length > 1)
                target.tag = tagged[1];
        }

        // "/Path:Type.Member=A": the component Type on the child at Path (made along the way) has in Member: where Member is a
        // delegate, the method A of the nearest part above the child that has it (the prefab's event binding); where it is
        // a list or an array, the children at the paths "/A:TypeA;/B" (game objects so listed stand hidden, as the objects a
        // tab shows do), carrying its element type; else the plain value A.
        static void SetChildMember(GameObject prefab, string entry)
        {
            string[] sides = entry.Split('=');
            int dot = sides[0].LastIndexOf('.');
            Component part = Child(prefab, sides[0].Substring(0, dot));
            FieldInfo field = part.GetType().GetField(sides[0].Substring(dot + 1).Trim(), InstanceFields);
            string value = sides[1].Trim();
            if (typeof(Delegate).IsAssignableFrom(field.FieldType))
            {
                for (Transform holder = part.transform.parent; holder != null; holder = holder.parent)
                {
                    Component receiver = Array.Find(holder.gameObject.GetComponents<Component>(), each => each.GetType().GetMethod(value) != null);
                    if (receiver != null)
                    {
                        field.SetValue(part, Delegate.CreateDelegate(field.FieldType, receiver, value));
                        return;
                    }
                }
                return;
            }
            if (!typeof(IList).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(part, ValueOf(value, field.FieldType));
                return;
            }
            Type elementType = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
            var elements = new List<object>();
            foreach (string path in value.Split(';'))
            {
                GameObject child = Child(prefab, path).gameObject;
                if (elementType == typeof(GameObject))
                    child.SetActive(false);
                elements.Add(elementType == typeof(GameObject) ? child : (object)child.GetComponent(elementType));
            }
            if (field.FieldType.IsArray)
            {
                Array array = Array.CreateInstance(elementType, elements.Count);
                for (int i = 0; i < elements.Count; i++)
                    array.SetValue(elements[i], i);
                field.SetValue(part, array);
            }
            else
                foreach (object element in elements)
                    ((IList)field.GetValue(part)).Add(element);
        }

        // The child at "/Path" (made along the way; "/" is the prefab itself), or the component Type on it for "/Path:Type".
        static Component Child(GameObject prefab, string path)
        {
            string[] typed = path.Split(':');
            AddChild(prefab, typed[0]);
            Transform child = typed[0] == "/" ? prefab.transform : prefab.transform.Find(typed[0].Trim('/'));
            return typed.Length > 1 ? child.gameObject.GetComponent(FindType(typed[1])) : child;
        }

        // "+Type" or "+Type.Member=A;B": the prefab holds a child carrying that component (one a value, its
        // Member set to that value).
        static void AddChildren(GameObject prefab, string entry)
        {
            string[] names = entry.Split('=')[0].Trim().Split('.');
            Type type = FindType(names[0]);
            foreach (string value in entry.Contains('=') ? entry.Split('=')[1].Split(';') : new[] { string.Empty })
            {
                object child = PlaceholderChild(type, names[0] + value, prefab);
                ((Component)child).gameObject.prop = prefab.prop;
                FieldInfo member = names.Length > 1 ? type.GetField(names[1], InstanceFields) : null;
                member?.SetValue(child, ValueOf(value, member.FieldType));
            }
        }

        // "Field>Method": a click on the object the field holds (or on a child of that name, where no field is) calls the
        // component's Method, through the UIButton's
        // onClick the prefab gives it.
        static void BindClick(Component component, string entry)
        {
            string[] names = entry.Split('>');
            FieldInfo field = component.GetType().GetField(names[0].Trim(), InstanceFields);
            object held = field != null ? field.GetValue(component) : PlaceholderChild(typeof(GameObject), names[0].Trim(), component.gameObject);
            GameObject target = held is Component part ? part.gameObject : (GameObject)held;
            Component button = target.GetComponent(FindType("UIButton"));
            IList onClick = (IList)button.GetType().GetField("onClick").GetValue(button);
            onClick.Add(Activator.CreateInstance(FindType("EventDelegate"), component, names[1].Trim()));
        }

        // "Field@Parent": the field's placeholder child (each of a list's) sits under a child of that name, which the prefab's code reaches
        // as its parent ("Part.Field@Parent": a field of the part that the prefab's field holds, nested in that part).
        static void Nest(GameObject prefab, Component component, string entry)
        {
            string[] names = entry.Split('@');
            string[] fieldNames = names[0].Trim().Split('.');
            component = Holder(component, fieldNames[..^1]);
            object held = component.GetType().GetField(fieldNames[^1], InstanceFields).GetValue(component);
            // A child of that name the prefab has already (one a field holds, as a grid of tabs) is the parent.
            Transform parent = component.transform.Find(names[1].Trim());
            if ((object)parent == null)
            {
                parent = new GameObject(names[1].Trim(), prefab.isAsset).transform;
                parent.gameObject.isPlaceholder = true;
                parent.SetParentRaw(component.transform);
            }
            // A list's elements (a group of tabs) all go under that child.
            foreach (object each in held is IList list ? list : new[] { held })
                (each is Component part ? part.gameObject : (GameObject)each).transform.SetParentRaw(parent);
        }

        // "Field.Member:Value": the member of the component the prefab's Field holds has the value the prefab gives it;
        // a reference member refers to the prefab at that path (as a list's item prefab does), or with "." to the prefab itself
        // (".Field": to the part its field holds).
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
            GameObject prefab = value == "." ? root.gameObject : value.StartsWith(".") ? Holder(root, value.Substring(1).Split('.')).gameObject
                : (GameObject)Resources.Load(value, typeof(GameObject));
            // A field of GameObject or of Object itself holds the prefab's game object.
            field.SetValue(component, field.FieldType.IsAssignableFrom(typeof(GameObject)) ? prefab : prefab.GetComponent(field.FieldType));
        }

        // The component the fields hold, each in the one before ("Field.Field2.*": its own reference fields filled too);
        // a placeholder child where a field was too deep to be filled; a name no field has, the component of that type on
        // the object ("Field.Type.Member:.Field": a script on the label the field holds).
        static Component Holder(Component component, string[] fieldNames)
        {
            foreach (string fieldName in fieldNames)
            {
                FieldInfo field = component.GetType().GetField(fieldName, InstanceFields);
                if (field == null)
                {
                    component = component.gameObject.GetComponent(FindType(fieldName));
                    continue;
                }
                if (field.GetValue(component) == null)
                    field.SetValue(component, PlaceholderChild(field.FieldType, fieldName, component.gameObject));
                component = (Component)field.GetValue(component);
            }
            return component;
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
        // A Prefabs.txt value as a field of the type takes it: an enum by its member's name.
        static object ValueOf(string value, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type);
        }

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
}
