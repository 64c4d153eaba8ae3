using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 置灵容器开启方式
    /// </summary>
    public enum MapChestOpenType
    {
        /// <summary>
        /// 无开启方式
        /// </summary>
        None,
        /// <summary>
        /// 接近开启
        /// </summary>
        Touch
    }
}
