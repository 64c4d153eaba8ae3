/*
 * Loads textures by path, from Resources when isEditor is set and otherwise from the
 * AssetBundleLoader instance. It also exposes a public Cache dictionary, which ClearCache empties
 * after destroying each texture immediately. GetTexture neither reads nor fills Cache.
 */
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public static class TextureLoadManager
{
    public static Dictionary<string, Texture2D> Cache = new Dictionary<string, Texture2D>();

    /// <param name="isEditor">没有进入游戏加载勾适用</param>
    public static Texture2D GetTexture(string path, bool isEditor = false)
    {
        if (isEditor)
            return Resources.Load(path) as Texture2D;
        else
            return AssetBundleLoader.getInstance().GetLoadGameObject(path) as Texture2D;
    }


    private static Object GetObject(string fileName)
    {
        return AssetBundleLoader.getInstance().GetLoadGameObject(fileName);
    }
    public static void ClearCache()
    {
        List<string> keyList = Cache.Keys.ToList();

        for (int i = 0; i < keyList.Count; i++)
        {
            Object.DestroyImmediate(Cache[keyList[i]]);
        }

        Cache.Clear();
    }
}
