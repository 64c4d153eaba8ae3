/*
 * Static holder for the current source pack and its decoded global variables. Initialize must run
 * before GetVersion, which reads the stored pack.
 */
using System.Collections.Generic;

namespace Destiny.Framework
{
    public static class SourcePackCache
    {
        private static SourcePack _currentSourcePack = null;

        private static List<KeyValueString> _globalVar = null;

        public static void Initialize(SourcePack pack)
        {
            _currentSourcePack = pack;
            // Takes the first entry whose Type is "GlobalVar".
            SourceData sourceData = _currentSourcePack.SourceList.Find(s => s.Type == "GlobalVar");
            // If the pack has no such entry, _globalVar keeps its previous value, which is null
            // before any decode.
            if (sourceData != null)
            {
                _globalVar = SerializationHelper.Deserialize<List<KeyValueString>>(sourceData.Data);
            }
        }

        public static int GetVersion()
        {
            return _currentSourcePack.VersionOrder;
        }

        public static List<KeyValueString> GetGlobalVar()
        {
            return _globalVar;
        }
    }
}
