/*
 * Groups suit definitions that share one Order, taking Order and IsPvP from the first source
 * given.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
namespace Destiny.Game
{
	public class MoJingSuitData_UI
	{
		public List<MoJingSuitSource> SuitDataList;

		public int Order;

		public bool IsPvP;

		public MoJingSuitData_UI(MoJingSuitSource source)
		{
			this.Order = source.Order;
			this.IsPvP = source.IsPvP;
			SuitDataList = new List<MoJingSuitSource>();
			SuitDataList.Add(source);
		}

		public void RenewSource(MoJingSuitSource source)
		{
			// A source whose ID is already in the list is skipped, so renewing with the same
			// source twice adds it only once.
			if(SuitDataList.Has(t=>t.MoJingSuitID == source.MoJingSuitID))
				return;
			SuitDataList.Add(source);
		}

		public string PVPType
		{
			get{
				return IsPvP ? "PvP" : "PvE";
			}
		}

		public bool HasPvP
		{
			get{
				// Searches every cached suit source, not just this list, for a PvP entry with the
				// same Order.
				return SourceCache<MoJingSuitSource>.GetSourceList().Where(t=>t.Order == this.Order).Count(t=>t.IsPvP) > 0;
			}
		}
	}
}
