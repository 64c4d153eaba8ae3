/*
 * Timed arena buff naming an ability by ID, with an expiry check and conversion to a level-1
 * Ability.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    [ProtoContract]
    public class ArenaBuff
    {
        [ProtoMember(1)]
        public int AbilityID;

        [ProtoMember(2)]
        public DateTime ExpiredTime;

        /// <summary>
        /// Uses a strict comparison, so at exactly ExpiredTime the buff still counts as active.
        /// </summary>
        public bool HasExpired { get { return TimeHelper.Now > ExpiredTime; } }

        public Ability ToAbility()
        {
            Ability data = new Ability();
            data.AbilityID = this.AbilityID;
            data.Level = 1;
            return data;
        }

        public AbilitySource Data { get { return Destiny.Framework.SourceCache<AbilitySource>.GetSource(AbilityID); } }
    }
}
