/*
 * Price button for a one-time gift. SetSource writes the source's Cash to both price labels.
 * SetBought swaps the price labels for the bought labels by scale, toggles p, and tints each
 * background with a dark color chosen by GiftID.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny.Game;
using System.Collections.Generic;

public class OnceRMBGiftBtn : MonoBehaviour
{
    public UILabel PriceLabel1;
    public UILabel PriceLabel2;
    public UILabel HasBoughtLabel1;
    public UILabel HasBoughtLabel2;
    public List<UISprite> bgList;
    public GameObject p;

    public int GiftID;

    void Start()
    {
        HasBoughtLabel1.text = TranslationHelper.Translate("Msg_YGM");
        HasBoughtLabel2.text = TranslationHelper.Translate("Msg_YGM");
    }

    public void SetSource(OnceRMBGiftSource source)
    {
        PriceLabel1.text = source.Cash.ToString();
        PriceLabel2.text = source.Cash.ToString();
    }

    /// <summary>
    /// Labels are hidden by scale rather than deactivated; p is the only object that is actually
    /// deactivated.
    /// </summary>
    public void SetBought(bool hasBought)
    {
        p.SetActive(!hasBought);
        PriceLabel1.transform.localScale = !hasBought ? Vector3.one : Vector3.zero;
        PriceLabel2.transform.localScale = !hasBought ? Vector3.one : Vector3.zero;
        HasBoughtLabel1.transform.localScale = !hasBought ? Vector3.zero : Vector3.one;
        HasBoughtLabel2.transform.localScale = !hasBought ? Vector3.zero : Vector3.one;
        for (int i = 0, j = bgList.Count; i < j; i++)
        {
            bgList[i].color = !hasBought ? Color.white : getDarkColor(this.GiftID);
        }
    }

    /// <summary>
    /// GiftIDs 1 and 2 have their own tint, and any other ID gets the default one. Channels are
    /// 0–255 values divided by 255 to fit Unity's 0–1 color range.
    /// </summary>
    private Color getDarkColor(int id)
    {
        switch (id)
        {
            case 1:
                return new Color(47 / 255f, 45 / 255f, 42 / 255f);
            case 2:
                return new Color(41 / 255f, 43 / 255f, 53 / 255f);
            default:
                return new Color(35 / 255f, 31 / 255f, 38 / 255f);
        }
    }
}
