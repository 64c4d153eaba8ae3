/*
 * Extension helpers for Unity and NGUI interface code: pooled list items that are created once and
 * reused by index, refreshes that show or hide such lists, child destruction and activation, NGUI
 * layout refresh, cost label checks, color and enum text, and a clipboard read on Android.
 * CreateComponent builds on GetOrCreateNewComponent to instantiate missing items under a parent.
 * ReShow takes a per-index factory, such as a call to CreateComponent, then fills and shows one
 * item per data entry and hides the leftover items.
 */
using System.Collections.Generic;
using Destiny.Framework;
using System;
using UnityEngine;

public static class UnityHelper
{
    /// <summary>
    /// Returns the item at index when Get yields one; otherwise it creates one and appends it. Add
    /// puts the new item at the end, so it lands at index only when index equals Count: with 3
    /// items, index 3 fills slot 3.
    /// </summary>
    public static T GetOrCreateNewComponent<T>(this List<T> list, int index, Func<T> createAction)
        where T : MonoBehaviour
    {
        var item = list.Get(index);
        if (item == null)
        {
            item = createAction();
            list.Add(item);
        }
        return item;
    }

    /// <summary>
    /// 重新显示列表中的项
    /// 比如说，原先的列表中，有5项, type1
    /// 现在传入的数据，只有3项, type2
    /// 那么，前3项将会显示并填充传入的数据，
    /// 列表中第4, 第5项 将会被隐藏。
    /// </summary>
    public static void ReShow<T, Q>(this List<T> list, List<Q> dataList, Func<int, T> action, Action<T> completeFunc = null)
        where T : MonoBehaviour, IDataFill
    {
        // oldCount is captured before the loop, so items that the factory appends while filling
        // are not hidden afterwards.
        int oldCount = list.Count;
        int newCount = dataList.Count;
        int i = 0;
        for (i = 0; i < newCount; i++)
        {
            Q data = dataList[i];
            // The item comes from action, not from list, so the factory decides whether to reuse
            // an item or create one.
            T newItem = action(i);

            NGUITools.SetActive(newItem.gameObject, true);
            newItem.SetData(data);

            if (completeFunc != null)
                completeFunc(newItem);
        }
        if (i < oldCount)
        {
            for (; i < oldCount; i++)
            {
                var go = list[i].gameObject;
                NGUITools.SetActive(go, false);
            }
        }
    }

    /// <summary>
    /// Repositions both a UITable and a UIGrid when the object carries both.
    /// </summary>
    public static void RepositionUITable(this GameObject go)
    {
        var table = go.GetComponent<UITable>();
        var grid = go.GetComponent<UIGrid>();
        if (table != null)
        {
            table.repositionNow = true;
            table.Reposition();
        }
        if (grid != null)
        {
            grid.repositionNow = true;
            grid.Reposition();
        }
    }



    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount stays constant and the index loop
    /// reaches every child; only exclude itself survives.
    /// </summary>
    public static void RemoveAllChildren(this Transform transform, Transform exclude = null)
    {
        if (exclude == null)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject.Destroy(transform.GetChild(i).gameObject);
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i) != exclude)
                    GameObject.Destroy(transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// DestroyImmediate detaches the child at once, so index 0 is taken again until no children
    /// remain.
    /// </summary>
    public static void RemoveAllChildrenImmediate(this Transform transform)
    {
        while (transform.childCount > 0)
        {
            GameObject.DestroyImmediate(transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Deactivates direct children only; deeper descendants keep their own activeSelf.
    /// </summary>
    public static void HideAllChildren(this Transform transform)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// New items get zero local position and unit scale under tParent, while local rotation is
    /// reset on every call, reused items included.
    /// </summary>
    public static T CreateComponent<T>(this List<T> list, int index, string path, Transform tParent)
        where T : MonoBehaviour
    {
        var item = list.GetOrCreateNewComponent(index, () =>
        {
            var obj = AssetBundleLoader.getInstance().CreateGameObject(path);
            obj.transform.parent = tParent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            return obj.GetComponent<T>();
        });

        item.transform.localRotation = Quaternion.Euler(Vector3.zero);

        return item;
    }

    /// <summary>
    /// Same as the path-based overload, but clones sourceObj with Instantiate.
    /// </summary>
    public static T CreateComponent<T>(this List<T> list, int index, UnityEngine.Object sourceObj, Transform tParent)
        where T : MonoBehaviour
    {
        var item = list.GetOrCreateNewComponent(index, () =>
        {
            var obj = UnityEngine.Object.Instantiate(sourceObj, Vector3.zero, Quaternion.identity) as GameObject;
            obj.transform.parent = tParent;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            return obj.GetComponent<T>();
        });
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }

    public static T CreateContent<T>(this MonoBehaviour mono, string path, Transform tParent) where T : MonoBehaviour
    {
        var obj = AssetBundleLoader.getInstance().CreateGameObject(path);
        obj.transform.parent = tParent;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        return obj.GetComponent<T>();
    }

    /// <summary>
    /// Calls SetActive only when the state actually changes; the GameObject overload does the same
    /// through NGUITools.SetActive.
    /// </summary>
    public static void SetGOActive(this MonoBehaviour go, bool isActive)
    {
        if (go == null) { return; }
        if (isActive)
        {
            if (!go.gameObject.activeSelf)
                go.gameObject.SetActive(isActive);
        }
        else
        {
            if (go.gameObject.activeSelf)
                go.gameObject.SetActive(isActive);
        }
    }
    public static void SetGOActive(this GameObject go, bool isActive)
    {
        if (go == null) { return; }
        if (isActive)
        {
            if (!go.activeSelf)
                NGUITools.SetActive(go, isActive);
        }
        else
        {
            if (go.activeSelf)
                NGUITools.SetActive(go, isActive);
        }
    }

    public static void CheckValue(this UILabel label, int needValue, int actualValue, bool changeColor = true, bool topDepth = true)
    {
        // Adds CostValueCheck on first use and reuses it on later calls.
        var check = label.GetComponent<CostValueCheck>();
        if (check == null)
        {
            check = label.gameObject.AddComponent<CostValueCheck>();
        }
        check.Check(needValue, actualValue, changeColor, topDepth);
    }

    /// <summary>
    /// NGUIMath.ColorToInt packs RGBA with red in the high byte; shifting right 8 drops alpha, and
    /// the mask keeps the 24 RGB bits for the hex string.
    /// </summary>
    public static string EncodeColor(this Color c)
    {
        int i = (NGUIMath.ColorToInt(c) >> 8) & 0xffffff;
        return NGUIMath.DecimalToHex24(i);
    }

    /// <summary>
    /// Returns null when the value is not a named member of T.
    /// </summary>
    public static string EnumToString<T>(this T type)
    {
        return Enum.GetName(typeof(T), type);
    }

    public static void copyTextToClipboard(String text)
    {
    }

    /// <summary>
    /// Reads the clipboard through a Java helper object reached via AndroidJavaClass, then clears
    /// Unity's systemCopyBuffer before returning the text.
    /// </summary>
    public static string getTextFromClipboard()
    {
        String text = string.Empty;
        AndroidJavaClass jsTools = new AndroidJavaClass("com.midatia.destiny.GameTools");
        AndroidJavaObject javaTools = jsTools.GetStatic<AndroidJavaObject>("Instance");
        text = javaTools.Call<String>("getTextFromClipboard");
        GUIUtility.systemCopyBuffer = string.Empty;
        return text;
    }

    /// <summary>
    /// Shows or hides the component's object.
    /// </summary>
    public static void SetActive(this MonoBehaviour component, bool isActive)
    {
        // Forwards to SetGOActive, so null components and unchanged states are skipped.
        SetGOActive(component, isActive);
    }
}
