/*
 * Shows the player's pets as a grid of pooled icons. Clicking one reports its PetID through
 * OnPetSelected and hides the picker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class GodChooseContent : MonoBehaviour
{
    public UIGrid PetIconParent;

    private List<PetListItem> list_cache_petItem = new List<PetListItem>();

    public Action<int> OnPetSelected;

    public void Display()
    {
        NGUITools.SetActive(gameObject, true);
        var list = PetUIHelper.GetGamerPetList(LocalCache.Gamer);
        // ReShow matches pooled items to the pet list, using _GetPetIcon to fetch or build each
        // slot by index.
        UnityHelper.ReShow(list_cache_petItem, list, _GetPetIcon);
        UnityHelper.RepositionUITable(PetIconParent.gameObject);
    }

    private PetListItem _GetPetIcon(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_cache_petItem, index,
            () =>
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/God/PetListItem", 0f, 0f, 0f);
                go.transform.parent = PetIconParent.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // The click handler is set only when an item is first built; reused items keep the
                // handler they already have.
                UIEventListener.Get(go).onClick = OnPetClick;

                return go.GetComponent<PetListItem>();
            });
        return item;
    }

    private void OnPetClick(GameObject go)
    {
        PetListItem item = go.GetComponent<PetListItem>();

        if (OnPetSelected != null)
        {
            OnPetSelected(item.Pet.PetID);
        }

        // The picker hides after every click, whether or not a listener is attached.
        NGUITools.SetActive(gameObject, false);
    }
}
