using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle map of the scene: its object, and the music each map plays.
    /// </summary>
    public class MapControl : MonoBehaviour
    {
        public GameObject MapObj;

        /// <summary>Plays the music the sound settings give the map's path; a map without one keeps what plays.</summary>
        public void PlayMapBGM(BattleMap map)
        {
            SoundConfigSource config = SourceCache<SoundConfigSource>.GetSource(1);
            if (map == null || config == null || config.BattleMapConfigList == null)
                return;
            BattleMapSoundConfig mapSound = config.BattleMapConfigList.Find(t => t.MapPath == map.MapPath);
            if (mapSound != null)
                SoundManager.Instance.PlayMusicUnique(mapSound.SoundID);
        }
    }
}
