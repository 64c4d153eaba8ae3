/*
 * One reputation reward row, with checks for whether it is unlocked and already claimed.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class ReputationReward_UI
    {
        public ReputationReward Reward;
        public int ReputationLevel;
        public int ReputationID;

        public ReputationReward_UI()
        {

        }

        public bool CanGet
        {
            get
            {
                // Unlocked once reputation reaches the reward level, e.g. reward level 3 with
                // reputation 5 is claimable.
                return Reward.Level <= ReputationLevel;
            }
        }

        public string Name
        {
            get
            {
                // Non-positive IDs show an empty name.
                return ReputationID <= 0 ? string.Empty : SourceCache<ReputationSource>.GetSource(ReputationID).Name;
            }
        }

        /// <summary>
        /// 是否领取过
        /// </summary>
        public bool IsGetted
        {
            get
            {
                // Claim state comes from ReputationUIHelper, keyed by reputation ID and reward
                // level.
                return ReputationUIHelper.IsRewardGetted(ReputationID, Reward.Level);
            }
        }
    }
}
