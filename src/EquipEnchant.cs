using UnityEngine;
using UnityEngine.Assertions;

using Destiny.Core;
using Destiny.Core.Net;
using Destiny.Core.Log;
using Destiny.Core.Display;
using Destiny.Core.Communication;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Thin wrapper that forwards effect playback to the enchant content.
/// </summary>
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
