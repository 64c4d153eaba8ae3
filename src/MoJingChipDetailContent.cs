/*
 * Attaches a MonoBehaviour whose Start method does nothing.
 */
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class MoJingChipDetailContent : MonoBehaviour
{


    void Start()
    {

    }
}
