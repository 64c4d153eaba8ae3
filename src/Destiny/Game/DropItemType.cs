namespace Destiny.Game
{
    /// <summary>
    /// Kinds of item a battle drops (DropItemController.ItemType).
    /// </summary>
    public static class DropItemType
    {
        public const int Normal = 0;
        public const int Gold = 1;
        public const int Ball = 2;
        public const int StoryItem = 3;
        public const int MultyItem = 4;
    }
}
