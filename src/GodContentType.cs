/// <summary>
/// The tabs of a god's detail, by tab value.
/// </summary>
public enum GodContentType
{
    Destiny,
    Rune,
    Desc,
}
