using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The icon of an item, a currency, a meal, a collection, a reputation or a crystal: its picture,
/// rarity frame, number and name, with a tip while pressed.
/// </summary>
public class ItemIcon : MonoBehaviour, IDataFill
{
    public UISprite IconSprite;
    public UISprite IconBottom;
    public UISprite IconBorder;
    public UILabel TxtNumber;
    public UILabel NameLabel;

    /// <summary>Whether the number shows.</summary>
    public bool NeedNum = true;
    /// <summary>Whether pressing the icon shows the item's tip.</summary>
    public bool ShowTip = true;
    public TipPosition tipPosition = TipPosition.Normal;
    /// <summary>Whether dragging the icon drags the scroll view it sits in.</summary>
    public bool EnableScrollerDrag = true;

    /// <summary>Called instead of the tip on press (true) and release (false).</summary>
    public UIEventListener.BoolDelegate OnToolTipAction;
    /// <summary>Called when the icon has played in.</summary>
    public Action OnHanderAction;

    /// <summary>The item shown, or null for other kinds.</summary>
    public Item Item;
    public GameValue Value;

    public ItemSource ItemData { get { return Item != null ? Item.Data : null; } }

    void Start()
    {
        UIEventListener.Get(gameObject).onPress += OnIconPress;
        UIDragScrollView drag = GetComponent<UIDragScrollView>();
        if (drag != null)
            drag.enabled = EnableScrollerDrag;
    }

    public void SetData(object obj)
    {
        if (obj is MaterialItem)
            obj = ((MaterialItem)obj).ToItem();
        else if (obj is ItemReward)
            obj = ((ItemReward)obj).ToItem();
        else if (obj is ItemDrop_UI)
            // A drop table's row holds no item of the gamer's: its item, uncounted.
            obj = ((ItemDrop_UI)obj).Item ?? new Item(((ItemDrop_UI)obj).ItemID, 0);
        if (obj is GameValue)
            SetGameValue((GameValue)obj);
        else
            SetData((Item)obj);
    }

    public void SetData(Item item)
    {
        Reset();
        Item = item;
        if (item == null || item.Data == null)
            return;
        IconSprite.SetItemAtlas(item.Data);
        IconSprite.SetItemIcon(item.Data);
        SetLook(item.Data.Rarity, item.Data.Name, item.Number > 0 ? item.Number.ToString() : string.Empty);
    }

    public void SetItemData(Item item)
    {
        SetData(item);
    }

    public void SetReward(ItemReward reward)
    {
        SetData(reward == null ? null : reward.ToItem());
    }

    public void SetGameValue(GameValue value)
    {
        Reset();
        Value = value;
        if (value == null)
            return;
        IconSprite.SetGameValueIcon(value.Type);
        SetLook(Rarity.Common, string.Empty, MathHelper.ToDigital(value.Value));
    }

    public void SetMeal(Meal meal)
    {
        SetMeal(meal.Data, meal.Data.Icon);
        SetItemNumber(meal.Number.ToString());
    }

    public void SetMeal(MealSource source, string icon)
    {
        Reset();
        IconSprite.SetItemIcon(icon);
        SetLook(source.Rarity, source.Name, string.Empty);
    }

    public void SetCollection(CollectionSource source)
    {
        Reset();
        IconSprite.SetItemIcon(source.Icon);
        SetLook(source.Rarity, source.Name, string.Empty);
    }

    public void SetReputation(ReputationSource source)
    {
        Reset();
        IconSprite.SetItemIcon(source.Icon);
        SetLook(Rarity.Common, source.Name, string.Empty);
    }

    public void SetMoJing(MoJing mojing)
    {
        SetData(new Item { ItemID = ItemUIHelper.GetItemByMojing(mojing.MoJingID).ItemID, Number = 1 });
    }

    /// <summary>Hides the rarity frame (crystals show their own).</summary>
    public void HideMojingBorder()
    {
        if (IconBorder != null)
            IconBorder.gameObject.SetActive(false);
    }

    public void SetItemNumber(string number)
    {
        if (TxtNumber != null)
            TxtNumber.text = number == "0" ? string.Empty : number;
    }

    public void SetAlpha(float alpha)
    {
        foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
            widget.alpha = alpha;
    }

    /// <summary>Shows nothing.</summary>
    public void Reset()
    {
        Item = null;
        Value = null;
        IconSprite.spriteName = ItemUIHelper.GetDefaultItemIcon();
        SetLook(Rarity.Common, string.Empty, string.Empty);
        if (IconBorder != null)
            IconBorder.gameObject.SetActive(true);
    }

    /// <summary>Plays the icon in from nothing, then calls OnHanderAction.</summary>
    public void PlayIn()
    {
        gameObject.SetActive(true);
        TweenScale tween = TweenScale.Begin(gameObject, 0.2f, Vector3.one);
        tween.from = Vector3.zero;
        tween.ResetToBeginning();
        tween.PlayForward();
        tween.SetOnFinished(() =>
        {
            if (OnHanderAction != null)
                OnHanderAction();
        });
    }

    /// <summary>Shows the icon as it is once played in.</summary>
    public void PlayToEnd()
    {
        gameObject.SetActive(true);
        TweenScale tween = GetComponent<TweenScale>();
        if (tween != null)
            tween.enabled = false;
        transform.localScale = Vector3.one;
    }

    void SetLook(Rarity rarity, string name, string number)
    {
        if (IconBorder != null)
            IconBorder.spriteName = ItemUIHelper.GetItemRarityBorder(rarity);
        if (IconBottom != null)
            IconBottom.spriteName = ItemUIHelper.GetItemRarityBottom(rarity);
        if (NameLabel != null)
            NameLabel.text = name;
        if (TxtNumber != null)
        {
            TxtNumber.text = number;
            TxtNumber.gameObject.SetActive(NeedNum);
        }
    }

    void OnIconPress(GameObject go, bool isPressed)
    {
        if (OnToolTipAction != null)
        {
            OnToolTipAction(go, isPressed);
            return;
        }
        if (!ShowTip)
            return;
        if (!isPressed)
            Tip.Hide();
        else if (Item != null)
            Tip.ShowItemTip(Item, go, tipPosition);
        else if (Value != null)
            Tip.ShowGameValeTips(Value, go, tipPosition);
    }

    /// <summary>
    /// The item shown, 0 when the icon shows a game value or nothing.
    /// </summary>
    public int ItemID { get { return Item == null ? 0 : Item.ItemID; } }
}
