/*
 * Shows the reward popup. ShowItemList activates the object, fills Grid with one icon per item
 * through UnityHelper.ReShow, lays them out and plays the open animation. Icons are kept in
 * listItemIcon and reused on later shows, and _getItemIcon creates new ones only when needed. Both
 * a background click and the end of the close animation call MijingHelper.TriggerNextEvent.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Mijing;
using UnityEngine;


namespace Destiny.Mijing
{
    public class MijingUIGetReward : EffectAnimator
    {
        public UIGrid Grid;

        /// <summary>
        /// Icons persist between shows so ReShow can reuse them instead of instantiating every
        /// time.
        /// </summary>
        private List<MijingUIItemIcon> listItemIcon = new List<MijingUIItemIcon>();

        public void ShowItemList(List<Destiny.Game.Item> itemList)
        {
            NGUITools.SetActive(this.gameObject, true);
            UnityHelper.ReShow(listItemIcon, itemList, _getItemIcon);
            UnityHelper.RepositionUITable(Grid.gameObject);
            Open();
        }

        void OnBlackClick(GameObject go)
        {
            Close(null);

			MijingHelper.TriggerNextEvent();
        }

		public override void OnCloseFinished ()
		{
			base.OnCloseFinished ();

			MijingHelper.TriggerNextEvent();
		}
        //创建物品信息
        MijingUIItemIcon _getItemIcon(int index)
        {
            // The creation delegate runs only when no reusable icon exists at the index.
            MijingUIItemIcon script = UnityHelper.GetOrCreateNewComponent<MijingUIItemIcon>(this.listItemIcon, index, delegate
            {
                UnityEngine.GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/SecretLand/SecretLandItemIcon", 0, 0, 0);
                // After parenting to the grid, the local position, scale and rotation are reset so
                // the grid alone decides placement.
                go.transform.parent = this.Grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;

                return go.GetComponent<MijingUIItemIcon>();
            });
            return script;
        }
    }
}
