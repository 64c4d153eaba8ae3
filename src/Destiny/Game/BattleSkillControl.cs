using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that handles manual skill casting: while a skill plays, its effects
    /// are shown on the hero skill layer.
    /// </summary>
    public class BattleSkillControl : MonoBehaviour
    {
        public bool IsSkilling;

        // The effects made while the skill plays.
        readonly List<Transform> skillEffects = new List<Transform>();

        public void ChangeLayer(GameObject go)
        {
            AssetFactory.ChangeLayerWithChildren(go, Layer.HeroSkill);
        }

        public void AddEffect(Transform effect)
        {
            if (IsSkilling)
            {
                skillEffects.Add(effect);
            }
        }
    }
}
