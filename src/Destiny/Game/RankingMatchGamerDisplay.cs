/*
 * A ranked-match player entry. Only the seven tagged properties go through protobuf-net; the
 * public fields below them are not serialized.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class RankingMatchGamerDisplay
    {
        [ProtoMember(1)]
        public Guid GamerID { get; set; }

        [ProtoMember(2)]
        public string ServerID { get; set; }

        [ProtoMember(3)]
        public int Group { get; set; }

        [ProtoMember(4)]
        public int Score { get; set; }

        [ProtoMember(5)]
        public int HeadIcon { get; set; }
        [ProtoMember(6)]
        public int Win { get; set; }
        [ProtoMember(7)]
        public int Lose { get; set; }

        /// <summary>
        /// These fields keep their defaults after deserialization and hold only what is set in
        /// memory.
        /// </summary>
        public int WeeklyRankingPoint = 0;//本周积分
        public int GamerRank = 0;//本周排名
        public RankingMatchModify WeakData = null;
        public float ScuffleOpenTime;//混战开始时间
        public int DailyScuffleID;//开始混战的关卡ID
        public int Fighting = 0;
        public int FightingScuffle = 0;
        /// <summary>
        /// Starts null, unlike RewardedWinTimes, which starts empty, so readers must check it.
        /// </summary>
        public List<Destiny.Framework.KeyValueInt> HeroList = null;
        public List<int> RewardedWinTimes = new List<int>();

        public int DailyLose = 0;//每日失败数
        public int WinStreak = 0;//连胜数
        public int TotalWin = 0;//总胜场
        public int TotalLose = 0;//总败场
        public int DailyWin = 0;//每日胜场;          
    }
}
