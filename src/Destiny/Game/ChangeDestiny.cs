/*
 * Builds a DestinyData for a new stone from its StoneSource, with no cooldown and the caster's
 * current level. It then sends a DestinyReplace notification to Destiny2Control carrying the slot
 * index, the new data and the caster. No replacement happens in this method itself, and the
 * targets are ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
namespace Destiny.Game
{
    /// <summary>
    /// 转换神格,只对自己有效
    /// </summary>
    class ChangeDestiny
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int index = methodValues.GetInt(0, 0);
            int newStoneId = methodValues.GetInt(1, 0);

            // A stone ID of 0 returns without sending any notification.
            if (newStoneId == 0)
            {
                return new BattleEffectResult();
            }
            StoneSource Source = SourceCache<StoneSource>.GetSource(newStoneId);

            // ColorType is the rarity's enum value minus one, e.g. 3 gives 2, and the inner
            // cooldown starts at 0.
            DestinyData newDestinyData = new DestinyData
            {
                AbilityID = Source.AbilityID,
                ColorType = (int)Source.Rarity - 1,
                CoolDown = 0,//无CD
                ID = newStoneId,
                Icon = Source.Icon,
                isSpecial = Source.Type == StoneType.Special ? true : false,
                Level = instance.CasterUnit.MobModel.level,
                InnerCD = Source.InnerCD,
                CurrentInnerCD = 0,
                Chance = Source.GainEnergy,
                SoundID = Source.SoundID,
                EffectType = Source.EffectType
            };

            GameEvent replaceDestinyEvent = new GameEvent();
            // The event arguments are added in the order index, data, caster, which is the order
            // the receiver gets them.
            replaceDestinyEvent.addArgs(index);
            replaceDestinyEvent.addArgs(newDestinyData);
            replaceDestinyEvent.addArgs(instance.CasterUnit);

            ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyReplace, replaceDestinyEvent);

            return new BattleEffectResult();
        }
    }
}
