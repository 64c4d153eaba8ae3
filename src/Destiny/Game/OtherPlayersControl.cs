using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The battle scene's part that keeps the other players' units.
    /// </summary>
    public class OtherPlayersControl : MonoBehaviour
    {
    }
}
