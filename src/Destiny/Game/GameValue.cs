namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// An amount of one of the gamer's values (money, energy, coins ...).
    /// </summary>
    [ProtoContract]
    public class GameValue : ISourceEntity
    {
        [ProtoMember(1)]
        public GameValueType Type;

        [ProtoMember(2)]
        public int Value;

        /// <summary>
        /// The share added on top of Value (0.1 = 10 %), where a reward has one.
        /// </summary>
        public double Bonus;

        public GameValue()
        {
        }

        public GameValue(GameValueType type, double value, double bonus = 0)
        {
            this.Type = type;
            this.Value = (int)value;
            this.Bonus = bonus;
        }

        /// <summary>
        /// Where the value came from, when the client records a gain; not sent.
        /// </summary>
        public DepositType DepositType;

        // Text form "Type^Value", the type as its number, e.g. "1^100".
        public string Serialize()
        {
            return (int)this.Type + "^" + this.Value;
        }

        public void Deserialize(string data)
        {
            string[] values = data.SplitTrim("^");
            this.Type = (GameValueType)values.GetInt(0, 0);
            this.Value = values.GetInt(1, 0);
        }
    }
}
