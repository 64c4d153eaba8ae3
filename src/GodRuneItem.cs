/*
 * Shows one rune slot. SetData fills the static name and icon from the rune ID. RenewData then
 * marks whether the pet owns the rune, shows its attribute at the owned level and raises a red
 * point when PetHelper reports a level-up is available. SetData must run first, because the later
 * steps read RuneData.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GodRuneItem : MonoBehaviour
{
    public Transform transDark;
    public Transform transRedpoint;
    public UILabel txtName;
    public UILabel txtLevel;
    public UISprite spIcon;
    public UILabel txtAttType;
    public UILabel txtAttValue;
    public UILabel txtTips;

    public RuneSource RuneData;
    private PetRune Rune;
    
    public void SetData(int runeID)
    {
        RuneSource runeData = SourceCache<RuneSource>.GetSource(runeID);
        RuneData = runeData;

        txtName.text = runeData.Name;
        UIHelper.SetIcon(spIcon, runeData.Icon, "S_303");
        txtLevel.text = string.Empty;
        transRedpoint.localScale = Vector3.zero;
    }

    public void RenewData(PetRune rune)
    {
        // Cleared first so that only renewStatus can put the hint back.
        txtTips.text = string.Empty;

        Rune = rune;
        if (rune == null)
        {
            // An unowned rune is darkened; txtLevel is not touched on this path.
            spIcon.color = Color.black;
            transDark.localScale = Vector3.one;
        }
        else
        {
            transDark.localScale = Vector3.zero;
            spIcon.color = Color.white;
            txtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J") + string.Empty, rune.Level);
        }
        renewAttData();
        renewStatus();
    }

    private void renewStatus()
    {
        bool hasNew = PetHelper.HasNewRuneToLevelup(RuneData.RuneID, Rune);

        transRedpoint.localScale = hasNew ? Vector3.one : Vector3.zero;
        // An unowned rune that PetHelper reports as available is shown undarkened, with a hint in
        // place of the attribute type.
        if (hasNew && Rune == null)
        {
            txtAttType.alpha = 0;
            txtTips.text = string.Empty + TranslationHelper.Translate("Msg_KHC") + string.Empty;
            transDark.localScale = Vector3.zero;
            spIcon.color = Color.white;
        }
        else
        {
            txtAttType.alpha = 1;
        }
    }

    private void renewAttData()
    {
        // Unowned runes show their attribute at level 0.
        AttributeValue att = PetUIHelper.GetuRuneAttribute(RuneData, Rune == null ? 0 : Rune.Level);
        txtAttType.text = TranslationHelper.Translate(att.Type.EnumToString());
        txtAttValue.text = "+" + att.Value;
    }
}
