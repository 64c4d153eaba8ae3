/*
 * A clickable key icon bound to an Item that shows a mask and a selection highlight. Clicks report
 * the Item through OnKeyClick.
 */
using UnityEngine;
using System;
using Destiny;
using Destiny.Game;
using Destiny.Framework;



    public class SecretLandKeyItem : MonoBehaviour, IDataFill
    {
        public ItemIcon ItemIcon;
        public GameObject SelectSprite;
        public UISprite spFlag;
        public UISprite spMask;

        public Item Item;
        public Action<Item> OnKeyClick;

        void Awake()
        {
            // Wired in Awake so the click handler exists before Start.
            UIEventListener.Get(gameObject).onClick = onKeyClick;
        }

        public void SetData(object obj)
        {
            Item item = (Item)obj;
            Item = item;
            ItemIcon.SetData(item);
            ItemIcon.NeedNum = true;

            if (spMask != null)
            {
                // The mask appears when the item's MiJingID is 0; spMask is optional.
                UnityHelper.SetGOActive(spMask, Item.Data.MiJingID == 0);
            }
        }

        public void SetActive(bool isActive)
        {
            // Selection is shown by scaling the sprite to zero or one, so it is never deactivated.
            SelectSprite.transform.localScale = isActive ? Vector3.one : Vector3.zero;
        }

        void onKeyClick(GameObject go)
        {
            if (OnKeyClick != null)
            {
                OnKeyClick(Item);
            }
        }
    }
