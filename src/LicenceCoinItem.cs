/*
 * Fills one cost row with an icon, translated name and amount from a GameValue. SetData's argument
 * must be a GameValue, because its Type and Value are read without a null check.
 */
using Destiny.Game;
using UnityEngine;

public class LicenceCoinItem : MonoBehaviour, IDataFill
{
    public UISprite IconSprite;
    public UILabel NameLabel;
    public UILabel ValueLabel;

    public void SetData(object obj)
    {
        GameValue data = obj as GameValue;
        IconSprite.spriteName = UIHelper.GetCostTypeSpriteName(data.Type);
        NameLabel.text = TranslationHelper.Translate(UnityHelper.EnumToString(data.Type));
        ValueLabel.text = data.Value.ToString();
    }

}
