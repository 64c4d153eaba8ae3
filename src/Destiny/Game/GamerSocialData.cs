namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The gamer's friends, friend requests and friend gifts, filled from the friend list query.
    /// </summary>
    public class GamerSocialData
    {
        public List<SocialGamer> FriendList = new List<SocialGamer>();

        public List<SocialGamer> FriendApplyList = new List<SocialGamer>();

        public List<Guid> SendGiftList = new List<Guid>();

        public List<Guid> GiftList = new List<Guid>();

        public List<Guid> AcceptGiftList = new List<Guid>();

        public List<Guid> FriendGiftSendList = new List<Guid>();

        public int RewardFriendPoint;

        public int RewardFriendPointChestTimes;

        public bool HasData { get; set; }
    }
}
