/*
 * Shop NPC that, every 300th frame while stopped, may start another path at random.
 */
using UnityEngine;
using Destiny.Framework;

public class Action_Shop_Ruize : RoomNPCAction
{
    protected override void Start()
    {
        base.Start();
    }
    private void LateUpdate()
    {
        if (Time.frameCount % 300 == 0)
        {
            // The argument uses the same scale as other HasChance calls, which pass a rate times
            // 10000.
            bool hasChance = MathHelper.HasChance(2000);
            if (hasChance && Status == TowerActionStatus.Stop)
            {
                RandomAction();
            }
        }
    }
}
