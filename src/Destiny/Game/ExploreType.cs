/*
 * GetQuest is 0, the default; Teleporter is 9, Follower 10 and GoodsShop 11.
 */
namespace Destiny.Game
{
    public enum ExploreType
    {
        GetQuest,
        GetItem,
        ChooseDialogue,
        GetSecretLand,
        GetCopy,
        NPCShop,
        CreateTeam,
        GetMijing,
        GetWanted,
        Teleporter,

        Follower,
        GoodsShop
    }
}
