using System;

/// <summary>
/// AllowMultiple lets one handler subscribe to several notification types.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class Observer : Attribute
{
    //想关注的通知类型
    public GameLogType Type;

    public Observer(GameLogType notifyType)
    {
        this.Type = notifyType;
    }

    // The number of a GameLogType, as DataListener writes it.
    public Observer(int notifyType) : this((GameLogType)notifyType)
    {
    }
}
