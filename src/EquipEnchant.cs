/*
 * Holds the enchant content component and passes effect-playing requests on to it.
 */
using UnityEngine;

using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class EquipEnchant : MonoBehaviour
{
    public EquipEnchantContent _EquipEnchant;

    public void Refresh()
    {
    }

    public void OpenEffects()
    {
        _EquipEnchant.OpenEffects();
    }
}
