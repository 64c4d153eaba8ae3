namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The gamer's run in the void tower: floors, stars, coins, bought buffs, hero health and ranks.
    /// </summary>
    [ProtoContract]
    public class GamerVoidTestData
    {
        [ProtoMember(1)]
        public int Floor;

        [ProtoMember(2)]
        public int CompleteFloor;

        [ProtoMember(3)]
        public int BestFloor;

        [ProtoMember(4)]
        public int TotalStar;

        [ProtoMember(5)]
        public int Coin;

        [ProtoMember(6)]
        public int MaxCoin;

        [ProtoMember(7)]
        public int FreeJumpLevel;

        [ProtoMember(8)]
        public VoidTest CurrentTest;

        [ProtoMember(9)]
        public VoidTestBuff Buff = new VoidTestBuff();

        [ProtoMember(10)]
        public List<HPHero> HeroList = new List<HPHero>();

        [ProtoMember(11)]
        public DateTime LastResetTime;

        // Ranks and the top floor come with the query reply, beside the data.
        public int BestRank;

        public int CurRank;

        public int MaxFloor;

        /// <summary>
        /// The ladder's order: floors first, stars next.
        /// </summary>
        public int GetRankScore()
        {
            return this.CompleteFloor * 1000 + this.TotalStar;
        }

        /// <summary>
        /// A new day: the heroes are healed again.
        /// </summary>
        public void DailyReset()
        {
            this.HeroList.Clear();
        }

        /// <summary>
        /// A new week: the tower starts again from its first floor.
        /// </summary>
        public void WeeklyReset()
        {
            this.Floor = 0;
            this.CompleteFloor = 0;
            this.TotalStar = 0;
            this.Coin = 0;
            this.CurrentTest = null;
            this.Buff = new VoidTestBuff();
            this.LastResetTime = DateTimeHelper.GetWeekZero(TimeHelper.Today);
        }
    }
}
