/*
 * Displays one card. SetData picks the back and front sprites and the cost icon from the card's
 * type and cost type, then shows either the cost number or the reward item, and can also play that
 * type's effect and a pickup sound. A click on the card back passes the current card to
 * OnCardClick.
 */
using UnityEngine;
using Destiny.Game;
using System;
using System.Collections.Generic;
using Destiny.Framework;

public class MijingCardItem : MonoBehaviour
{
    public UISprite CardTypeSprite;
    public UISprite CardTypeFrontSprite;
    public UISprite CardCostTypeSprite;
    public Animator anm;
    public ItemIcon ItemIcon;
    public UILabel CostLabel;
    public MiJingCard data;

    public List<GameObject> listEffects;
    public GameObject rmbEffect;

    public Action<MiJingCard> OnCardClick;
    void Awake()
    {
        UIEventListener.Get(CardTypeSprite.gameObject).onClick = onCardClick;
        ItemIcon.ShowTip = true;
    }

    /// <summary>
    /// A null card is still stored, but the method returns before any visual change, so the
    /// previous look stays while clicks report null.
    /// </summary>
    public void SetData(MiJingCard card, bool playAnm, bool costRenew)
    {
        data = card;
        if (card == null)
            return;
        CardTypeSprite.spriteName = getCardSprite(card.Type);
        CardTypeFrontSprite.spriteName = getCardFrontSprite(card.Type);
        // RMB cost shows the diamond icon; every other cost type shows the secret-land currency
        // icon.
        CardCostTypeSprite.spriteName = card.CostType == GameValueType.RMB ? "icon_diamond" : "icon_mijing";
        // costRenew only switches rmbEffect on; this method never switches it off.
        if (costRenew)
        {
            UnityHelper.SetGOActive(rmbEffect, true);
        }
        if (card.Item == null)
        {
            UnityHelper.SetGOActive(this.ItemIcon, false);
            CostLabel.transform.localScale = Vector3.one;
            CostLabel.text = card.CostValue.ToString();
        }
        else
        {
            UnityHelper.SetGOActive(this.ItemIcon, true);
            ItemIcon.SetData(card.Item);
            ItemIcon.NeedNum = true;
            ItemIcon.ShowTip = true;
            // Scaling to zero hides the cost label without deactivating it; the branch without an
            // item restores a scale of one.
            CostLabel.transform.localScale = Vector3.zero;
            anm.enabled = true;
            if (playAnm)
            {
                var effect = getCardEffect(card.Type);
                if (effect != null)
                    UnityHelper.SetGOActive(effect, true);

                SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.MiJingPickupCards);
            }

        }
    }

    void onCardClick(GameObject go)
    {

        if (OnCardClick != null)
        {
            OnCardClick(data);
        }
    }

    /// <summary>
    /// Unlisted types fall back to card_2_1; the front sprite follows the same mapping with the
    /// suffix _2.
    /// </summary>
    string getCardSprite(MiJingCardType type)
    {
        switch (type)
        {
            case MiJingCardType.Blingbling: return "card_3_1";
            case MiJingCardType.Gold: return "card_4_1";
            case MiJingCardType.Silver: return "card_1_1";
            case MiJingCardType.Astrology: return "card_5_1";
        }
        return "card_2_1";
    }
    string getCardFrontSprite(MiJingCardType type)
    {
        switch (type)
        {
            case MiJingCardType.Blingbling: return "card_3_2";
            case MiJingCardType.Gold: return "card_4_2";
            case MiJingCardType.Silver: return "card_1_2";
            case MiJingCardType.Astrology: return "card_5_2";
        }
        return "card_2_2";
    }

    /// <summary>
    /// Effects are indexed by the type's integer value minus one; for example, a type whose value
    /// is 3 uses listEffects element 2.
    /// </summary>
    GameObject getCardEffect(MiJingCardType type)
    {
        int index = type.ToInt();

        return listEffects.Get(index - 1);
    }
}
