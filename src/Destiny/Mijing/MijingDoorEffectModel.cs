/*
 * Unity component that only carries one boolean flag, set per instance.
 */
using UnityEngine;

namespace Destiny.Mijing
{
    public class MijingDoorEffectModel : MonoBehaviour
    {
        public bool IsDoorOpenWhenShow;
    }
}
