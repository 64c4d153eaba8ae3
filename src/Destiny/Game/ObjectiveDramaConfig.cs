/*
 * Groups the drama steps for one Order value and gives them a nested string form: Order, then '$',
 * then each step's caret string followed by '*', then a closing '$'. Deserialize splits on '$' and
 * then splits the middle part on '*' to rebuild the steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class ObjectiveDramaConfig : ISourceEntity
    {
        [ProtoMember(1)]
        public int Order { get; set; }

        [ProtoMember(2)]
        public List<AreaNPCDrama> DramaList { get; set; }

        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(this.Order).Append("$");

            foreach (AreaNPCDrama drama in DramaList)
            {
                // Example: Order 2 with one step gives "2$3^2^a^^b^*$".
                sb.Append(drama.Serialize()).Append("*");
            }

            sb.Append("$");

            return sb.ToString();
        }

        public void Deserialize(string data)
        {
            string[] str = data.Split(new char[] { '$' });

            this.Order = str.GetInt(0, 0);
            this.DramaList = SerializationHelper.DeserializeEntityList<AreaNPCDrama>(str.Get<string>(1).SplitTrim("*").ToList());
        }
    }
}
