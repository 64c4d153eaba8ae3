/*
 * Describes one suit bonus with its attribute or ability values; Data and AbilityData are looked
 * up from the cache by ID on every read.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	public class MoJingSuit_UI
	{
		public int MoJingSuitID;

		public MoJingSuitSource Data{ get{ return SourceCache<MoJingSuitSource>.GetSource(MoJingSuitID);} }

		public int Level;

		public Rarity Rarity;

		public bool IsAbiltiy;

		public bool IsActive;

		public AttributeType Type;

		public double Value;

		public double PercentageValue;

		public int AbilityID;

		public int AbilityLevel;

		public AbilitySource AbilityData { get { return SourceCache<AbilitySource>.GetSource(this.AbilityID); } }
	}
}
