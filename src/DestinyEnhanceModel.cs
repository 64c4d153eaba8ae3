/*
 * Holds one destiny enhancement: its type, summed value and matching effect type and damage type.
 */
using System;
using Destiny.Game;

/// <summary>
/// 命运技能增强数据
/// </summary>
public class DestinyEnhanceModel
{
    public DestinyEnhanceType Type;
    public float Value;
    public AbilityEffectType EffectType;
    public DamageType DamageType;
}
