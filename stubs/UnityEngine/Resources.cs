// Stands in for the engine's Resources: assets read from the files under src/Resources, placeholders where there is none.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Loaded assets by path and kind, so that each asset loads once, as in the engine.
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string rootPath;

        // The Resources folder: EngineHost.ResourcesPath, else a Resources folder next to the program,
        // else src/Resources found by walking up from the program's folder.
        internal static string RootPath
        {
            get
            {
                if (EngineHost.ResourcesPath != null)
                    return EngineHost.ResourcesPath;
                if (rootPath == null)
                {
                    rootPath = Path.Combine(AppContext.BaseDirectory, "Resources");
                    for (DirectoryInfo each = new DirectoryInfo(AppContext.BaseDirectory); each != null; each = each.Parent)
                        if (Directory.Exists(Path.Combine(each.FullName, "src", "Resources")))
                        {
                            rootPath = Path.Combine(each.FullName, "src", "Resources");
                            break;
                        }
                }
                return rootPath;
            }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        // A text or bytes file becomes a TextAsset, an image a blank texture; a path with no file is a placeholder prefab
        // (or a blank asset of the kind asked for).
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object asset) && asset != null)
                return asset;
            asset = LoadFromFolder(RootPath, path, systemTypeInstance);
            if (asset != null)
                loaded[key] = asset;
            return asset;
        }

        // Loads the asset at the path (no extension) under the folder: the Resources folder, or an asset bundle's.
        internal static Object LoadFromFolder(string folder, string path, Type type)
        {
            string file = FindFile(folder, path);
            Object asset;
            if (file == null)
                asset = BlankAsset(type, path);
            else if (IsImage(file))
                asset = type.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D(2, 2) : type == typeof(Sprite) ? new Sprite() : null;
            else if (type.IsAssignableFrom(typeof(TextAsset)))
                asset = new TextAsset(File.ReadAllBytes(file));
            else
                asset = BlankAsset(type, path);
            if (asset != null)
                asset.name = Path.GetFileName(path);
            return asset;
        }

        static bool IsImage(string file)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            return extension == ".png" || extension == ".jpg" || extension == ".jpeg" || extension == ".tga";
        }

        // The file for a path without extension: .txt, .bytes, .json, .xml first, else any extension.
        static string FindFile(string folder, string path)
        {
            string full = Path.Combine(folder, path);
            foreach (string extension in new[] { ".txt", ".bytes", ".json", ".xml" })
                if (File.Exists(full + extension))
                    return full + extension;
            string directory = Path.GetDirectoryName(full);
            if (!Directory.Exists(directory))
                return null;
            foreach (string file in Directory.GetFiles(directory, Path.GetFileName(full) + ".*"))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(full))
                    return file;
            return null;
        }

        // What stands for an asset with no file: a placeholder prefab, or a blank asset of the kind asked for.
        static Object BlankAsset(Type type, string path)
        {
            if (type == typeof(Object) || type == typeof(GameObject))
                return Placeholders.NewPrefab(path);
            if (type == typeof(TextAsset))
                return null;
            if (typeof(Component).IsAssignableFrom(type))
                return Placeholders.NewPrefab(path).GetComponent(type);
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
                return null;
            return (Object)Activator.CreateInstance(type, true);
        }

        // Forgets the loaded assets; what the game still holds stays as it is.
        public static AsyncOperation UnloadUnusedAssets()
        {
            loaded.Clear();
            return new AsyncOperation { done = true };
        }

        // Every object of the type: the live ones, inactive included, and the loaded assets.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject gameObject in GameObject.live)
            {
                if (type.IsInstanceOfType(gameObject))
                    found.Add(gameObject);
                foreach (Component component in gameObject.components)
                    if (type.IsInstanceOfType(component))
                        found.Add(component);
            }
            foreach (Object asset in loaded.Values)
                if (type.IsInstanceOfType(asset) && !found.Contains(asset))
                    found.Add(asset);
            return found.ToArray();
        }

    }
}
