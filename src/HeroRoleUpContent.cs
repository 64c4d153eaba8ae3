/*
 * Fills the role upgrade panel. It shows the role name before and after the upgrade, each as
 * "+level", colored by the role's rarity, plus one row for each attribute in the role's upgrade
 * entry at the new level. Each row holds the hero's current value and the gain.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Framework;
/// <summary>
/// 英雄职阶升级界面
/// </summary>
public class HeroRoleUpContent : EffectAnimator
{
    public UILabel txtRoleBefore;
    public UILabel txtRoleAfter;
    public Transform AttributeOuterRoot;

    private List<EquipChangeAttrLabel> list_attrLabel = new List<EquipChangeAttrLabel>();

    public void SetData(int heroId, int roleID, int roleLevel, int beforeLevel)
    {
        Hero hero = LocalCache.Gamer.GetHero(heroId, false);
        RoleSource role = SourceCache<RoleSource>.GetSource(roleID);
        string roleName = (role != null) ? role.Name : string.Empty;

        // Levels are shown one-based: beforeLevel 0 displays as "Name+1".
        txtRoleBefore.text = string.Format("{0}+{1}", roleName, beforeLevel + 1);
        txtRoleBefore.color = role.Rarity.GetColorByRarity();

        txtRoleAfter.text = string.Format("{0}+{1}", roleName, roleLevel + 1);
        txtRoleAfter.color = role.Rarity.GetColorByRarity();


        // With no role, or no upgrade entry for roleLevel, the attribute list is empty.
        RoleUpgradeData roleData = (role != null) ? role.UpgradeList.Find(u => u.Level == roleLevel) : null;
        List<AttributeValue> attrs = (roleData != null) ? roleData.AttributeList : new List<AttributeValue>();

        List<AttributeData> attrDatas = attrs
            .Select(i => new AttributeData(i.Type, hero.GetAttributeValue(i.Type), i.Value))
            .ToList();

        this.list_attrLabel.ReShow(attrDatas, this._getAttrLabel);
        this.AttributeOuterRoot.gameObject.RepositionUITable();
    }

    private EquipChangeAttrLabel _getAttrLabel(int index)
    {
        // Rows come from the HeroUpgradeLabel prefab under AttributeOuterRoot, with ShowPlus on so
        // gains show a plus.
        EquipChangeAttrLabel originalAttrLabel = this.list_attrLabel.CreateComponent(index, "UI/Components/Hero/HeroUpgradeLabel", this.AttributeOuterRoot);
        originalAttrLabel.ShowPlus = true;
        return originalAttrLabel;
    }
}
