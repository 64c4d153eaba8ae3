/*
 * Plain data record for one battle modifier: a trigger type plus additive and percentage values.
 */
using System;

namespace Destiny.Game
{
    public class BattleModifier
    {
        public int Type;
        public int Id;
        public BattleTriggerType TriggerType;
        public int Index;
        public int ValueIndex = 0;
        public float ValueAdd;
        public float ValuePercent;
        public float EffectID;
    }
}
