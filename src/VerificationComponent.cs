/*
 * Defines a protobuf-net message for a mob ID, a gamer ID and a damage value, plus an empty
 * controller.
 */
using ProtoBuf;
using UnityEngine;

[ProtoContract]
internal class BattleVerifyData
{
	[ProtoMember(1)]
	public int MobID;
	[ProtoMember(2)]
	public string GamerID;
	[ProtoMember(3)]
	public int Damage;
}
internal class VerificationController : MonoBehaviour
{
}
