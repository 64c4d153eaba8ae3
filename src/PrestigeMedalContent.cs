/*
 * Panel with one medal per reputation source, in the order the source cache returns them. Clicking
 * a medal asks the building controller to make that reputation the crown. RefreshDisplay activates
 * the panel itself, then rebuilds and lays out the list. _controller must be set before a medal is
 * clicked.
 */
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class PrestigeMedalContent : MonoBehaviour
{
    public Transform ListParent;
    [HideInInspector]
    public ShopBuildingController _controller;
    private List<PrestigeMedalItem> list_cache_items = new List<PrestigeMedalItem>();

    public void RefreshDisplay()
    {
        NGUITools.SetActive(gameObject, true);
        List<ReputationSource> sources = SourceCache<ReputationSource>.GetSourceList().ToList();
        // Medals are reused by index from list_cache_items.
        UnityHelper.ReShow<PrestigeMedalItem, ReputationSource>(list_cache_items, sources, _getMedalItem);
        UnityHelper.RepositionUITable(ListParent.gameObject);
    }

    void OnItemClick(GameObject go)
    {
        PrestigeMedalItem item = go.GetComponent<PrestigeMedalItem>();
        // A click on an object without a medal component, or on a medal without data, does
        // nothing.
        if (item == null || item.reputationData == null)
        {
            return;
        }

        _controller.SetReputationCrown(item.reputationData.ReputationID);
    }

    private PrestigeMedalItem _getMedalItem(int index)
    {
        // New medals are created only when no pooled item exists at this index.
        PrestigeMedalItem item = UnityHelper.GetOrCreateNewComponent(list_cache_items, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prestige/PrestigeMedalItem", 0, 0, 0);
            go.transform.parent = ListParent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            // The listener is attached only when the medal is created and sits on its root object,
            // which is why OnItemClick looks the medal up on the clicked object.
            UIEventListener.Get(go).onClick = OnItemClick;
            return go.GetComponent<PrestigeMedalItem>();
        });
        return item;
    }
}
