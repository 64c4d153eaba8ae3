// The hot-fix's and tools' state: the update's data files (the Lua hot-fix among them) and their data version.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        // The data version the update is at: empty, nothing to download.
        public string DataVersion = string.Empty;
        // The update's files by their bundle path (Data/luafix: the hot-fix script the start runs), as text.
        public Dictionary<string, string> UpdateFiles = new Dictionary<string, string>();
    }
}
