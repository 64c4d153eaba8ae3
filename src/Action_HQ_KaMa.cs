/*
 * NPC behaviour that adds nothing to the inherited RoomNPCAction path handling.
 */
using UnityEngine;
using Destiny.Framework;

public class Action_HQ_KaMa : RoomNPCAction
{
}
