using ProtoBuf;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 家园日志，记录相关的日志
    /// </summary>
    public class HomelandLog
    {
    }

}
