/*
 * Protobuf contract for a guide condition: a type and one string parameter.
 */
using ProtoBuf;

[ProtoContract]
public class NoviceCondition
{
    [ProtoMember(1)]
    public NoviceConditionType Type;

    [ProtoMember(2)]
    public string Params1;
}
