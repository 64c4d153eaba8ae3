/*
 * Room NPC that runs the base start-up and then pauses at once, so it stands idle facing its idle
 * point.
 */
using UnityEngine;
using Destiny.Framework;

public class Action_HQ_Technology : RoomNPCAction
{
    protected override void Start()
    {
        base.Start();
        Pause();
    }
}
