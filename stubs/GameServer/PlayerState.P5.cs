// P5's state: the town the gamer walks (0 when in none).
namespace GameServer
{
    public partial class Account
    {
        public int TownID;
    }
}
