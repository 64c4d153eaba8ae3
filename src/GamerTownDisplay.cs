using System;
using ProtoBuf;

/// <summary>
/// Another gamer seen in a town: who they are, their avatar and the town screen they stand on.
/// </summary>
[ProtoContract]
public class GamerTownDisplay
{
    [ProtoMember(1)]
    public Guid GamerID { get; set; }

    [ProtoMember(2)]
    public string GamerName { get; set; }

    [ProtoMember(3)]
    public int Avatar { get; set; }

    [ProtoMember(4)]
    public int AvatarAura { get; set; }

    [ProtoMember(5)]
    public int TownScreen { get; set; }
}
