/// <summary>
/// Request codes sent as plain ints, outside GameRequestType; they sit in a block GameRequestType
/// leaves free.
/// </summary>
public static class ProtoCodeType
{
    /// <summary>
    /// Uploads the player's recorded operations (ClientLogManager).
    /// </summary>
    public const int SavePlayerOperator = 0x7001;
}
