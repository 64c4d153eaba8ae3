/*
 * Smithy NPC that adds nothing to the inherited RoomNPCAction path logic.
 */
using UnityEngine;
using Destiny.Framework;

public class Action_Smithy_Carlson : RoomNPCAction
{
}
