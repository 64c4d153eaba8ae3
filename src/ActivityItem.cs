/*
 * Declares an empty MonoBehaviour whose Start does nothing.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;

public class ActivityItem : MonoBehaviour
{
    void Start()
    {

    }
}
