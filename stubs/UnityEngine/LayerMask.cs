// Stands in for the engine's layers: LayerMask and the project's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        // The engine's built-in layers; a project layer gets the next free number the first time it is named.
        static readonly List<string> layerNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask layerMask) { return layerMask.mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask layerMask = new LayerMask(); layerMask.mask = intVal; return layerMask; }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (layerNames)
            {
                int layer = layerNames.IndexOf(layerName);
                if (layer >= 0) return layer;
                if (layerNames.Count >= 32) return -1;
                layerNames.Add(layerName);
                return layerNames.Count - 1;
            }
        }

    }
}
