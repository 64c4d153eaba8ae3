namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's secret land records.
    /// </summary>
    [ProtoContract]
    public class GamerSecretLandData
    {
        [ProtoMember(1)]
        public List<SecretLandHistory> SecretLandHistoryList = new List<SecretLandHistory>();
    }
}
