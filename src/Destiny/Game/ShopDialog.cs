/*
 * Holds a single line of shop speech text in Dialog, which protobuf carries as member 1, and takes
 * part in source data as an ISourceEntity.
 */
using Destiny.Framework;

using ProtoBuf;


namespace Destiny.Game
{
    /// <summary>
    /// 商店说话
    /// </summary>
    [ProtoContract]
    public class ShopDialog : ISourceEntity
    {
        /// <summary>
        /// 说话的内容
        /// </summary>
        [ProtoMember(1)]
        public string Dialog
        {
            set;
            get;
        }

        #region 方法

        #region 序列化

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            return "s";
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public void Deserialize(string data)
        {
        }

        #endregion

        #endregion
    }
}
