namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A pet the gamer owns: its level and the stones set in it.
    /// </summary>
    [ProtoContract]
    public class Pet
    {
        [ProtoMember(1)]
        public int PetID;

        [ProtoMember(2)]
        public int Level;

        [ProtoMember(3)]
        public int Exp;

        [ProtoMember(4)]
        public int Fighting;

        /// <summary>
        /// The stones of the configuration in use, which the stone pages show (PetStoneRenew renews the configuration's).
        /// </summary>
        public List<PetStone> StoneList
        {
            get
            {
                PetStoneConfig config = ConfigList.Find(c => c.Index == CurrentConfig);
                return config == null ? new List<PetStone>() : config.StoneList;
            }
        }

        public PetSource Data { get { return SourceCache<PetSource>.GetSource(this.PetID); } }

        [ProtoMember(6)]
        public int RuneSuitID;

        [ProtoMember(7)]
        public List<PetRuneSuit> RuneSuitList = new List<PetRuneSuit>();

        [ProtoMember(8)]
        public List<PetStoneConfig> ConfigList = new List<PetStoneConfig>();

        /// <summary>
        /// Index of the stone setup in use.
        /// </summary>
        [ProtoMember(9)]
        public int CurrentConfig;

        [ProtoMember(10)]
        public List<PetTalent> TalentList = new List<PetTalent>();

        [ProtoMember(11)]
        public List<PetFaith> FaithList = new List<PetFaith>();

        [ProtoMember(12)]
        public int FaithPoint;

        [ProtoMember(13)]
        public DateTime NextResetTime;

        /// <summary>
        /// Worked out on the client from the pet's level and rune suit.
        /// </summary>
        public List<AttributeValue> AttributeTable = new List<AttributeValue>();

        /// <summary>
        /// A copy that shares nothing with this pet.
        /// </summary>
        public Pet DeepClone()
        {
            Pet pet = SerializationHelper.Serialize(this).Deserialize<Pet>();
            pet.AttributeTable = new List<AttributeValue>(AttributeTable);
            return pet;
        }
    }
}
