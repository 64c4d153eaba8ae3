/*
 * Protobuf contract for one guide step. The member numbers are 1 for ActionList and 3 for
 * ConditionList, so their order in the source does not affect the wire format.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class NoviceStep
{
    //一个步骤可能包含多个条件。但是必须同时满足才触发
    [ProtoMember(3)]
    public List<NoviceCondition> ConditionList = new List<NoviceCondition>();

    //一个步骤可能包含多个动作，会一起同时做
    [ProtoMember(1)]
    public List<NoviceAction> ActionList = new List<NoviceAction>();
}
