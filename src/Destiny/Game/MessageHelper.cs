/*
 * Extends Message so it is broadcast through the ClientNotifier singleton, with its Type cast to
 * GameLogType and an optional event.
 */
using System;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 事件扩展
    /// </summary>
    public static class MessageHelper
    {
        /// <summary>
        /// 消息通知全体(逻辑层/表现层)的显示
        /// </summary>
        public static void NotifyAll(this Message msg, GameEvent evt = null)
        {
            ClientNotifier.GetInstance().NotifyAll((GameLogType)msg.Type, evt);
        }
    }
}
