/// <summary>
/// The smithy's tabs, passed to TowerManager.OpenRoom as the tag its building opens on.
/// </summary>
public enum SmithyViewType
{
    Reserve = 1,
    Disenchant = 3,
    Shop = 4,
    Baptise = 5
}
