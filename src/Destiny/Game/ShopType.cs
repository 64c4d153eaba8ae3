/*
 * Values from 0 to 13 count up by one; Normal stands apart at 99, which leaves 14 to 98 unnamed.
 */
namespace Destiny.Game
{
  public enum ShopType
  {
    Unknown,
    Arena,
    Canteen,
    Academy,
    Reputation,
    Guild,
    VoidTest,
    ArenaBuff,
    RankingMatch,
    Blackmarket,
    OmnesMarket,
    PowerSourceMarket,
    FashionCoinMarket,
    SmithyCoinMarket,
    Normal = 99
  }
}
