/// <summary>
/// The canteen's tabs, passed to TowerManager.OpenRoom as the tag its building opens on.
/// </summary>
public enum CanteenViewType
{
    Shop = 2
}
