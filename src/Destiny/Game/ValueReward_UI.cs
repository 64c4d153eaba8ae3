/*
 * Wraps a value reward config, which counts as rewarded when its Order appears in the gamer's
 * investment history.
 */
using Destiny.Framework;

namespace Destiny.Game
{
	public class ValueReward_UI
	{
		public ValueRewardConfig Data;
		
		public bool HasRewarded
		{
			get{
				return LocalCache.Gamer.VIPData.InvestmentHistoryList.Has(t=>t == this.Data.Order);
			}
		}

		public ValueReward_UI(ValueRewardConfig _config)
		{
			this.Data = _config;
		}
	}
}
