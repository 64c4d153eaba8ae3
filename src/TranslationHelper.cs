/*
 * Keeps one shared key-to-text table that every lookup reads. Translate fills it on first use from
 * the bundled Data/common resource and returns the key itself when no entry exists.
 * ReloadTranslation replaces the table from the update path, and ResetLanguageText rewrites its
 * values in place.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

/// <summary>
/// 多语言翻译api
/// </summary>
public static class TranslationHelper
{

    private static Dictionary<string, string> _resourceTable;

    /// <summary>
    /// 多语言翻译
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>

    public static string Translate(this string str)
    {
        if (_resourceTable == null)
        {
            _resourceTable = new Dictionary<string, string>();
            TextAsset asset = Resources.Load("Data/common") as TextAsset;
            // If the asset is missing the empty table stays, so later calls skip loading and
            // return keys unchanged until ReloadTranslation runs.
            if (asset == null)
            {
                return str;
            }
            List<TranslationData> datalist = asset.bytes.Deserialize<List<TranslationData>>();
            for (int i = 0; i < datalist.Count; i++)
            {
                // Indexer assignment lets a duplicate key overwrite the earlier entry instead of
                // throwing.
                _resourceTable[datalist[i].Key] = datalist[i].Value;
            }
        }
        if (_resourceTable.ContainsKey(str))
        {
            return _resourceTable[str];
        }
        return str;
    }

    public static string GetClientText(string str)
    {
        return Translate("Client_" + str);
    }


    /// <summary>
    /// 加载多语言配置文件
    /// </summary>
    /// <param name="fileName"></param>
    public static void ReloadTranslation(string fileName = "common")
    {

        // The old table is discarded first, so a missing file leaves an empty table rather than
        // the previous language.
        _resourceTable = new Dictionary<string, string>();
        byte[] bytes = UpdateManager.GetUpdateFileData("Data/"+fileName); //从“自动更新路径“加载资源

        if (bytes == null)
            return;

        List<TranslationData> datalist = bytes.Deserialize<List<TranslationData>>();

        for (int i = 0; i < datalist.Count; i++)
        {
            _resourceTable[datalist[i].Key] = datalist[i].Value;
        }

    }



    /// <summary>
    /// 重新设置默认配置为其他语言，
    /// </summary>
    /// <param name="cnToOther"></param>
    public static void ResetLanguageText(Dictionary<string, string> cnToOther)
    {
        if (_resourceTable == null)
            return;
        // Values are matched by their current text and replaced through a copied key list, so the
        // dictionary is not enumerated while it changes; texts absent from cnToOther keep their
        // value.
        var keylist = _resourceTable.Keys.ToList();
        for (int i = 0; i < keylist.Count; i++)
        {
            var cn = _resourceTable[keylist[i]];
            if (cnToOther.ContainsKey(cn))
            {
                _resourceTable[keylist[i]] = cnToOther[cn];
            }
        }
    }
}
