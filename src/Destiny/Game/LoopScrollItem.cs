/*
 * Scroll item implementing IDataFill, with an Index field; SetData does nothing until overridden.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 滚动界面循环滚动体
    /// </summary>
    [RequireComponent(typeof(UIWidget))]
    public class LoopScrollItem:MonoBehaviour,IDataFill
    {
        public int Index;

        public virtual void SetData(object data)
        {
            
        }
    }
}
