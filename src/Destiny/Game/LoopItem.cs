/*
 * Base for pooled list items: LoopGrid and LoopScrollView call SetData to bind an entry.
 */
using UnityEngine;

namespace Destiny.Game
{
    [RequireComponent(typeof(UIWidget))]
    public class LoopItem : MonoBehaviour
    {
        public int Index;

        public virtual void SetData(object obj)
        {

        }

        public virtual void SetDelete()
        {
            
        }
    }
}
