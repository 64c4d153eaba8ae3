namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// An amount of one of the gamer's values (money, energy, coins ...).
    /// </summary>
    [ProtoContract]
    public class GameValue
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
    }
}
