/*
 * Compares the resource version strings held in local storage with those in a server list, saves
 * new versions, and maps version keys to and from bundle list XML file names. NeedUpdate,
 * GetVersion and UpdateVersion all use the ResourceVersion storage slot keyed by the version key.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public static class VersionHelper
    {
        public static VersionUpdateInfo NeedUpdate(VersionData serverVersionData, string key)
        {
            var localVersion = (string)LocalStorage.Load<string>(LocalStorageType.ResourceVersion, key);
            var serverVersionInfo = serverVersionData.InfoList.Find(d => d.Key == key);

            // A key that is absent from the server list yields Unknown rather than a decision, and
            // an empty server value counts as nothing to update.
            if (serverVersionInfo == null)
                return VersionUpdateInfo.Unknown;

            var serverVersion = serverVersionInfo.Value;

            if (string.IsNullOrEmpty(serverVersion))
                return VersionUpdateInfo.NoNeed;

            // Any difference counts, not only a newer value: a local "2" against a server "1"
            // still returns Need.
            if (string.IsNullOrEmpty(localVersion) || localVersion != serverVersion)
                return VersionUpdateInfo.Need;

            return VersionUpdateInfo.NoNeed;
        }

        public static string GetVersion(string key)
        {
            var localVersion = (string)LocalStorage.Load<string>(LocalStorageType.ResourceVersion, key);
            return localVersion;
        }

        public static void UpdateVersion(string key, string version)
        {
            LocalStorage.Save<string>(LocalStorageType.ResourceVersion, version, key);
        }

        public static string GetLoadListXmlPath(string xmlKey)
        {
            string xmlStringKey = LocalCache.PatchUrl;
            string age = string.Empty;
            string path = "Andriod";

            if (xmlKey != GlobalVar.AllResourceVersionKey)
                age = "_" + xmlKey;

            // The format string reads only the suffix, giving "BundleList.xml" for the
            // all-resource key and "BundleList_ui.xml" for the key "ui".
            return string.Format("BundleList{2}.xml", xmlStringKey, path, age);
        }

        public static string GetXmlKeyByPath(string path)
        {
            var temp = path.Replace("BundleList", string.Empty).Replace(".xml", string.Empty);
            // The extension is removed first, so the all-resource file name "BundleList.xml"
            // is empty here.
            if (string.IsNullOrEmpty(temp))
                return GlobalVar.AllResourceVersionKey;
            // Drops the separator added by GetLoadListXmlPath, so "BundleList_ui.xml" gives back
            // "ui".
            return temp.Replace("_", string.Empty).Replace(".xml", string.Empty);
        }
    }
}
