/*
 * Renders one ability slot: icon, rarity frame, name, level, lock overlay, role-type badge and an
 * upgrade hint, and forwards tooltip and click events to owner callbacks. SetData reads the
 * Ability_UI, draws every part, then calls renewLevelUP to decide whether the hint shows. Parts
 * are mostly shown or hidden by setting localScale to one or zero rather than by deactivating
 * them.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HeroAbilityIcon : MonoBehaviour, IDataFill
{
    public UISprite spIcon;
    public UISprite spFrame;
    public UISprite spLevelUpBg;
    public UILabel txtName;
    public UILabel txtLevel;
    public UISprite spRoleType;
    public Transform transLocked;
    public UILabel txtLocked,txtLockedPrefix;
    public UILabel txtType;
    public GameObject levelUpEffect;
    public Animator levelUpAni;
    public UISprite spLevelupDi;

    /// <summary>
    /// Raised with the tooltip flag (true to show, false to hide), the current Ability_UI and the
    /// pressed object.
    /// </summary>
    public Action<bool, Ability_UI, GameObject> OnIconPress;
    public Action<Ability_UI> OnUpgradeEvent;
    private Ability_UI abilityUi;


    /// <summary>
    /// Cost of the next Born-ability level, recomputed by renewLevelUP.
    /// </summary>
    GameValue upgradeCost;

    private void Start()
    {
        UIEventListener.Get(spIcon.gameObject).onTooltip = onIconPress;
        UIEventListener.Get(spIcon.gameObject).onClick = onIconUpgradeClick;
        if (txtLockedPrefix != null)
        {
            txtLockedPrefix.text = TranslationHelper.Translate("Msg_JSKDSJJN");
        }
    }

    /// <summary>
    /// Hides the level-up effect so it is inactive the next time the slot is enabled.
    /// </summary>
    private void OnDisable()
    {
        UnityHelper.SetGOActive(levelUpEffect, false);
    }

    public void SetData(object obj)
    {
        // A null value returns here without clearing the previous display, though abilityUi is now
        // null.
        abilityUi = (Ability_UI)obj;
        if (abilityUi == null)
        {
            return;
        }
        // Disabled first. Only renewLevelUP turns it back on, and only when an upgrade is
        // possible.
        if (levelUpAni != null)
        {
            levelUpAni.enabled = false;
        }

        // A missing Ability means the hero has not learned this one yet. That shows the lock
        // overlay and hides the level.
        bool isNotExist = abilityUi.Ability == null;

        int abilityId = abilityUi.AbilityID;
        AbilitySource abilitySource = SourceCache<AbilitySource>.GetSource(abilityId);
        // For an unknown ability ID, this draws placeholder sprites, shows the lock, hides both
        // level-up backgrounds and the type text, and stops.
        if (abilitySource == null)
        {
            AtlasHelper.SetAbilityIcon(spIcon, "skillNone", "skillNone");
            AtlasHelper.SetAbilityIcon(spFrame, "skillFrame_1", "skillNone");
            if (txtName != null)
            {
                txtName.text = string.Empty;
            }
            if (transLocked != null)
            {
                transLocked.localScale = Vector3.one;
                // With a prefix label present, the lock text carries abilityUi.ReleaseLevel;
                // without it, a fixed translated message is shown.
                if (txtLockedPrefix == null)
                {
                    txtLocked.text = TranslationHelper.Translate("Msg_WJS");
                }
                else
                {
                    txtLocked.text = string.Format(TranslationHelper.Translate("Msg_YXJXJS"), abilityUi.ReleaseLevel);
                }
            }
            if (spLevelUpBg != null)
            {
                spLevelUpBg.transform.localScale = Vector3.zero;
            }
            if (spLevelupDi != null)
            {
                spLevelupDi.transform.localScale = Vector3.zero;
            }
            if (txtType != null)
            {
                txtType.text = string.Empty;
            }
            return;
        }

        string abilityIcon = abilitySource == null ? "skillNone" : abilitySource.Icon;
        AtlasHelper.SetAbilityIcon(spIcon, abilityIcon, "skillNone");

        string rarityKey1 = UIHelper.GetRarityKey1(abilitySource.Rarity);
        if (spFrame != null)
        {
            AtlasHelper.SetAbilityIcon(spFrame, "skillFrame_" + rarityKey1, "skillFrame_1");
        }

        if (txtName != null)
        {
            txtName.text = abilitySource.Name;
        }
        if (txtType != null)
        {
            txtType.text = abilitySource.UITypeText;
        }


        if (txtLevel != null)
        {
            // Alpha rather than activation hides the level for unlearned abilities, and the label
            // keeps its old text then.
            txtLevel.alpha = isNotExist ? 0 : 1;
            if (!isNotExist)
            {
                txtLevel.text = abilityUi.Ability.Level.ToString();
            }
        }

        if (transLocked != null)
        {
            transLocked.localScale = isNotExist ? Vector3.one : Vector3.zero;
            txtLocked.text = string.Format("{0}" + TranslationHelper.Translate("Msg_JJS") + string.Empty, abilityUi.ReleaseLevel);
        }

        if (spRoleType != null)
        {
            // Attack roles get the _2 badge; every other role type gets _3.
            AtlasHelper.SetAbilityIcon(spRoleType,
                abilityUi.Hero.BasicRole.RoleType != BasicRoleType.Attack ? "formationHeroType_3" : "formationHeroType_2", "skillNone");
        }

        renewLevelUP();
    }

    /// <summary>
    /// Returns early when there is no spLevelUpBg, so levelUpAni then stays disabled from SetData.
    /// A LearnType other than Born or Book leaves the hint as it was.
    /// </summary>
    void renewLevelUP()
    {
        if (spLevelUpBg == null)
            return;
        bool isNotExist = abilityUi.Ability == null;
        // A learned Born ability shows the hint when LocalCache.Gamer covers the cost and the
        // level is below max. An unlearned one only hides it.
        if (abilityUi.LearnType == AbilityLearnType.Born)
        {
            if (!isNotExist)
            {
                // Cost of going from the current level to the next, e.g. level 3 to 4.
                upgradeCost = FormulaHelper.GetAbilityUpgradeCost(abilityUi.Hero, abilityUi.AbilityID, abilityUi.Level, abilityUi.Level + 1);
                bool enbleLearn = !isNotExist && GamerValidateHelper.ValidateCost(LocalCache.Gamer, upgradeCost)
                    && !abilityUi.IsMax;
                spLevelUpBg.transform.localScale = enbleLearn ? Vector3.one : Vector3.zero;
                // As in the book branch, levelUpAni is optional here.
                if (levelUpAni != null)
                {
                    levelUpAni.enabled = enbleLearn;
                }
            }
            else
            {
                spLevelUpBg.transform.localScale = Vector3.zero;
            }
        }
        else if (abilityUi.LearnType == AbilityLearnType.Book)
        {
            bool enbleLearn = false;
            if (!isNotExist && !abilityUi.IsMax)
            {
                List<Item> abilityItemList = FormulaHelper.GetUpgradeAdvanceAbilityItem(abilityUi.Ability, abilityUi.Hero);
                int cost = FormulaHelper.GetUpgradeAdvanceAbilityCost(abilityUi.Ability);
                enbleLearn = GamerValidateHelper.ValidateCost(
                    LocalCache.Gamer, GameValueType.Money, cost) && ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, abilityItemList);
            }
            spLevelUpBg.transform.localScale = enbleLearn ? Vector3.one : Vector3.zero;
            if (spLevelupDi != null)
            {
                spLevelupDi.transform.localScale = enbleLearn ? Vector3.one : Vector3.zero;
            }
            if (levelUpAni != null)
            {
                levelUpAni.enabled = enbleLearn;
            }
        }
    }

    /// <summary>
    /// Switching the effect off before on restarts it even when it is already active. Passing false
    /// does nothing.
    /// </summary>
    public void PlayEffect(bool needEffect)
    {
        if (needEffect)
        {
            UnityHelper.SetGOActive(levelUpEffect, false);
            UnityHelper.SetGOActive(levelUpEffect, true);
        }
    }

    private void onIconPress(GameObject go, bool showTips)
    {
        if (OnIconPress != null)
        {
            OnIconPress(showTips, abilityUi, go);
        }
    }

    /// <summary>
    /// A click forwards the current ability, which is null after SetData(null).
    /// </summary>
    private void onIconUpgradeClick(GameObject go)
    {
        if (OnUpgradeEvent != null)
        {
            OnUpgradeEvent(abilityUi);
        }
    }
}
