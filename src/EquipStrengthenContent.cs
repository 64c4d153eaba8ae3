/*
 * A panel for raising the level of one equip slot (position) of a hero, with press-and-hold
 * repeat. RenewEquipPositionInfo sets the hero, the slot and a level cap equal to the hero's
 * level, then calls RefreshDisplay. Pressing the upgrade button applies one step at once. After
 * 0.5 s, FixedUpdate keeps applying steps while the button is held. Each step is paid from a local
 * money snapshot and raises the slot level locally. On release, the number of steps is passed to
 * HeroWindowController.UpgradeEquipPosition. The other buttons only forward to the public Action
 * callbacks.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Game = Destiny.Game;
using UnityEngine;

public class EquipStrengthenContent : MonoBehaviour
{
    public UILabel CurrentLevel;
    public UILabel MaxLevel;
    public UILabel AttributeValue;
    public UILabel AttributeType;
    public UILabel UpgradeCost;
    public ItemIcon NowStatus;
    public ButtonBase UpgradeBtn;
    public ButtonBase EquipBtn;
    public ButtonBase EquipOpenedBtn;
    public ButtonBase CloseBtn;

    public GameObject UpgradeNotMaxOuter;
    public UILabel UpgradeMaxLabel;

    public GameObject RedPoint_HasBetterEquip;

    private HeroWindowController _heroWindowController;

    private Game.Hero currentHero;
    private Game.EquipPosition position;
    private int currentPositionLevel;
    private int maxPositionLevel;
    private List<Game.GameValue> upgradeCost = new List<Game.GameValue>();
    public Action<GameObject> OnUpdateClick;
    public Action<GameObject> OnEquipClick;
    public Action<GameObject> OnEquipOpenedClick;
    public Action<GameObject> OnCloseClick;

    /// <summary>
    /// Press-and-hold state: when the press started, how many steps were applied locally, whether
    /// the button is held, and the money budget taken at press time.
    /// </summary>
    DateTime pressTime;
    int pressTimes;
    bool pressed;
    int totalMoney;

    void Awake()
    {
        UIEventListener.Get(UpgradeBtn.gameObject).onPress = OnUpgradePress;
        UIEventListener.Get(EquipBtn.gameObject).onClick = (go) =>
        {
            if (OnEquipClick != null)
            {
                OnEquipClick(go);
            }
        };

        UIEventListener.Get(EquipOpenedBtn.gameObject).onClick = (go) =>
        {
            if (OnEquipOpenedClick != null)
                OnEquipOpenedClick(go);
        };

        UIEventListener.Get(CloseBtn.gameObject).onClick = (go) =>
        {
            if (OnCloseClick != null)
            {
                OnCloseClick(go);
            }
        };
    }

    public void RenewEquipPositionInfo(Game.Hero hero, Game.EquipPosition equipPosition, HeroWindowController _controller = null)
    {
        if (_controller != null)
        {
            _heroWindowController = _controller;
        }
        ////添加当前身上对应卡槽的装备图标
        currentHero = hero;
        position = equipPosition;
        // The slot level cap equals the hero's level.
        maxPositionLevel = hero.Level;

        var currentEquip = currentHero.EquipList.Find(e => e.Position == position);

        if (currentEquip != null)
        {
            // Count 0 because the icon's number text is replaced by the slot level in
            // RefreshDisplay.
            NowStatus.SetData(new Destiny.Game.Item(currentEquip.ItemID, 0));
        }
        else
        {
            NowStatus.Reset();
        }
        var attrType = Game.HeroHelper.GetHeroPositionAttributeType(hero.Data.BasicRoleID, equipPosition);
        AttributeType.text = TranslationHelper.Translate(UnityHelper.EnumToString(attrType));
        MaxLevel.text = "/" + maxPositionLevel;
        NowStatus.NeedNum = true;
        RefreshDisplay();
    }

    public void ToggleEquipListOpen(bool isOpen)
    {
        NGUITools.SetActive(EquipBtn.gameObject, !isOpen);
        NGUITools.SetActive(EquipOpenedBtn.gameObject, isOpen);
    }

    public void HasBetterEquip(bool hasBetterEquip)
    {
        NGUITools.SetActive(RedPoint_HasBetterEquip, hasBetterEquip);
    }

    /// <summary>
    /// Repeats upgrade steps while the button is held, starting 0.5 s after the press. Steps
    /// continue until the cap, an empty cost list or the budget stops prepareUpgrade.
    /// </summary>
    void FixedUpdate()
    {
        if (!pressed)
        {
            return;
        }
        if ((DateTime.Now - pressTime).TotalSeconds < 0.5)
        {
            return;
        }
        pressTimes++;
        if (prepareUpgrade(currentHero))
        {
            RefreshDisplay();
        }
        else
        {
            // A failed step is not counted, so pressTimes always equals the levels actually added
            // locally.
            --pressTimes;
        }
    }

    void OnUpgradePress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (OnUpdateClick != null)
            {
                // Fires once per press, before any step.
                OnUpdateClick(go);
            }
            pressed = true;
            pressTime = DateTime.Now;
            pressTimes = 1;
            // The budget is snapshotted because LocalCache.Gamer.Money is not reduced by the local
            // steps.
            totalMoney = LocalCache.Gamer.Money;
            if (prepareUpgrade(currentHero))
            {
                RefreshDisplay();
            }
            else
            {
                // The first step failed, so releasing sends nothing.
                pressTimes = 0;
            }
        }
        else
        {
            pressed = false;
            if (pressTimes > 0)
            {
                if (_heroWindowController != null)
                {
                    // Without a controller, the local level increases are not sent anywhere.
                    _heroWindowController.UpgradeEquipPosition(currentHero.HeroID, position, pressTimes);
                }
            }
        }
    }

    /// <summary>
    /// Looks up the cost of the slot's next level and refuses when there is no cost or the next
    /// level would pass the cap. Only the first cost entry is charged against totalMoney. For
    /// example, totalMoney 1000 and cost 300 leave 700 and raise the level from 4 to 5. The level
    /// is written straight into the hero's PositionList entry, so the display runs ahead of the
    /// server until the release request is handled.
    /// </summary>
    bool prepareUpgrade(Game.Hero hero)
    {
        var pos = hero.PositionList.Find(p => p.Position == position);
        upgradeCost = Game.HeroHelper.GetHeroPositionUpgradeCost(hero.Data.BasicRoleID, position, pos.Level + 1);
        if (upgradeCost.Count == 0 || pos.Level + 1 > maxPositionLevel)
        {
            return false;
        }
        var validate = totalMoney >= upgradeCost[0].Value;
        if (!validate)
        {
            // Red cost text marks the budget running out during a hold.
            UpgradeCost.color = Color.red;
            return false;
        }
        totalMoney -= upgradeCost[0].Value;

        pos.Level++;
        RefreshDisplay();
        return true;
    }

    void RefreshDisplay()
    {
        var pos = currentHero.PositionList.Find(p => p.Position == position);
        // A missing slot entry counts as level 0.
        var level = pos != null ? pos.Level : 0;
        currentPositionLevel = level;
        var attrList = Game.HeroHelper.GetHeroPositionAttributeList(currentHero.Data.BasicRoleID, position, level);
        upgradeCost = Game.HeroHelper.GetHeroPositionUpgradeCost(currentHero.Data.BasicRoleID, position, level + 1);

        CurrentLevel.text = currentPositionLevel.ToString();
        // Shows only the first attribute of the list, or 0 when the list is empty.
        AttributeValue.text = (attrList.Count != 0 ? Game.AttributeHelper.Calculate(attrList[0], 0) : 0).ToString();

        NowStatus.SetItemNumber("+" + level);

        // At the cap or when no further cost exists, the cost area is swapped for the max label
        // and the press scale effect is turned off.
        if (upgradeCost.Count == 0 || level >= maxPositionLevel)
        {
            NGUITools.SetActive(UpgradeNotMaxOuter, false);
            NGUITools.SetActive(UpgradeMaxLabel.gameObject, true);
            UpgradeBtn.enableScale = false;
        }
        else
        {
            UpgradeCost.text = upgradeCost[0].Value.ToString();
            // This check uses the gamer's real money, not the hold budget totalMoney.
            var validate = Game.GamerValidateHelper.ValidateCost(LocalCache.Gamer, upgradeCost[0]);
            // Affordable cost uses a fixed RGB 245/212/113 colour; unaffordable cost uses red.
            UpgradeCost.color = validate ? new Color(245f / 255, 212f / 255, 113f / 255) : Color.red;
            UpgradeBtn.enableScale = validate;
            if (!validate)
            {
                UpgradeBtn.transform.localScale = Vector3.one;
            }
            NGUITools.SetActive(UpgradeNotMaxOuter, true);
            NGUITools.SetActive(UpgradeMaxLabel.gameObject, false);
        }
    }
}
