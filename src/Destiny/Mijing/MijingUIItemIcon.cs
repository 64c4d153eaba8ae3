/*
 * Fills an item icon cell through IDataFill, with its tip and count shown and the cell's own
 * collider disabled. The collider is fetched in Awake, so SetData must run after Awake.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingUIItemIcon : MonoBehaviour, IDataFill
    {
        public GameObject GoLabelMijing;
        public ItemIcon ItemIcon;

        private BoxCollider boxcollider;

        void Awake()
        {
            boxcollider = GetComponent<BoxCollider>();
        }
        
        public void SetData(object obj)
        {
            var item = (Item)obj;

            ItemIcon.ShowTip = true;
            boxcollider.enabled = false;
            ItemIcon.NeedNum = true;
            ItemIcon.SetData(item);

            // The MiJing tag label is hidden for any item whose type is not MiJingItem.
            if (item.Data.Type != ItemType.MiJingItem)
            {
                GoLabelMijing.SetActive(false);
            }
        }
    }
}
