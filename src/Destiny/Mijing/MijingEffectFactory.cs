/*
 * Spawns a particle effect at a world position under the secret-realm root prefab, and sets its
 * auto-destruct component to destroy the effect rather than deactivate it.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny.Core;

namespace Destiny.Mijing
{
    public class MijingEffectFactory
    {
        public static GameObject CreateEffect(string path, Vector3 pos, float durationTime = 1f)
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject(path);
            go.transform.parent = MijingCache.Instance.MijingPrefab.transform;
            go.transform.position = pos;
            CFX_AutoDestructShuriken CFX = go.GetComponent<CFX_AutoDestructShuriken>();
            CFX.OnlyDeactivate = false;
            // Seconds become whole turns, and the int cast truncates, so a very short duration can
            // round down to zero turns.
            CFX.LastTurn = (int)(durationTime * Destiny.Game.TurnManager.TurnPerSeconds);

            return go;
        }
    }
}
