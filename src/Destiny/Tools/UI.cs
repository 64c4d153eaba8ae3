namespace Destiny.Tools
{
    /// <summary>
    /// The tab a window opens on, passed to it as its first int argument (values as each window reads them).
    /// </summary>
    public static class UI
    {
        public enum AchievementWindowTabType { Cumulative = 0 }
        public enum ActivityWindowTabType { CelebrationActivity = 0, SpecialShopActivity = 1 }
        public enum AssociationWindowTabType { Lottery = 2, Shop = 5 }
        public enum CanteenWindowTabType { FoodShop = 2 }
        public enum HeroWindowTabType { Team = 2 }
        public enum QuestWindowTabType { World = 2 }
        public enum RankingGameWindowTabType { Shop = 1 }
        public enum SecretLandWindowTabType { Team = 1 }
        public enum SettingWindowTabType { ReceiveCode = 2 }
        public enum VentureLicenceTabType { Report = 1 }
        public enum VoidTestWindowShopTabType { Coin = 0, Soul = 1 }
    }
}
