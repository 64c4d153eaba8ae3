/*
 * Wraps a daily activity progress and resolves its group, objective and reward on each read. It
 * does this by matching Progress.Group against the lists in Progress.Data, and a null progress
 * yields null throughout.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	public class DailyActivityQuest_UI
	{
		public DailyActivityQuest_UI(DailyActivityProgress argProgress)
		{
			Progress = argProgress;
		}
		public DailyActivityGroup Group
		{
			get{
				return Progress == null ? null : Progress.Data.GroupList.Find(t=>t.Group == Progress.Group);
			}
		}
		public Objective Objective
		{
			get{
				return Progress == null ? null : Progress.Data.ObjectiveList.Find(t=>t.Group == Progress.Group);
			}
		}
		public RewardSource RewardData
		{
			get{
				if(this.Group == null)
					return null;
				return SourceCache<RewardSource>.GetSource(this.Group.RewardID);
			}
		}
		public DailyActivityProgress Progress;
	}
}
