using ProtoBuf;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 英雄日志，记录相关的操作日志
    /// </summary>
    public class HeroLog
    {
    }

}
