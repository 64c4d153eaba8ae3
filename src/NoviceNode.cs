/*
 * Protobuf contract for a guide node: an ordered StepList plus trigger settings. Index has no
 * ProtoMember, so it is not serialized and stays 0 after deserialization until code sets it.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class NoviceNode
{
    /// <summary>
    /// NoviceManager indexes this list with Controller.CurrentStepIndex and checks that index
    /// against Count first.
    /// </summary>
    [ProtoMember(1)]
    public List<NoviceStep> StepList = new List<NoviceStep>();

    /// <summary>
    /// 已作废，服务器有逻辑自动设定，这个字段只供未来扩展
    /// </summary>
    [ProtoMember(2)]
    public List<NoviceCondition> EnterConditionList = new List<NoviceCondition>();

    /// <summary>
    /// 已作废，服务器有逻辑自动设定，这个字段只供未来扩展
    /// </summary>
    [ProtoMember(3)]
    public bool Disable;

    [ProtoMember(4)]
    public bool TabOpen;

    [ProtoMember(5)]
    public NoviceTriggerType TriggerType;

    /// <summary>
    /// 已作废，服务器有逻辑自动设定，这个字段只供未来扩展
    /// </summary>
    [ProtoMember(6)]
    public bool RunOnce;

    [ProtoMember(7)]
    public bool EnterGameTrigger;

    [ProtoMember(8)]
    public string TriggerValue;

    /// <summary>
    /// 唯一id为对象内存地址，由虚拟机管理。start类的指令才会初始化生成这个字段
    /// </summary>
    public int Index;
}
