// P5's state: the town the gamer walks (0 when in none), the world quests.
namespace GameServer
{
    public partial class Account
    {
        public int TownID;
        // The day's world quests and how many were changed today.
        public Destiny.Game.GamerWorldQuestData WorldQuestData = new Destiny.Game.GamerWorldQuestData();
    }
}
