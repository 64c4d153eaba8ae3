/*
 * Fills a skill icon widget (icon sprite, rarity frame, name, level label and captain marker) from
 * either an ability wrapper or a bare ability definition, and passes presses on the icon to a
 * subscriber. Start attaches the press listener once. Both SetAbilityData overloads store the
 * wrapper that the press handler hands out, so a press before any data is set is ignored. Every
 * widget reference is null-checked, so a prefab may leave any of them unassigned.
 */
using System;

using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class AbilityIcon : MonoBehaviour
{
    public UISprite spIcon;
    public UISprite spFrame;
    public UILabel txtLevel;
    public UILabel txtName;

    public UISprite spCaptainSkill;

    private Ability_UI abilityUi;

    /// <summary>
    /// Raised with the press state from the listener, the stored ability wrapper and the icon's
    /// GameObject; it does not fire until ability data has been set.
    /// </summary>
    public Action<bool, Ability_UI, GameObject> OnIconPress;

    void Start()
    {
        if (this.spIcon != null)
        {
            UIEventListener.Get(spIcon.gameObject).onPress = onIconPress;
        }
    }

    public void SetAbilityData(Ability_UI abilityui, bool isCaptainSkill = false)
    {
        this.abilityUi = abilityui;
        // A wrapper whose Ability is null counts as locked: its level label is hidden and its text
        // is left as it was.
        bool isLocked = abilityUi.Ability == null;
        var abilityID = abilityUi.AbilityID;
        AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(abilityID);
        // If the definition lookup by ID fails, the code uses the placeholder icon, the Common
        // rarity frame and a translated fallback name.
        var icon = abilitySource == null ? "skillNone" : abilitySource.Icon;
        if (this.spIcon != null)
        {
            spIcon.SetAbilityIcon(icon, "skillNone");
        }

        // The frame sprite is "skillFrame_" plus the rarity key; "skillFrame_1" is the second
        // argument passed alongside it.
        var frame = (abilitySource == null ? Rarity.Common : abilitySource.Rarity).GetRarityKey1();
        if (this.spFrame != null)
        {
            spFrame.SetAbilityIcon("skillFrame_" + frame, "skillFrame_1");
        }

        if (this.txtName != null)
        {
            txtName.text = abilitySource == null ? "" + TranslationHelper.Translate("Msg_WZ") + "" : abilitySource.Name;
        }

        if (txtLevel != null)
        {
            // The label is hidden through its alpha rather than deactivated, so it keeps its place
            // in the layout.
            txtLevel.alpha = isLocked ? 0 : 1;
            if (!isLocked)
            {
                txtLevel.text = this.abilityUi.Ability.Level.ToString();
            }
        }

        if (spCaptainSkill != null)
        {
            UnityHelper.SetGOActive(spCaptainSkill, isCaptainSkill);
            if (isCaptainSkill)
            {
                // If there is no hero, the role counts as Attack. Only Defense gets
                // "formationHeroType_3"; every other role gets "formationHeroType_2".
                BasicRoleType bType = abilityui.Hero != null ? abilityui.Hero.BasicRole.RoleType : BasicRoleType.Attack;
                spCaptainSkill.SetAbilityIcon(bType == BasicRoleType.Defense ? "formationHeroType_3" : "formationHeroType_2", "formationHeroType_3");
            }
        }
    }

    /// <summary>
    /// Path for definition-only data. It builds a level-1 wrapper so press subscribers still
    /// receive an ability, and a null definition falls through to Reset. Unlike the other overload,
    /// it tints the name by rarity and leaves the level label and captain marker untouched.
    /// </summary>
    public void SetAbilityData(AbilitySource abilitySource)
    {
        if (abilitySource == null)
        {
            Reset();
            return;
        }

        this.abilityUi = new Ability_UI(new Ability() { AbilityID = abilitySource.AbilityID, Level = 1, LearnType = abilitySource.LearnType });
        if (this.spIcon != null)
        {
            spIcon.SetAbilityIcon(abilitySource.Icon, "skillNone");
        }

        var frame = abilitySource.Rarity.GetRarityKey1();
        if (this.spFrame != null)
        {
            spFrame.SetAbilityIcon("skillFrame_" + frame, "skillFrame_1");
        }

        if (this.txtName != null)
        {
            txtName.text = abilitySource.Name;
            txtName.color = abilitySource.Rarity.GetColorByRarity();
        }
    }

    /// <summary>
    /// Restores the placeholder visuals and hides the level label. The stored wrapper and the name
    /// colour stay as they were, so a later press still reports the previous ability.
    /// </summary>
    public void Reset()
    {
        if (this.spIcon != null)
        {
            spIcon.SetAbilityIcon("skillNone", "skillNone");
        }

        if (this.spFrame != null)
        {
            spFrame.SetAbilityIcon("skillFrame_1", "skillFrame_1");
        }

        if (this.txtName != null)
        {
            txtName.text = "";
        }

        if (txtLevel != null)
        {
            txtLevel.alpha = 0;
        }
    }

    /// <summary>
    /// Needs both a subscriber and stored data before it forwards anything.
    /// </summary>
    private void onIconPress(GameObject go, bool isPress)
    {
        if (OnIconPress != null && abilityUi != null)
            OnIconPress(isPress, abilityUi, spIcon.gameObject);
    }
}
