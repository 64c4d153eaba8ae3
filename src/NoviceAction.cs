/*
 * Protobuf contract for one guide action: a type plus five string parameters, using member numbers
 * 1 to 6.
 */
using ProtoBuf;

[ProtoContract]
public class NoviceAction
{
    [ProtoMember(1)]
    public NoviceActionType Type;

    [ProtoMember(2)]
    public string Param1;

    [ProtoMember(3)]
    public string Param2;

    [ProtoMember(4)]
    public string Param3;

    [ProtoMember(5)]
    public string Param4;

    [ProtoMember(6)]
    public string Param5;
}
