using UnityEngine;

/// <summary>
/// Shows one group of a grouped list; its table of groups is kept in CacheManager.
/// </summary>
public class GroupShowOne : MonoBehaviour
{
}
