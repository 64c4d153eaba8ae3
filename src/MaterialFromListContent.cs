/*
 * Shows a detail panel for one item or one required game value: icon, coloured name, description,
 * an optional progress bar, and a list of MaterialFromItem entries that each lead somewhere the
 * player can go. Both RenewData overloads fill the header and then rebuild the entry list through
 * UnityHelper.ReShow, which uses _getItem to create entries. They then lay out the grid again and
 * show or hide the empty-state object. Clicking an entry closes the panel and passes the
 * Redirection to QuestUIHelper.QuestDirection, adding the missing count when progress was
 * requested.
 */
using UnityEngine;
using Destiny.Game;
using System;
using Destiny.Framework;
using System.Linq;
using System.Collections.Generic;

public class MaterialFromListContent : EffectAnimator
{
    /// <summary>
    /// Set to true in Awake and back to false in OnDestroy, so it is true while an instance of this
    /// panel exists.
    /// </summary>
    public static bool IsDisplay;


    public ItemIcon SourceItem;
    public UILabel SourceName;
    public UILabel SourceDesc;
    public ProgressBar SourceProgress;
    public Transform GridOuter;
    public GameObject ScrollObject;
    public GameObject EmptyObj;

    /// <summary>
    /// Pool of entry components reused across RenewData calls; ReShow and _getItem both read and
    /// fill it.
    /// </summary>
    List<MaterialFromItem> listFromItems = new List<MaterialFromItem>();

    private bool hasSource = false;
    /// <summary>
    /// Remembered by the MaterialItem overload so that OnGotoClick can later compute how many are
    /// still missing.
    /// </summary>
    private MaterialItem _curItem;
    private bool _needProgress;

    protected override void Awake()
    {
        base.Awake();
        IsDisplay = true;
        this.IsNotify = true;
    }

    void OnDestroy()
    {
        IsDisplay = false;
    }

    /// <summary>
    /// Wraps the Item in a MaterialItem whose ActuralNumber is the player's current count from the
    /// cached item list, then calls the MaterialItem overload. needProgress defaults to false here
    /// but to true on that overload. A null item returns at once and leaves the panel as it was.
    /// </summary>
    public void RenewData(Item item, bool needProgress = false)
    {
        if (item == null)
        {
            return;
        }

        MaterialItem temp = new MaterialItem()
            {
                ItemID = item.ItemID,
                Number = item.Number,
                ActuralNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, item.ItemID),
            };

        this.RenewData(temp, needProgress);

    }

    void OnGotoClick(Redirection red)
    {

        // The panel closes before the redirect is issued.
        Close(null);

        if (_needProgress && _curItem != null)
        {
            // StoneFragment uses the count carried on the item; other types read the cache again,
            // so they reflect changes made since the panel opened. Example: Number 10 and a
            // current count of 4 send 6 as missing and 10 as total.
            var acturalNum = _curItem.Data.Type == ItemType.StoneFragment
                                 ? _curItem.ActuralNumber
                                 : ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, _curItem.ItemID);
            QuestUIHelper.QuestDirection(red, _curItem.ItemID, _curItem.Number - acturalNum, _curItem.Number);
        }
        else
        {
            QuestUIHelper.QuestDirection(red);
        }

    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
    }

    public void RenewData(MaterialItem item, bool needProgress = true)
    {
        // Stored before the null check, so a null item also clears _curItem, and later clicks take
        // the plain redirect branch.
        _curItem = item;
        _needProgress = needProgress;

        if (item == null || item.Data == null)
        {
            return;
        }

        SourceItem.SetItemData(item.ToItem());

        SourceName.text = item.Data.Name;
        SourceName.color = UIHelper.GetColorByRarity(item.Data.Rarity);
        SourceDesc.text = item.Data.Description;

        if (needProgress)
        {
            // The bar is shown or hidden by scaling it, not by activating it.
            SourceProgress.transform.localScale = Vector3.one;
            int acturalNumber = item.Data.Type == ItemType.StoneFragment
                                    ? item.ActuralNumber
                                    : ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, item.ItemID);
            SourceProgress.SetValue(acturalNumber, item.Number);
        }
        else
        {
            SourceProgress.transform.localScale = Vector3.zero;
        }

        // ReShow matches the pool to FromList, calling _getItem for each index.
        UnityHelper.ReShow(listFromItems, item.Data.FromList, _getItem);
        //排序 
        var tempList = listFromItems.OrderBy(t => t.IsLocked).ThenBy(t => t.Index).ToList();

        for (int i = 0; i < tempList.Count; i++)
        {
            MaterialFromItem itemr = tempList.Get(i);

            // Sibling order is what RepositionUITable lays out next.
            itemr.transform.SetSiblingIndex(i);
        }

        UnityHelper.RepositionUITable(GridOuter.gameObject);
        // Switching the scroll object off and on makes its OnDisable and OnEnable run after the
        // relayout.
        ScrollObject.SetActive(false);
        ScrollObject.SetActive(true);

        // An empty FromList leaves hasSource false, and EmptyObj is then scaled to one.
        this.hasSource = item.Data.FromList.Count > 0;
        
        EmptyObj.transform.localScale = !hasSource ? Vector3.one : Vector3.zero;
    }

    /// <summary>
    /// Shows one Redirection of the given type in place of a source list, so no sorting is needed.
    /// This overload does not touch _curItem or _needProgress, which keep the values from the last
    /// MaterialItem call.
    /// </summary>
    public void RenewData(GameValue requireValue, RedirectionType type, string desc, bool needProgress)
    {
        if (requireValue == null)
        {
            return;
        }

        SourceItem.SetGameValue(requireValue);

        // The header name is the translated enum name of the value's type.
        SourceName.text = TranslationHelper.Translate(UnityHelper.EnumToString(requireValue.Type));

        SourceDesc.text = desc;

        if (needProgress)
        {
            SourceProgress.transform.localScale = Vector3.one;

            // The current amount is read from the player's cached state and shown against
            // requireValue.Value.
            var acturalNumber = GameValueHelper.GetGameValue(LocalCache.Gamer, requireValue.Type);
            SourceProgress.SetValue(acturalNumber, requireValue.Value);
        }
        else
        {
            SourceProgress.transform.localScale = Vector3.zero;
        }


        List<Redirection> formList = new List<Redirection>()
            {
                new Redirection()
                {
                    Type = type,
                },
            };

        UnityHelper.ReShow(listFromItems, formList, _getItem);


        UnityHelper.RepositionUITable(GridOuter.gameObject);
        ScrollObject.SetActive(false);
        ScrollObject.SetActive(true);

        // The list always has one entry here, so the empty-state object is always hidden.
        this.hasSource = true;

        EmptyObj.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Factory passed to ReShow. It takes or creates the entry at index from the prefab path under
    /// GridOuter, resets its local position and rotation, and wires its click to OnGotoClick. It
    /// also stores the index that the sort uses as a tie-breaker.
    /// </summary>
    MaterialFromItem _getItem(int index)
    {
        MaterialFromItem itemr = UnityHelper.CreateComponent(listFromItems, index, "UI/Components/Package/MaterialFromItem", GridOuter);

        itemr.transform.localPosition = Vector3.zero;

        itemr.transform.localRotation = Quaternion.Euler(Vector3.zero);

        itemr.OnGotoAction = OnGotoClick;
        itemr.Index = index;
        return itemr;
    }
}
