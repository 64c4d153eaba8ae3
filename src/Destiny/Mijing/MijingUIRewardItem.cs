/*
 * Shows one reward line whose name and amount are coloured by rarity. Each frame, Update rereads
 * the local gamer's reward entry at index and rewrites the amount only when its Number has
 * changed.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
    public class MijingUIRewardItem : MonoBehaviour
    {
        public UILabel LabelName;
        public UILabel LabelAmount;
        private int index;
        private int amount;
        private MiJingGamer gamer;

        public void Init(string itemName, int itemAmount, int pIndex, int colorType)
        {

            // colorType is 1-based and the helper takes it minus one, e.g. 3 → 2.
            var color = UIHelper.GetRarityColor(colorType - 1);
            LabelName.color = color;
            LabelAmount.color = color;
            LabelName.text = itemName;
            this.amount = itemAmount;
            index = pIndex;
            LabelAmount.text = "x" + itemAmount;
            // Init must run before Update, which reads the gamer and index stored here.
            gamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
        }

        void Update()
        {
            if (amount !=gamer.RewardItemList[index].Number)
            {
                amount = gamer.RewardItemList[index].Number;
                LabelAmount.text = "x" + amount;
            }
        }
    }
}
