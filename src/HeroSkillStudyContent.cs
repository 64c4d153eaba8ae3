/*
 * Lets the player choose a skill book for one hero ability and learn from it. RenewData stores the
 * Ability_UI and builds one HeroSkillItemIcon for each book that HeroUIHelper.GetAbilityBookItems
 * returns. It also resets the preview. Clicking an icon goes through onBookSelectHandler, which
 * makes that icon the single selection and fills the preview from the book's ability source.
 * Confirm sends a LearnAbilityFromBook request with the hero, ability and book item IDs, then
 * closes the panel. Add opens a SkillBookFromListContent, created on first use, for the selected
 * book.
 */
using Destiny.Game;
using System.Collections.Generic;
using Destiny.Framework;

public class HeroSkillStudyContent : EffectAnimator
{
    public UnityEngine.GameObject ChoosedObj;

    public AbilityIcon iconAbility;

    public UILabel txtName;

    public UILabel txtDesc;

    public UILabel txtUnChoosed;

    public UILabel txtTips;

    public ButtonBase btnConfirm;

    public ButtonBase btnCancel;

    public ButtonBase btnAdd;

    public UILabel txtAddLabel;

    public UIGrid gridBooksOuter;

    public UIScrollView mScroller;

    private Destiny.Game.Ability_UI myAbilityUI;

    private List<HeroSkillItemIcon> ListIcons = new List<HeroSkillItemIcon>();

    /// <summary>
    /// The selected book icon. Null means nothing is chosen, and RenewData then shows the unchosen
    /// hint instead of the preview and the add label.
    /// </summary>
    private HeroSkillItemIcon curItemIcon = null;

    private SkillBookFromListContent _skillFromListCtx;

    private void Start ()
    {
        UIEventListener.Get(btnConfirm.gameObject).onClick = onLearnClick;
        UIEventListener.Get(btnAdd.gameObject).onClick = onAddClick;

        txtUnChoosed.text = TranslationHelper.Translate("Msg_QXZYGJNSXX");
        txtAddLabel.text = TranslationHelper.Translate("Msg_CKHDTJ");
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clearing the selection here means that a reopened panel starts with nothing chosen.
        curItemIcon = null;
    }

    public void RenewData(Destiny.Game.Ability_UI abilityUI)
    {
        myAbilityUI = abilityUI;
        UnityHelper.SetGOActive(txtUnChoosed, curItemIcon == null);
        UnityHelper.SetGOActive(ChoosedObj, curItemIcon != null);
        UnityHelper.SetGOActive(txtAddLabel, curItemIcon != null);
        iconAbility.Reset();
        txtDesc.text = string.Empty;
        txtName.text = string.Format("{0}  {1}{2}", abilityUI.Data.Name, abilityUI.Data.Rarity.ToInt(), TranslationHelper.Translate("Msg_Jnn"));
        List<AbilityBook_UI> bookItems = HeroUIHelper.GetAbilityBookItems(myAbilityUI.Hero, myAbilityUI.Ability);
        // ReShow matches ListIcons to bookItems and creates any missing icons through _getIcon, so
        // every new icon has its select callback wired.
        UnityHelper.ReShow<HeroSkillItemIcon, AbilityBook_UI>(ListIcons, bookItems, _getIcon);
        gridBooksOuter.Reposition();

        UnityHelper.SetGOActive(mScroller,false);
        UnityHelper.SetGOActive(mScroller,true);

        bool hasBooks = bookItems.Count > 0;
        txtTips.text = hasBooks ? "" + TranslationHelper.Translate("Msg_xXHJFGYYJN") + "" : "" + TranslationHelper.Translate("Msg_SWHDKxXDJNS")+"";
        // Confirm stays disabled after every refresh. Only onBookSelectHandler enables it, and
        // only for a book the player holds.
        btnConfirm.SetButtonEnable(false);

    }

    private void onBookSelectHandler(HeroSkillItemIcon item)
    {
        // Deselecting the previous icon keeps at most one icon marked as selected.
        if (curItemIcon != null)
        {
            curItemIcon.IsSelected = false;
        }
        curItemIcon = item;
        curItemIcon.IsSelected = true;
        // An icon without a book still becomes the selection and shows as selected, but the
        // preview, confirm and add label are left as they were.
        if (curItemIcon.Book == null)
        {
            return;
        }
        UnityHelper.SetGOActive(txtUnChoosed, curItemIcon == null);
        UnityHelper.SetGOActive(ChoosedObj, curItemIcon != null);
        var source = SourceCache<AbilitySource>.GetSource(curItemIcon.Book.AbilityID);
        iconAbility.SetAbilityData(source);
        txtDesc.text = UIHelper.GetAbilityDescription(source.Description, 1);
        txtName.text = string.Format("{0}  {1}{2}", source.Name, source.Rarity.ToInt(), TranslationHelper.Translate("Msg_Jnn"));
        if (curItemIcon.HasBook)
        {
            btnConfirm.SetButtonEnable(true);
        }
        UnityHelper.SetGOActive(txtAddLabel, true);
    }

    private void onLearnClick(UnityEngine.GameObject go)
    {
        // Ignores clicks before RenewData, with no selection, or when the selected book is not
        // held (HasBook false).
        if (curItemIcon == null || myAbilityUI == null || !curItemIcon.HasBook)
        {
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.LearnAbilityFromBook, myAbilityUI.Hero.HeroID, myAbilityUI.AbilityID, curItemIcon.Book.ItemID);
        Close ();
    }

    private void onAddClick(UnityEngine.GameObject go)
    {
        if(curItemIcon == null)
        {
            return;
        }
        // Add needs a selection and passes that icon's Book to the popup.
        UnityHelper.SetGOActive(FromListContent, true);
        FromListContent.RenewData(curItemIcon.Book);
    }

    /// <summary>
    /// Creates the popup on first access under this panel's transform and reuses it afterwards.
    /// </summary>
    private SkillBookFromListContent FromListContent
    {
        get
        {
            if(_skillFromListCtx == null)
            {
                _skillFromListCtx = UnityHelper.CreateContent<SkillBookFromListContent>(this, "UI/Components/Hero/Ability/SkillBookFromListContent", transform);
            }
            return _skillFromListCtx;
        }
    }

    private HeroSkillItemIcon _getIcon(int index)
    {
        var icon = UnityHelper.CreateComponent<HeroSkillItemIcon>(ListIcons, index, "UI/Components/Hero/Ability/HeroSkillItemIcon", gridBooksOuter.transform);
        // Zeroes the local rotation and position so the grid's Reposition alone decides where each
        // icon sits.
        icon.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
        icon.transform.localPosition = UnityEngine.Vector3.zero;
        icon.OnSelectAction = onBookSelectHandler;
        return icon;
    }
}
