/// <summary>
/// Layer numbers by name; UI is the engine's built-in UI layer.
/// </summary>
public static class LayerType
{
    public const int UI = 5;
}
