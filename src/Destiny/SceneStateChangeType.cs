namespace Destiny
{
    /// <summary>
    /// How the scene being loaded was reached.
    /// </summary>
    public enum SceneStateChangeType
    {
        None,
        OnNewZoneChangeStart
    }
}
