/*
 * Builds one badge item per icon when Show is called and keeps the chosen badge's number in
 * curIndex. On confirm it passes that number to the callback given to Show and then closes. The
 * first item is preselected, so confirming without a click reports badge 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Guild badge picker: one item a badge; a click marks it, confirm hands its index to the caller.
/// </summary>
public class GuildBadgeContent : EffectAnimator
{
    public UIGrid gridOuter;
    public GameObject BtnConfirm;

    private List<GuildBadgeItem> listItems = new List<GuildBadgeItem>();
    private Action<int> onChoose;
    private int curIndex;

    private void Start()
    {
        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
    }

    public void Show(Action<int> chooseAction)
    {
        onChoose = chooseAction;
        // Show needs at least one badge, because listItems[0] below is read unconditionally.
        for (int i = 0; i < GlobalVar.MaxGuildBadgeIconNum; i++)
        {
            GuildBadgeItem item = UnityHelper.CreateComponent<GuildBadgeItem>(listItems, i, "UI/Components/Guild/GuildBadgeItem", gridOuter.transform);
            // Badge sprites are numbered from 1.
            item.Index = i + 1;
            UIEventListener.Get(item.gameObject).onClick = OnItemClick;
        }
        gridOuter.Reposition();
        // Preselecting sets curIndex to 1, the number given to the first item, so confirming right
        // away never reports 0.
        Select(listItems[0]);
    }

    private void OnItemClick(GameObject go)
    {
        Select(go.GetComponent<GuildBadgeItem>());
    }

    private void Select(GuildBadgeItem selected)
    {
        curIndex = selected.Index;
        // Only the selected item gets IsClick true and every other item is cleared, so exactly one
        // badge shows as marked.
        listItems.ForEach(t => t.IsClick = t == selected);
    }

    private void OnConfirmClick(GameObject go)
    {
        if (onChoose != null)
        {
            onChoose(curIndex);
        }
        // Close runs whether or not a callback was given.
        Close(null);
    }
}
