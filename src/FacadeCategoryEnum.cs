/// <summary>
/// The side (camp) a battle unit belongs to; tables give it as a number.
/// </summary>
public enum FacadeCategoryEnum
{
    None = 0,
    Hero = 1,
    Enemy = 2,
    Neutral = 3,
    Pet = 4,
    EnemyPet = 5,
    Item = 6,
    Bullet = 7,
    Neutral2 = 8,
    Neutral3 = 9,
    Main = 10,
    HeroA_1 = 11
}
