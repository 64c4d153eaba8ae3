namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The gamer's canteen: known recipes, meals, kitchen hearths, fullness and meal buffs.
    /// </summary>
    [ProtoContract]
    public class GamerCanteenData
    {
        [ProtoMember(1)]
        public List<Recipe> RecipeList = new List<Recipe>();

        [ProtoMember(2)]
        public List<Meal> MealList = new List<Meal>();

        [ProtoMember(3)]
        public List<CanteenHearth> HearthList = new List<CanteenHearth>();

        [ProtoMember(4)]
        public int FullValue;

        [ProtoMember(5)]
        public List<MealBuff> BuffList = new List<MealBuff>();

        /// <summary>
        /// Set once the server's data has arrived; not sent.
        /// </summary>
        public bool HasData { get; set; }

        /// <summary>
        /// The hearth table row of the canteen (its kitchen queue).
        /// </summary>
        public CanteenHearthSource Data
        {
            get { return SourceCache<CanteenHearthSource>.GetSource(GlobalVar.DefaultCanteenHeartSourceID); }
        }
    }
}
