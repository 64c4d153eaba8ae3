/*
 * A quest progress list for one zone; ZoneID starts at -1.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
	public class ZoneQuest_UI  {

		public int ZoneID = -1;

		public List<QuestProgress> listQuest = new List<QuestProgress>();
	}
}
