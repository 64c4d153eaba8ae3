/*
 * Holds one special activity group and objective; Data is fetched from the cache by
 * SpecityActivityID on each read.
 */
using Destiny.Framework;
using System;
namespace Destiny.Game
{
	public class SpecialActivityGroup_UI
	{
		public SpecialActivityGroup Group;
		public Objective Objective;
		public int SpecityActivityID;
		public SpecialActivitySource Data { get{return SourceCache<SpecialActivitySource>.GetSource(SpecityActivityID);}}
		public Guid SpActivityUniqueID;
		public int Status;
	}
}
