/*
 * Links a group number to a reward config ID and a ranking size. Converts them to a caret string,
 * reads them back by position, and builds a JSON object from them.
 */
using System.Linq;
using System.Text;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class SpecialActivityGroup : IJSON, ISourceEntity
    {
        /// <summary>
        /// 组编号
        /// </summary>
        [ProtoMember(1)]
        public int Group
        {
            get;
            set;
        }

        /// <summary>
        /// 奖励配置编号
        /// </summary>
        [ProtoMember(2)]
        public int RewardID
        {
            get;
            set;
        }

        /// <summary>
        /// 排行榜人数
        /// </summary>
        [ProtoMember(3)]
        public int RankSize
        {
            get;
            set;
        }

        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Group).Append("^");
            sb.Append(RewardID).Append("^");
            // The last value gets no trailing caret, so Group 3, RewardID 101 and RankSize 50 give
            // "3^101^50".
            sb.Append(RankSize);
            return sb.ToString();
        }

        public void Deserialize(string data)
        {
            string[] infos = data.SplitTrim("^");
            Group = infos.GetInt(0, 0);
            RewardID = infos.GetInt(1, 0);
            RankSize = infos.GetInt(2, 0);
        }

        public object ToJSON()
        {
            // The anonymous object carries Group and RewardID as named members.
            return new { Group, RewardID };
        }
    }
}
