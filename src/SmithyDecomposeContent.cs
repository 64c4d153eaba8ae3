/*
 * Lists the player's ore and equipment items, lowest rarity first, as a grid of selectable rows,
 * and records how many of each to decompose in listSelectedItem, which the decompose button hands
 * to a confirm panel. Clicking a row opens a quantity editor bound to CurrentEquip. The min, max,
 * step buttons and typed input all go through SetEquipNum, which writes the count to the row and
 * calls UpdateSelectList. UpdateSelectList stores the count, redraws the gain icons when the
 * edited item changed, and re-enables the buttons through RefreshStatusAndGain. Auto-select
 * applies one rarity and level rule across the visible rows.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SmithyDecomposeContent : MonoBehaviour
{
    public GameObject BtnAutoSelect;
    public GameObject BtnSellAllReagent;
    public GameObject BtnCancelSelect;


    public GameValueIcon iconCoin;
    public GameValueIcon iconBlueCoin;
    public GameValueIcon iconPurpleCoin;

    public Transform EquipGrid;
    /// <summary>
    /// Row components reused by ReShow; rows for items no longer listed stay in the cache, which is
    /// why auto-select filters on activeSelf.
    /// </summary>
    private List<SmithyDecomposeItem> listCacheItems = new List<SmithyDecomposeItem>();
    private SmithyBuildingController _controller;
    /// <summary>
    /// Entries are new Item objects keyed by ItemID whose Number is the count to decompose, not the
    /// stack size; zero-count entries stay until the decompose click prunes them.
    /// </summary>
    private List<Item> listSelectedItem;

    public ItemIcon ClickItemIcon;
	/// <summary>
	/// Row whose quantity editor is open; null while the editor is closed, which stops
	/// UpdateSelectList from redrawing gain icons.
	/// </summary>
	private SmithyDecomposeItem CurrentEquip;
    public GameObject SelectEquipObj;
    public UIInput TxtSelectNum;
    public UILabel TxtSelectItemName;
    public UILabel TxtSelectItemNum;

    public List<GameValueIcon> listGainCoin;
	/// <summary>
	/// Count shown in the editor; the step buttons change it and then push it through SetEquipNum.
	/// </summary>
	private int CurrentNum;
    public UIGrid gridCoinOuter;

    public GameObject BtnMax, BtnMin, BtnReduce, BtnIncrease;
    public UIScrollView ScrollView;

    private EquipQualityPanel _equipQualityPanel;
    private void Awake()
    {
        this.listSelectedItem = new List<Item> { };
        this._controller = FindObjectOfType<SmithyBuildingController>();
    }

    private void Start() {
        UIEventListener.Get(BtnAutoSelect).onClick = this.OnAutoSelectClick;
        UIEventListener.Get(BtnSellAllReagent).onClick = this.OnDecomposeClick;
        UIEventListener.Get(BtnCancelSelect).onClick = this.OnCancelSelectClick;

        UIEventListener.Get(BtnMax).onClick = this.OnMaxClick;
		UIEventListener.Get(BtnMin).onClick = this.OnMinClick;
		UIEventListener.Get(BtnReduce).onClick = this.OnDescendingClick;
		UIEventListener.Get(BtnIncrease).onClick = this.OnIncreaseClick;

		ScrollView.onDragStarted += OnScrollDrag;
        ClickItemIcon.ShowTip = true;
    }

    public void Refresh()
    {       
        // Closing the editor first clears CurrentEquip, so the later steps cannot redraw gain
        // icons for a row that may no longer match the list.
        this.SelectEquip(null);
        this.listSelectedItem.Clear();
        this.RefreshStatusAndGain();
        this.RefreshEquipList();
        this._refreshEquipChip();
    }
    private void RefreshEquipList()
    {
		// OrderBy is stable, so items of equal rarity keep their order from ItemList.
		List<Item> listData = LocalCache.Gamer.ItemList.FindAll(t => t.Data.Type == ItemType.Ore || t.Data.Type == ItemType.Equip).OrderBy(t => t.Data.Rarity).ToList();
		this.listCacheItems.ReShow<SmithyDecomposeItem, Item>(listData, this._getSmithyDecomposeItem);

        UnityHelper.RepositionUITable(this.EquipGrid.gameObject);
    }

    private void _refreshEquipChip()
    {
        this.iconCoin.SetData(GameValueType.ForgeCoin, LocalCache.Gamer.ForgeCoin);
        this.iconBlueCoin.SetData(GameValueType.ForgeCoinBlue, LocalCache.Gamer.ForgeCoinBlue);
        this.iconPurpleCoin.SetData(GameValueType.ForgeCoinPurple, LocalCache.Gamer.ForgeCoinPurple);
    }

    private void OnEquipClick(SmithyDecomposeItem item)
    {
        // A row that is already selected is cleared to zero instead of reopened, and the editor
        // closes only if it was showing that row; an unselected row opens the editor with its
        // whole stack chosen.
        if (item.IsSelected)
        {
            item.DecomposeNum = 0;
            this.UpdateSelectList(item.itemData, 0);
            if (item == this.CurrentEquip)
            {
                this.CurrentEquip = null;
                NGUITools.SetActive(SelectEquipObj, false);
            }
        }
        else 
        {
            this.SelectEquip(item);   
        }
    }


	private void OnDecomposeClick(GameObject go)
	{
		// Zero entries are pruned here, so the confirm panel receives only items with a count; if
		// none remain, a message is shown instead.
		this.listSelectedItem.RemoveAll(t => t.Number == 0);
		if (!CollectionHelper.Has<Item>(this.listSelectedItem, t => t.Number > 0))
		{
            UIManager.ShowTransMessage(this, "Msg_HasNotChooseMaterial", false);
			return;
		}

		DecomposeConfirm.RenewData(this.listSelectedItem);
	}                                         
	public void OnCancelSelectClick(GameObject go)
	{
		// Resets every cached row, including inactive ones, so none keeps a stale count after the
		// next ReShow.
		for (int i = 0; i < this.listCacheItems.Count; i++)
		{
			this.listCacheItems[i].DecomposeNum = 0;
			this.listCacheItems[i].IsClicked = false;
		}

        this.SelectEquip(null);
        this.listSelectedItem.Clear();
        this.RefreshStatusAndGain();
	}

    public EquipQualityPanel EquipQualityPanel
    {
        get
        {
            // Created on first access under this transform and reused afterwards.
            if (this._equipQualityPanel == null)
            {
                this._equipQualityPanel = UnityHelper.CreateContent<EquipQualityPanel>(this, "UI/Components/Smithy/EquipQualityPanel", this.transform);
            }
            return this._equipQualityPanel;
        }
    }
    private void OnAutoSelectClick(GameObject go)
    {
        this.EquipQualityPanel.Show(this.OnQualitySelect);
    }
    /// <summary>
    /// Example with rarity Rare, lowerThenLevel true and player level 30: a Rare item with
    /// RequireLevel 20 gets its full stack, one with RequireLevel 30 gets 0 because the test is
    /// strictly less, and anything above Rare gets 0. Every visible row gets an entry written,
    /// zeros included.
    /// </summary>
    private void OnQualitySelect(Rarity rarity, bool lowerThenLevel)
    {
        // The editor is closed first so the many UpdateSelectList calls below skip the gain-icon
        // redraw.
        this.SelectEquip(null);

        List<SmithyDecomposeItem> listItems = this.listCacheItems.FindAll(t => t.gameObject.activeSelf).ToList();
        int count = listItems.Count;
        for (int i = 0; i < count; i++)
        {
            SmithyDecomposeItem itemUI = listItems[i];
            if (itemUI.itemData.Data.Rarity <= rarity)
            {
                if (!lowerThenLevel || (lowerThenLevel && itemUI.itemData.Data.RequireLevel < LocalCache.Gamer.Level))
                {
                    itemUI.DecomposeNum = itemUI.itemData.Number;
                    this.UpdateSelectList(itemUI.itemData, itemUI.itemData.Number);
                    continue;
                }
            }
            itemUI.DecomposeNum = 0;
            this.UpdateSelectList(itemUI.itemData, 0);
        }
    }
    /// <summary>
    /// Only hides the editor; CurrentEquip stays set, so the input and step handlers still act on
    /// that row.
    /// </summary>
    private void OnScrollDrag() {
        NGUITools.SetActive(SelectEquipObj, false);
    }
    /// <summary>
    /// Opening an item always starts with its whole stack selected, overwriting any count chosen
    /// for it earlier.
    /// </summary>
    private void SelectEquip(SmithyDecomposeItem item)
    {
        // The previous row loses its clicked highlight in every case, even when the same row is
        // chosen again.
        if (CurrentEquip != null)
        {
            CurrentEquip.IsClicked = false;
        }
        if (item == null)
        {
            CurrentEquip = null;
            NGUITools.SetActive(SelectEquipObj, false);
        }
        else
        {
            // Switching to another row deactivates the editor before activating it again below.
            if (CurrentEquip != item)
            {
                NGUITools.SetActive(SelectEquipObj, false);
            }
            CurrentEquip = item;
            NGUITools.SetActive(SelectEquipObj, true);
            ClickItemIcon.SetData(item.itemData);
            this.SetEquipNum(item.itemData.Number);
            this.UpdateSelectList(item.itemData, item.itemData.Number);
        }
    }
	/// <summary>
	/// Finds the entry by ItemID and overwrites its count, or adds a new Item with that ID and
	/// count; the list is then rebuilt with Distinct into a new List.
	/// </summary>
	private void UpdateSelectList(Item item, int number)
	{
		var select = ItemHelper.GetItem(this.listSelectedItem, item.ItemID);
        if (select != null) {
            select.Number = number;
        }
        else {
            ItemHelper.AddItem(this.listSelectedItem, new Item(item.ItemID, number));
        }
		this.listSelectedItem = this.listSelectedItem.Distinct().ToList();
		if (CurrentEquip != null && CurrentEquip.itemData.ItemID == item.ItemID)
		{
			// Gain values fill the icons from index 0 in order, and length counts how many were
			// filled. Example: 2 values and 4 icons fill icons 0 and 1.
			var list = SmithyUIHelper.GetDecomposeForgeValue(item.Data, number);
			var length = 0;
			for(int i= 0 ;i < list.Count; i++){
				var icon = CollectionHelper.Get(listGainCoin, i);
				if(icon != null){
					icon.SetData(CollectionHelper.Get(list,i));
					length ++;
				}
			}

			// Legendary or higher weapons add one more icon for
			// GlobalVar.PurpleEquipDecomposeGainItem. Its count comes from the row's DecomposeNum,
			// which SetEquipNum sets before calling here. In the example it fills icon 2.
			if (CurrentEquip.itemData.IsEquip && CurrentEquip.itemData.Data.EquipPosition == EquipPosition.Weapon && CurrentEquip.itemData.Data.Rarity >= Rarity.Legendary) {
				var icon = CollectionHelper.Get(listGainCoin, length);
				if(icon != null){
                    icon.SetData(new Item(GlobalVar.PurpleEquipDecomposeGainItem,CurrentEquip.DecomposeNum));
					length ++;
				}
			}

			// Icons past the last filled one are hidden; in the example only icon 3.
			for(int i=length ;i < listGainCoin.Count; i++){
				var icon = CollectionHelper.Get(listGainCoin,i);
				if(icon != null){
                    UnityHelper.SetGOActive(icon, false);
				}
			}
			gridCoinOuter.Reposition();
		}

        this.RefreshStatusAndGain();
	}

    private void RefreshStatusAndGain()
    {
        if (this.listSelectedItem == null)
        {
            return;
        }

        // The decompose and cancel buttons are enabled only while some entry has a count above
        // zero.
        bool hasSelect = CollectionHelper.Has<Item>(this.listSelectedItem, t => t.Number > 0);
        this.BtnSellAllReagent.SetButtonEnable(hasSelect);
        this.BtnCancelSelect.SetButtonEnable(hasSelect);
    }

	/// <summary>
	/// No clamping here; callers keep number between 0 and the stack size. Updates the input, the
	/// "count/stack" label, the row's DecomposeNum and the selection entry, in that order.
	/// </summary>
	private void SetEquipNum(int number)
	{
		this.CurrentNum = number;
		TxtSelectNum.value = this.CurrentNum.ToString();
        if (CurrentEquip != null) {
            TxtSelectItemName.text = CurrentEquip.itemData.Data.Name;
            TxtSelectItemNum.text = string.Format("{0}/{1}", this.CurrentNum, CurrentEquip.itemData.Number);
            CurrentEquip.DecomposeNum = this.CurrentNum;
            UpdateSelectList(CurrentEquip.itemData, CurrentNum);
        }
	}		  
	/// <summary>
	/// Text that fails to parse changes nothing. Example with a stack of 5: "9" becomes 5 and "-3"
	/// becomes 0.
	/// </summary>
	public void OnInputChange()
	{
		var num = TxtSelectNum.value;
		var number = 0;
		if(int.TryParse(num,out number)){
			number = Mathf.Max(0, number);
			number = Mathf.Min(number, CurrentEquip.itemData.Number);
			this.SetEquipNum(number);
		}
	}		  
	private void OnMinClick(GameObject go)
	{
		if (this.CurrentEquip != null)
		{
			this.CurrentNum = 0;
			this.SetEquipNum(this.CurrentNum);
		}
	}
	private void OnMaxClick(GameObject go)
	{
		if (this.CurrentEquip != null)
		{
			this.CurrentNum = this.CurrentEquip.itemData.Number;
			this.SetEquipNum(this.CurrentNum);
		}
	}
	private void OnIncreaseClick(GameObject go)
	{
		if (this.CurrentEquip != null)
		{
			this.CurrentNum ++;
			// Capped at the stack size, so pressing at the maximum keeps the same count.
			this.CurrentNum = Mathf.Min(this.CurrentNum, this.CurrentEquip.itemData.Number);
			this.SetEquipNum(this.CurrentNum);
		}
	}
	private void OnDescendingClick(GameObject go)
	{
		if (this.CurrentEquip != null)
		{
			this.CurrentNum --;
			// Floored at zero, so pressing at zero leaves the count at 0.
			this.CurrentNum = Mathf.Max(0, this.CurrentNum);
			this.SetEquipNum(this.CurrentNum);
		}
	}
	/// <summary>
	/// Row factory passed to ReShow; each new row reports clicks to OnEquipClick.
	/// </summary>
	private SmithyDecomposeItem _getSmithyDecomposeItem(int index)
	{
		var item = UnityHelper.CreateComponent<SmithyDecomposeItem>(this.listCacheItems, index, "UI/Components/Smithy/SmithyDecomposeItem", this.EquipGrid);
		item.ItemClickEvent = this.OnEquipClick;
		return item;
	}

    public SmithyDecomposeConfirmContent DecomposeConfirm
    {
        get
        {
            // Created on first use under this transform and reused for every later decompose
            // click.
            if (this._decomposeConfirm == null)
            {
                this._decomposeConfirm = UnityHelper.CreateContent<SmithyDecomposeConfirmContent>(this, "UI/Components/Smithy/SmithyDecomposeConfirmContent", this.transform);
            }
            return this._decomposeConfirm;
        }
    }
    private SmithyDecomposeConfirmContent _decomposeConfirm;

}
