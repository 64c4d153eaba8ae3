/*
 * Shows one pet's rune suits one at a time. The user switches suits through numbered tabs or the
 * left and right arrows, and the component marks which suit is active. SetData binds the pet and
 * fills the tabs, then renewRune draws the chosen suit: its rune items, its suit trait icons, the
 * arrow states and the locked or selectable status. curRuneID holds the id of the suit on screen
 * and is shared by every click handler. Clicking a rune item asks the window controller to open
 * the detail panel, so SetController must be called before any item is clicked.
 */
using System.Collections.Generic;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GodRuneTabContent : MonoBehaviour
{
    public UILabel txtName;
    public GameObject BtnLeft;
    public GameObject BtnRight;
    public Transform transOuter;
    public List<GodRuneTraitIcon> ListTraitIcon;
    public UIGrid TabOuter;
    public List<TabButtonBase> ListTabs;
    public UILabel TxtLocked;
    public GameObject BtnUse;
    public UISprite spChecked;
    public Pet CurrentPet;

    private GodWindowController _godWindowController;
    private RuneSuitSource curRuneSuit;
    /// <summary>
    /// Holds a suit id, not a rune id: the id of the suit currently displayed, or 0 before any suit
    /// is drawn.
    /// </summary>
    private int curRuneID;
    /// <summary>
    /// Rune item components, handed to UnityHelper.CreateComponent by index and created under
    /// transOuter.
    /// </summary>
    private List<GodRuneItem> listRuneItems = new List<GodRuneItem>();
    private List<int> listSuitID = new List<int>();

    public void SetController(GodWindowController controller)
    {
        _godWindowController = controller;
    }

    private void Start()
    {
        UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
        UIEventListener.Get(BtnRight).onClick = OnRightClick;
        UIEventListener.Get(BtnUse.gameObject).onClick = onToggleClick;
        for (int i = 0, imax = ListTabs.Count; i < imax; i++)
        {
            UIEventListener.Get(ListTabs.Get(i).gameObject).onClick = this.OnTabClicked;
        }
    }

    public void SetData(Pet pet)
    {
        CurrentPet = pet;
        // A pet with no current suit (0) is given the first suit of its data list, which changes
        // the pet object itself.
        if (pet.RuneSuitID == 0) pet.RuneSuitID = pet.Data.SuitList.Get(0);
        // This assigns the pet data's own list object, not a copy.
        listSuitID = pet.Data.SuitList;
        renewTabs();
        // Keeps showing the suit the user was viewing when that suit is still in the list.
        // Otherwise it falls back to the pet's current suit.
        if (listSuitID.FindIndex(t => t == curRuneID) != -1)
            renewRune(curRuneID);
        else
            renewRune(pet.RuneSuitID);
    }

    public void RenewRune()
    {
        // A full refresh that rebuilds the tabs and redraws the shown suit from CurrentPet.
        SetData(CurrentPet);
    }

    // ReSharper disable once InconsistentNaming
    private void renewRune(int runeSuitID)
    {
        var runeSuit = SourceCache<RuneSuitSource>.GetSource(runeSuitID);
        if (runeSuit == null) return;
        txtName.text = runeSuit.Name;
        var petRuneSuit = CurrentPet.RuneSuitList.Find(t => t.RuneSuitID == runeSuitID);
        curRuneSuit = runeSuit;
        curRuneID = runeSuitID;
        // Item i gets the suit's i-th rune id and then the pet's owned copy of that rune, or null
        // when the pet does not own it.
        for (var i = 0; i < runeSuit.RuneList.Count; i++)
        {
            var start = GetItem(i);
            var rune = runeSuit.RuneList.Get(i);
            start.SetData(rune);
            start.RenewData(petRuneSuit != null ? petRuneSuit.RuneList.Find(t => t.RuneID == rune) : null);
        }
        renewAbility(petRuneSuit, runeSuit);
        renewBtn();
        renewStatus(petRuneSuit, runeSuit);

        var tempTab = ListTabs.Find(t => t.Value == runeSuitID);
        // Checks the tab whose Value matches, so the tab strip follows arrow navigation.
        if (tempTab != null) tempTab.Checked = true;
    }

    private void renewAbility(PetRuneSuit runeSuit, RuneSuitSource runeSuitData)
    {
        // The number of owned runes in the suit is passed to every trait icon, with 0 when the pet
        // owns none of the suit.
        var count = runeSuit == null ? 0 : runeSuit.RuneList.Count;
        var traitIconList = runeSuitData.SuitAbilityList;
        // Icons beyond the ability count are hidden by zero scale. For example, 3 abilities with 5
        // icons leaves icons 3 and 4 hidden.
        for (int i = 0, imax = ListTraitIcon.Count; i < imax ; i++)
        {
            var icon = ListTraitIcon.Get(i);
            if (traitIconList.Count > i)//只显示有的
            {
                var ability = traitIconList.Get(i);
                icon.SetAbility(ability, count);
                icon.transform.localScale=Vector3.one;
            }
            else
            {
                icon.transform.localScale = Vector3.zero;
            }
        }
        
    }

    /// <summary>
    /// 设置当前符石与按钮的状态
    /// </summary>
    private void renewBtn()
    {
        // With 3 suits, index 0 grays only the left arrow and index 2 grays only the right. With a
        // single suit, both arrows are grayed.
        var idx = listSuitID.IndexOf(curRuneID);
        UIHelper.SetGray(BtnRight, false);
        UIHelper.SetGray(BtnLeft, false);
        if (idx <= 0)
            UIHelper.SetGray(BtnLeft, true);
        if (idx >= listSuitID.Count - 1)
            UIHelper.SetGray(BtnRight, true);
    }

    private void renewStatus(PetRuneSuit runeSuit,RuneSuitSource runeSuitData)
    {
        // A suit can be chosen only once the pet reaches its required level. The check mark shows
        // when the displayed suit is the pet's current one.
        if (runeSuitData.RequireLevel <= CurrentPet.Level)
        {
            TxtLocked.alpha = 0;
            NGUITools.SetActive(BtnUse.gameObject, true);
            spChecked.alpha = CurrentPet.RuneSuitID == runeSuitData.RuneSuitID ? 1 : 0;
        }
        else
        {
            NGUITools.SetActive(BtnUse.gameObject, false);
            TxtLocked.alpha = 1;
            // The lock message is assembled from several translated pieces around the required
            // level.
            TxtLocked.text = string.Format(TranslationHelper.Translate("Msg_XYTS") + "{0}" + TranslationHelper.Translate("Msg_J") + "" + TranslationHelper.Translate("Msg_JSn") + "", runeSuitData.RequireLevel);
        }
    }

    /// <summary>
    /// 设置标签按钮
    /// </summary>
    private void renewTabs()
    {
        for (int i = 0, imax = ListTabs.Count; i < imax; i++)
        {
            var tab = ListTabs.Get(i);
            // Tab i carries suit id i and the label i+1. Surplus tabs are deactivated, and the
            // grid is then repositioned so only the active tabs are laid out.
            if (listSuitID.Count > i)
            {
                tab.Value = listSuitID.Get(i);
                tab.SetText((i + 1).ToString());
                NGUITools.SetActive(tab.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(tab.gameObject, false);
            }
        }
        TabOuter.Reposition();//重新定位 TAB
    }

    #region 按钮点击

    /// <summary>
    /// 设置当前符石列表
    /// </summary>
    /// <param name="go"></param>
    public void onToggleClick(GameObject go)
    {
        // No request is sent when no suit is shown or when the shown suit is already the current
        // one.
        if (curRuneID != 0 && curRuneID != CurrentPet.RuneSuitID)
        {
            ClientHelper.SendRequest(this, GameRequestType.ChangeCurrentRuneSuit, CurrentPet.PetID, curRuneID);
        }
    }

    /// <summary>
    /// 当TAB标签点击时
    /// </summary>
    /// <param name="go"></param>
    public void OnTabClicked(GameObject go)
    {
        var btn = go.GetComponent<TabButtonBase>();
        // Acts only when the click leaves the tab checked, so an unchecked tab does not redraw.
        if (!btn.Checked) return;
        renewRune(btn.Value);
    }

    private void OnLeftClick(GameObject go)
    {
        var idx = listSuitID.IndexOf(curRuneID);
        idx--;
        // Navigation stops at the ends of the list. If curRuneID is not in the list, IndexOf gives
        // -1, so Left returns early and Right shows the first suit.
        if (idx < 0) return;
        renewRune(listSuitID.Get(idx));
    }

    private void OnRightClick(GameObject go)
    {
        var idx = listSuitID.IndexOf(curRuneID);
        idx++;
        if (idx >= listSuitID.Count) return;
        renewRune(listSuitID.Get(idx));
    }

    /// <summary>
    /// 打开详细页面
    /// </summary>
    /// <param name="go"></param>
    private void OnRuneItemClick(GameObject go)
    {
        var item = go.GetComponent<GodRuneItem>();
        if (item == null || item.RuneData == null) return;
        // Needs _godWindowController from SetController. The item's rune data comes from the
        // SetData call made in renewRune.
        _godWindowController.OpenRuneDetailConent(CurrentPet, curRuneSuit, item.RuneData);
    }
    #endregion

    private GodRuneItem GetItem(int index)
    {
        var item = UnityHelper.CreateComponent(listRuneItems, index, "UI/Components/God/GodRuneItem", transOuter);
        // Assigning rather than adding keeps one handler on an item that is fetched again on every
        // redraw.
        UIEventListener.Get(item.gameObject).onClick = OnRuneItemClick;
        return item;
    }
}
