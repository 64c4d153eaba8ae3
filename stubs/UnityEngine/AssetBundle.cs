// Stands in for the engine's asset bundles: a bundle answers for its assets as Resources does for the same paths.
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        // Name of the manifest asset every manifest bundle carries.
        const string ManifestName = "AssetBundleManifest";

        // Null when there is no such file, as in the engine.
        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        // An asset name is a project path ("Assets/Resources/UI/X.prefab") or a short name; it loads as from Resources.
        public Object LoadAsset(string name, Type type)
        {
            if (name == ManifestName)
                return new AssetBundleManifest { name = name };
            string path = name.Replace('\\', '/');
            int resources = path.IndexOf("Resources/", StringComparison.OrdinalIgnoreCase);
            if (resources >= 0)
                path = path.Substring(resources + "Resources/".Length);
            if (Path.HasExtension(path))
                path = path.Substring(0, path.Length - Path.GetExtension(path).Length);
            return Resources.Load(path, type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    // The dependencies between bundles; nothing here asks for them.
    public class AssetBundleManifest : Object
    {
    }
}
