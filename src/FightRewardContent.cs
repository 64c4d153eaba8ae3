/*
 * Holds rule and type labels and drop icons for rewards; Start and RenewData have empty bodies and
 * fill nothing.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 战斗收入组件
/// </summary>
public class FightRewardContent : EffectAnimator
{
    public UILabel txtRuleTips;

    public UILabel txtTypeDesc;

    public List<DropItemIcon> listDropItems;
    void Start()
    {

    }

    public void RenewData(FightActivityType type)
    {

    }
}
