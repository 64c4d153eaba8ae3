using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Shakes the camera it sits on.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
    }
}
