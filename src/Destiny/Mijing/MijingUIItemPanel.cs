/*
 * Lists the local gamer's reward items. Refresh rebuilds the list only while the static NeedUpdate
 * flag is true and clears the flag after a successful rebuild. The gamer is looked up in
 * MijingCache on the first successful refresh and kept. Each rebuild destroys the old icons and
 * creates one per RewardItemList entry under Grid. A MijingCloseItemPanel event hides the panel.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;


namespace Destiny.Mijing
{
    public class MijingUIItemPanel : MonoBehaviour
    {
        /// <summary>
        /// Static, so one flag is shared by every instance of the panel.
        /// </summary>
        public static bool NeedUpdate = false;

        public UIGrid Grid;

        private MiJingGamer gamer;
        private List<MijingUIItemIcon> listItemIcon;

        private void Awake()
        {
            ClientNotifier.GetInstance().Bind(this);
        }

        private void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind(this);
        }

        public void Refresh()
        {
            if (!NeedUpdate)
                return;

            // Looked up once and then kept, so later refreshes read the same gamer object's
            // RewardItemList.
            if (gamer == null && MijingCache.Instance.DictGamerIDToData.ContainsKey(LocalCache.Gamer.GamerID))
                gamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];

            // When the gamer is not yet in the cache, Refresh returns with NeedUpdate still true,
            // so the next call retries.
            if (gamer == null)
                return;

            if (this.listItemIcon == null)
            {
                this.listItemIcon = new List<MijingUIItemIcon>();
            }



            // Old icons go before new ones are added, so each item appears once per rebuild.
            this.ClearItemIcon();
            this.Grid.Reposition();
            int count = gamer.RewardItemList.Count;
            for (int i = 0; i < count; i++)
            {
                Item item = gamer.RewardItemList[i];
                UnityEngine.Transform trans = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandItemIcon", MijingUIFactory.DefaultPos, this.Grid.transform);
                MijingUIItemIcon script = trans.GetComponent<MijingUIItemIcon>();
                script.SetData(item);
                listItemIcon.Add(script);
            }
            this.Grid.Reposition();

            NeedUpdate = false;
        }

        private void ClearItemIcon()
        {
            int count = listItemIcon.Count;
            for (int i = 0; i < count; i++)
            {
                // DestroyImmediate removes the icons at once rather than at frame end, so the grid
                // does not lay out dead children on the Reposition that follows.
                Object.DestroyImmediate(listItemIcon[i].gameObject);
                listItemIcon[i] = null;
            }
            listItemIcon.Clear();
        }

        /// <summary>
        /// 直接关面板
        /// </summary>
        /// <param name="evt"></param>
        [Observer(GameLogType.MijingCloseItemPanel)]
        public void OnMijingCloseItemPanel(GameEvent evt)
        {
            this.gameObject.SetActive(false);
        }
    }
}
