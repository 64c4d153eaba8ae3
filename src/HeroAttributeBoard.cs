/*
 * Rebuilds one label per entry of a hero's AttributeTable, creating labels on demand through
 * _getLabel, then lays the table out again.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Lists a hero's attributes, one label each.
/// </summary>
public class HeroAttributeBoard : MonoBehaviour
{
    public UITable TableOuter;

    private List<AttributeLabel> _labelList = new List<AttributeLabel>();

    public void RenewAttribute(Hero hero)
    {
        // A null hero or null table becomes an empty list, so ReShow always gets a list and never
        // null.
        List<AttributeValue> attributeList = hero == null || hero.AttributeTable == null ? new List<AttributeValue>() : hero.AttributeTable;
        UnityHelper.ReShow(_labelList, attributeList, _getLabel);
        TableOuter.Reposition();
    }

    AttributeLabel _getLabel(int index)
    {
        return UnityHelper.CreateComponent<AttributeLabel>(_labelList, index, "UI/Components/Hero/HeroAttrLabel", TableOuter.transform);
    }
}
