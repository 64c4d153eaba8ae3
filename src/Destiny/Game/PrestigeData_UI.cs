/*
 * A reputation entry with its source; active whenever Data is not null.
 */
namespace Destiny.Game
{
	public class PrestigeData_UI
	{
		public Reputation Data;
		public ReputationSource Source;
		public bool IsActive
		{
			get {
				return !(Data == null);
			}
		}
	}
}
