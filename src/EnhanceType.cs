/// <summary>
/// What an ability enhance raises, by the name the ability tables give it.
/// </summary>
public enum EnhanceType
{
    Unknown,
    SummonHpUp,
}
