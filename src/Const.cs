/// <summary>
/// Asset paths the map uses.
/// </summary>
public static class Const
{
    public const string EggExplodeEffect = "Battle/Common/Effect/egg_explode";
}
