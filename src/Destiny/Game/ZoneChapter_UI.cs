/*
 * Lists the chapter definitions of one zone, starting with an empty list.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    public class ZoneChapter_UI
    {
        public int zoneID;
        public List<ChapterSource> ListChapter = new List<ChapterSource>();
    }
}
