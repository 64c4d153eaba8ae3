/*
 * Describes one research queue slot: its order, the capital level and tech needed to open it, and
 * an RMB value. Provides a caret string form and a TechName lookup.
 */
using System;
using System.Text;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{

    [ProtoContract]
    public class SystemQueueConfig : ISourceEntity
    {

        [ProtoMember(1)]
        public int Order
        {
            get;
            set;
        }

        /// <summary>
        /// 队列开启需要的首都等级
        /// </summary>
        [ProtoMember(2)]
        public int RequireLevel
        {
            get;
            set;
        }

        [ProtoMember(3)]
        public int RMB
        {
            get;
            set;
        }

        /// <summary>
        /// 开通此队列所需的科技
        /// </summary>
        [ProtoMember(4)]
        public int RequireTechID
        {
            get;
            set;
        }

        public string TechName
        {
            get 
            {
                TechnologySource source = SourceCache<TechnologySource>.GetSource(RequireTechID);
                // A tech ID with no entry in the TechnologySource cache gives an empty string
                // rather than null.
                return source != null ? source.Name : String.Empty;
            }
        }

        #region 方法

        #region 序列化

        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Order).Append("^");
            sb.Append(RequireLevel).Append("^");
            // The text form holds Order, RequireLevel and RMB in that order, each followed by a
            // caret. Order 2, RequireLevel 10 and RMB 500 give "2^10^500^".
            sb.Append(RMB).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <returns></returns>
        public void Deserialize(string data)
        {
            string[] infos = data.SplitTrim("^");
            // Slots are read by position: slot 0 is Order, slot 1 is RequireLevel and slot 2 is
            // RMB.
            Order = infos.GetInt(0, 0);
            RequireLevel = infos.GetInt(1, 0);
            RMB = infos.GetInt(2, 0);
        }

        #endregion

        #endregion

    }
}
