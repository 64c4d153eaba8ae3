/*
 * Holds per-battle bonuses for destiny abilities, with at most one entry per DestinyEnhanceType.
 * Init creates or empties the table, Add accumulates values into it, and GetValue returns the
 * bonus that applies to a given action. Every member is static, so Init must run before Add or
 * GetValue.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

public class DestinyAbilityEnhanceManager
{

    static Dictionary<DestinyEnhanceType, DestinyEnhanceModel> dicEnhance;

    public DestinyAbilityEnhanceManager()
    {
        
    }
    public static void Init()
    {
        if (dicEnhance == null)
        {
            dicEnhance = new Dictionary<DestinyEnhanceType, DestinyEnhanceModel>();
        }
        else
        {
            dicEnhance.Clear();
        }
    }
    /// <summary>
    /// 使用能力加强
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public static void Add(DestinyEnhanceType type, float value, AbilityEffectType effectType, DamageType damageType)
    {
        // Only values with the stored effect type are summed, and damageType is taken from the
        // first Add alone. Example: Add(T, 5, E) then Add(T, 3, E) stores 8, and a later Add(T, 2,
        // F) is dropped.
        if (dicEnhance.ContainsKey(type))
        {
            if (dicEnhance[type].EffectType == effectType)
            {
                       dicEnhance[type].Value += value;
            }
     
        }
        else
        {
            DestinyEnhanceModel model = new DestinyEnhanceModel();
            model.Type = type;
            model.Value = value;
            model.EffectType = effectType;
            model.DamageType = damageType;
            dicEnhance.Add(type, model);
        }
    }
    /// <summary>
    /// 获取命运技能的技能增强数值
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static float GetValue(DestinyEnhanceType type, BattleActionInstance instance, BattleDamage damage = null)
    {
        float value = 0;
        AbilityEffectType effectType = AbilityEffectType.Unkown;
        bool isHasAbility = false;
        // A null instance counts as a destiny action whose effect type is Unkown.
        if (instance == null)
        {
            isHasAbility = true;
        }
        else if (instance.CastAbility != null)
        {
            if (instance.CastAbility.Data.Type == AbilityType.Destiny)
            {
                effectType = instance.CastAbility.Data.EffectType;
                isHasAbility = true;
            }
        }
        else if (instance.Status != null && instance.Status.Data.AbilityType == AbilityType.Destiny)
        {
            effectType = instance.Status.Data.EffectType;
            isHasAbility = true;
        }
        if (isHasAbility)
        {
            if (dicEnhance.ContainsKey(type))
            {
                DestinyEnhanceModel data = dicEnhance[type];
                // Damage-type bonuses need a damage argument of the matching type and ignore the
                // effect type.
                if (data.Type == DestinyEnhanceType.DamageUpPercentByDamageType)
                {
                    if (damage != null && damage.Type == data.DamageType)
                    {
                        value += dicEnhance[type].Value;
                    }
                }
                else 
                {
                    // A stored effect type of Unkown matches any destiny action.
                    if (dicEnhance[type].EffectType == AbilityEffectType.Unkown || dicEnhance[type].EffectType == effectType)
                        value += dicEnhance[type].Value;
                }
            }
        }
        return value;

    }
}
