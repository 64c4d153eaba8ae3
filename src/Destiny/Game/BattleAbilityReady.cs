using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The mark that shows an ability is getting ready: its ready effect plays on each target for
    /// the effect time, and the mark goes once the ready time is over.
    /// </summary>
    public class BattleAbilityReady : MonoBehaviour
    {
        public BattleActionInstance Instance;

        public List<MobController> Targets;

        public void SetData(float readyTime, BattleActionInstance instance, List<MobController> targets, string effectPath, float effectTime)
        {
            Instance = instance;
            Targets = targets;
            if (!string.IsNullOrEmpty(effectPath) && targets != null)
            {
                foreach (MobController target in targets)
                {
                    GameObject effect = AssetBundleLoader.getInstance().CreateGameObject(effectPath);
                    effect.transform.position = target.transform.position;
                    Destroy(effect, effectTime);
                }
            }
            Destroy(gameObject, readyTime);
        }
    }
}
