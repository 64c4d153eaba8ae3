using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// A speech bubble over a unit that shows its lines one after another.
    /// </summary>
    public class BubbleDialogueControl : MonoBehaviour
    {
    }
}
