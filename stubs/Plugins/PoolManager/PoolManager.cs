// Stand-in for PoolManager (PathologicalGames.PoolManager): the pools of the scene, by name.
using System.Collections.Generic;

namespace PathologicalGames
{
    public static class PoolManager
    {
        /// <summary>Each SpawnPool adds itself here when it wakes and leaves when it is destroyed.</summary>
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }
}
