using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// An equipment position of a hero in the smithy's strengthening: its level, and what raising it
/// costs.
/// </summary>
public class StrengthItemEquip : MonoBehaviour
{
    public EquipPosition Position;
    public UILabel TxtLevel;
    public GameObject SelectObj;
    public GameObject Effect;

    private Hero _hero;

    public bool Selected
    {
        get { return SelectObj.activeSelf; }
        set { NGUITools.SetActive(SelectObj, value); }
    }

    public void SetHeroData(Hero hero)
    {
        _hero = hero;
        TxtLevel.text = PositionLevel.ToString();
    }

    /// <summary>
    /// The cost of raising the position the given number of levels, in the currency of the first
    /// level's cost; null when the position cannot rise that far.
    /// </summary>
    public GameValue GetUpgradeCost(int times)
    {
        if (_hero == null || _hero.Data == null) return null;
        GameValue total = null;
        for (int i = 1; i <= times; i++)
        {
            List<GameValue> costList = HeroHelper.GetHeroPositionUpgradeCost(_hero.Data.BasicRoleID, Position, PositionLevel + i);
            if (costList.Count == 0) return null;
            if (total == null) total = new GameValue(costList[0].Type, 0);
            total.Value += costList.Find(c => c.Type == total.Type)?.Value ?? 0;
        }
        return total;
    }

    public bool CanEquipUpgrade(int times)
    {
        GameValue cost = GetUpgradeCost(times);
        return cost != null && LocalCache.Gamer.ValidateCost(cost);
    }

    public void PlayEffect()
    {
        NGUITools.SetActive(Effect, false);
        NGUITools.SetActive(Effect, true);
    }

    int PositionLevel
    {
        get
        {
            HeroEquipPosition position = _hero == null ? null : _hero.GetEquipPosition(Position);
            return position == null ? 0 : position.Level;
        }
    }
}
