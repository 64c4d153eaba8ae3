/*
 * Ties a special activity progress to its collection. It resolves activity, group, objective and
 * reward on each read, and each step depends on the one before.
 */
using Destiny.Framework;
namespace Destiny.Game
{
	public class ThemeActivityProgress_UI
	{
		public ThemeActivityProgress_UI(SpecialActivityCollection argCollection,SpecialActivityProgress argProgress)
		{
			this.Collection = argCollection;
			Progress = argProgress;
		}
		public SpecialActivity Activity
		{
			get{
				// The activity is the collection entry whose SpecialActivityID equals
				// Progress.SourceID; a missing collection or progress gives null.
				return (Collection == null || Progress == null) ? null : Collection.SpecialActivityList.Find(t=>t.SpecialActivityID == Progress.SourceID);
			}
		}

		public SpecialActivityGroup Group
		{
			get{
				return Activity == null ? null : Activity.Data.GroupList.Find(t=>t.Group == Progress.Group);
			}
		}
		
		public Objective Objective
		{
			get{
				return Activity == null ? null : Activity.Data.ObjectiveList.Find(t=>t.Group == Progress.Group);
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
		
		public int Status
		{
			get{
				// Status is computed by ThemeActivityHelper from this whole object.
				return ThemeActivityHelper.GetThemeSpecialActivityStatus(this);
			}
		}
		public SpecialActivityCollection Collection;
		public SpecialActivityProgress Progress;
	}
}
