/*
 * Wraps Unity's PlayerPrefs so callers name a value by a LocalStorageType plus an optional tag
 * instead of a raw key. Save and Load choose the PlayerPrefs setter or getter from the name of T
 * and handle only int, string and float. HasKey builds its key the same way, while DeleteKey takes
 * a key that is already built. SaveToLocal makes PlayerPrefs write its pending changes to disk.
 */
using Destiny;
using System;
using UnityEngine;

/// <summary>
/// 本地存储
/// </summary>
public static class LocalStorage
{
    /// <summary>
    /// 保存数据在本地
    /// </summary>
    /// <typeparam name="T">仅限数据类型:String, Int, Float类型</typeparam>
    /// <param name="type">数据类型</param>
    /// <param name="value">存储值</param>
    /// <param name="tag">数据标识</param>
    /// <returns>保存是否成功</returns>
    public static bool Save<T>(LocalStorageType type, object value, string tag = "")
    {
        try
        {
            // Example: a type whose EnumToString text is X, with tag 7, gives the key X7; Load,
            // HasKey and every caller of DeleteKey must build the same string.
            string key = type.EnumToString() + tag;
            // A T other than Int32, String or Single matches no case, stores nothing and still
            // returns true; a value whose runtime type differs from T fails its cast, and the
            // catch turns that into false.
            switch (typeof(T).Name)
            {
                case "Int32":
                    PlayerPrefs.SetInt(key, (int)value);
                    break;

                case "String":
                    PlayerPrefs.SetString(key, (string)value);
                    break;

                case "Single":
                    PlayerPrefs.SetFloat(key, (float)value);
                    break;
            }

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 加载存储数据
    /// </summary>
    /// <typeparam name="T">仅限数据类型:String, Int, Float类型</typeparam>
    /// <param name="type">数据类型</param>
    /// <param name="tag">数据标识</param>
    /// <returns>返回存储的数据</returns>
    public static object Load<T>(LocalStorageType type, string tag = "")
    {
        string key = type.EnumToString() + tag;
        // A missing key returns default(T) boxed, which is 0 for int, 0f for float and null for
        // string, so a stored 0 looks the same as an absent key unless HasKey is checked.
        if (!PlayerPrefs.HasKey(key)) return default(T);

        switch (typeof(T).Name)
        {
            case "Int32":
                return PlayerPrefs.GetInt(key);

            case "String":
                return PlayerPrefs.GetString(key);

            case "Single":
                return PlayerPrefs.GetFloat(key);
        }

        return default(T);
    }

    /// <summary>
    /// 存储到本地
    /// </summary>
    public static void SaveToLocal()
    {
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 删除全部存储信息
    /// </summary>
    public static void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// 删除指定键的存储信息
    /// </summary>
    /// <param name="key">存储键</param>
    public static void DeleteKey(string key)
    {
        // Expects the full key, the type text plus tag as Save built it; a key that is not present
        // is ignored.
        if (!PlayerPrefs.HasKey(key)) return;
        PlayerPrefs.DeleteKey(key);
    }

    public static bool HasKey(LocalStorageType type, string tag = "")
    {
        string key = type.EnumToString() + tag;
        return PlayerPrefs.HasKey(key);
    }
}
