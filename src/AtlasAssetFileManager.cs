/*
 * Loads a sprite-to-atlas name map once, from the asset bundle text Data/NewAtlasDict, and answers
 * lookups from it. The XML is read as Root, then group elements, then entries whose name and atlas
 * attributes become one dictionary pair.
 */
using Destiny;
using Destiny.Framework;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public static class AtlasAssetFileManager
{
    private static Dictionary<string, string> dictSpriteToAtlas;

    static AtlasAssetFileManager()
    {
    }

    private static bool hasLoad = false;

    public static void LoadFile()
    {
        // hasLoad is set before parsing, so repeated calls return at once and the XML is parsed
        // only once.
        if (hasLoad)
            return;

        hasLoad = true;

        if (dictSpriteToAtlas == null)
        {
            dictSpriteToAtlas = new Dictionary<string, string>();
        }
        Object o = AssetBundleLoader.getInstance().GetLoadGameObject("Data/NewAtlasDict");

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(o.ToString());

        var list = doc.SelectSingleNode("Root").ChildNodes;

        foreach (XmlElement xmNode in list)
        {
            foreach (XmlElement values in xmNode.ChildNodes)
            {
                CollectionHelper.Add(dictSpriteToAtlas, values.GetAttribute("name"), values.GetAttribute("atlas"));
            }
        }
    }

    public static string GetAtlasBySprite(string spriteName)
    {
        // Before LoadFile has run, and for any sprite not in the map, the result is string.Empty;
        // a null spriteName makes ContainsKey throw ArgumentNullException.
        if (dictSpriteToAtlas == null)
        {
            return string.Empty;
        }

        if (dictSpriteToAtlas.ContainsKey(spriteName))
        {
            return dictSpriteToAtlas[spriteName];
        }
        return string.Empty;
    }
}
