using UnityEngine;
using Destiny.Core;
using Destiny.IO;
using Destiny.IO.DataBinding;
using Destiny.Core.Events;
using Destiny.Framework;
using Destiny.Game.Data;
using Destiny.Game;

/// <summary>
/// Holds no behaviour.
/// </summary>
public class MoJingChipDetailContent : MonoBehaviour
{


    void Start()
    {

    }
}
