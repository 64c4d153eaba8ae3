/// <summary>
/// Layer numbers known when compiling, for default parameters (Layer holds the looked-up ones).
/// </summary>
public static class LayerID
{
    public const int Default = 0;
}
