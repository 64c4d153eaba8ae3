using UnityEngine;

/// <summary>
/// A part of the ranking game window that a hot-fix script may take over (its getter has a hot-fix delegate).
/// </summary>
public class RankingGameHeroWeak : MonoBehaviour
{
}
