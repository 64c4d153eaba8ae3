/*
 * Shop NPC that uses the inherited RoomNPCAction path behaviour unchanged.
 */
using UnityEngine;
using Destiny.Framework;

public class Action_Shop_Frank : RoomNPCAction
{
}
