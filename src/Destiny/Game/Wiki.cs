/*
 * Wiki record for a hero. HeroID, level and number are serialized by tags 1 to 3, WikiID is
 * untagged, and HeroData looks up the hero source on every access.
 */
using ProtoBuf;
using Destiny.Framework;

namespace Destiny.Game
{
    [ProtoContract]
    public class Wiki
    {
        [ProtoMember(1)]
        public int HeroID;
        [ProtoMember(2)]
        public int WikiLevel;
        [ProtoMember(3)]
        public int WikiNumber;

        public int WikiID;

        public HeroSource HeroData
        {
            get
            {
                return SourceCache<HeroSource>.GetSource(HeroID);
            }
        }
    }
}
