namespace Destiny.Mijing
{
    /// <summary>
    /// The step of loading a secret realm scene; None when nothing is left to load.
    /// </summary>
    public enum LoadResourceState
    {
        None,
        LoadMap,
        CreatePlayer,
    }
}
