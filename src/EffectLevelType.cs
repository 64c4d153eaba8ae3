/// <summary>
/// Effect quality; a higher value shows fewer effects.
/// </summary>
public enum EffectLevelType : int
{
    High = 0,
    Normal = 1,
    Low = 2,
    Close = 3,
}
