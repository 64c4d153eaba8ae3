/*
 * Shows where a skill book can be obtained. RenewData shows the book's ability icon, name and
 * description, then builds one MaterialFromItem for each Redirection in the item's FromList.
 * Choosing an entry closes the popup and calls QuestUIHelper.QuestDirection with that redirection
 * and the book's ItemID. Passing a null item closes the popup instead.
 */
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;
public class SkillBookFromListContent : EffectAnimator
{
    public UILabel txtTitle;
    public UILabel txtNameLevel;

    public UILabel txtDesc;

    public AbilityIcon iconAbility;

    public UIGrid gridOuter;

    public UIScrollView mScroller;

    public UILabel txtEmpty;

    private ItemSource _itemData;

    private List<MaterialFromItem> listFromList = new List<MaterialFromItem>();
	
	void Start () {
        txtEmpty.text = TranslationHelper.Translate("Msg_ZWLYTJ");
        txtTitle.text = TranslationHelper.Translate("Msg_HDTJ");
	}

    public void RenewData(ItemSource itemData)
    {
        _itemData = itemData;
        if(itemData == null)
        {
            Close();
            return;
        }
        var abilityData = SourceCache<AbilitySource>.GetSource(itemData.AbilityID);
        // If the ability source is missing, the earlier icon, text and list stay on screen.
        if(abilityData == null)
        {
            return;
        }
        iconAbility.SetAbilityData(abilityData);
        txtDesc.text = UIHelper.GetAbilityDescription(abilityData.Description,1);
        txtNameLevel.text = string.Format("{0}  {1}{2}", abilityData.Name,abilityData.Rarity.ToInt(),TranslationHelper.Translate("Msg_Jnn"));
        // ReShow matches the entries to FromList and creates missing ones through _getItem.
        UnityHelper.ReShow<MaterialFromItem, Redirection>(listFromList, itemData.FromList, _getItem);
        gridOuter.Reposition();

        UnityHelper.SetGOActive(mScroller,false);
        UnityHelper.SetGOActive(mScroller,true);

        bool hasFroms = itemData.FromList.Count > 0;
        // The empty hint is shown, by scale, only when FromList has no entries.
        txtEmpty.transform.localScale = hasFroms ? UnityEngine.Vector3.zero : UnityEngine.Vector3.one;
    }

    private void OnGotoClick(Redirection red)
    {
        this.Close();
        // The popup closes first, and navigation happens only if an item is stored.
        if (_itemData != null)
        { 
            QuestUIHelper.QuestDirection(red, _itemData.ItemID, 1, 1);
        }
    }

    private MaterialFromItem _getItem(int index)
    {
        // New entries are created under the grid and wired to OnGotoClick; their transforms are
        // reset so the grid places them.
        var item = UnityHelper.CreateComponent<MaterialFromItem>(listFromList, index, "UI/Components/Package/MaterialFromItem", gridOuter.transform);
        item.transform.localPosition = UnityEngine.Vector3.zero;
        item.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
        item.OnGotoAction = this.OnGotoClick;
        return item;
    }
}
