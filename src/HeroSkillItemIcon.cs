/*
 * Shows one ability book in a selectable grid: the item icon with count, a dark overlay when the
 * book is not owned, and a selection marker that the owner toggles. A click passes this icon to
 * OnSelectAction.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HeroSkillItemIcon : MonoBehaviour, IDataFill
{
    public Transform transSelect;
    public ItemIcon iconAbility;
    public Transform transDark;
    public System.Action<HeroSkillItemIcon> OnSelectAction;

    private AbilityBook_UI mBook;
    private Item mItem;

    public ItemSource Book
    {
        get { return mItem == null ? null : mItem.Data; }
    }

    public bool HasBook
    {
        get { return mBook != null && mBook.HasBook; }
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = onItemClick;
    }

    public void SetData(object obj)
    {
        mBook = (AbilityBook_UI)obj;

        if (mBook == null)
        {
            return;
        }

        // An unowned book still gets an Item built from ItemID so its icon can be drawn.
        mItem = !mBook.HasBook ? new Item(mBook.ItemID) : mBook.Item;

        iconAbility.SetItemData(mItem);
        iconAbility.NeedNum = true;
        transDark.localScale = !mBook.HasBook ? Vector3.one : Vector3.zero;
        // Each fill clears the selection. The owner reselects through IsSelected.
        IsSelected = false;
    }

    private void onItemClick(GameObject go)
    {
        if (OnSelectAction != null)
        {
            OnSelectAction(this);
        }
    }

    public bool IsSelected
    {
        set
        {
            transSelect.localScale = !value ? Vector3.zero : Vector3.one;
        }
    }
}
