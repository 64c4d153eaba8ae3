/*
 * Shows an owned hero's class, level, combat power, experience progress and five equipment slots,
 * and routes clicks on them. Start wires each slot's click to the window controller's equipment
 * view and each slot's press to an equipment tooltip. It also wires the class button to a class
 * tip panel. RenewDetailInfo stores the hero that these handlers read later.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class HeroDetailInfo : MonoBehaviour
{
    public UILabel TxtFighting;
    public UILabel RoleLabel;
    public UISprite RoleIcon;
    public UILabel TxtLevel;
    public ProgressBar ProgressExp;
    public GameObject BtnRoleDetail;
    public List<HeroDetailEquip> EquipList = new List<HeroDetailEquip>();
    HeroWindowController _controller;
    Hero displayHero;
    void Start()
    {
        _controller = FindObjectOfType<HeroWindowController>();
        for (int i = 0, icount = EquipList.Count; i < icount; i++)
        {
            HeroDetailEquip equip = EquipList.Get(i);
            equip.OnEquipClick = OnEquipClick;
            equip.OnEquipPressAction = onEquipToolTip;
        }
        UIEventListener.Get(BtnRoleDetail).onClick = OnRoleDetailClick;
    }

    public void RenewDetailInfo(Hero hero)
    {
        displayHero = hero;
        // The hero is stored even when null, which makes later clicks on the class button do
        // nothing.
        if (hero == null) return;
        RoleLabel.text = hero.BasicRole.Name;
        UIHelper.SetIcon(RoleIcon, hero.BasicRole.Icon, "HT_1");
        TxtLevel.text = hero.Level.ToString();
        TxtFighting.text = hero.Fighting.ToString();
        LevelExpData data = new LevelExpData(hero.Level, ExpType.Hero, hero.Exp);
        // Fraction of the current level's experience. For example, 30 of 120 gives 0.25, shown as
        // "25.00%". Multiplying by 1.0f avoids integer division.
        float exp = data.LevelExp*1.0f / data.LevelExpMax;
        ProgressExp.SetText((exp * 100).ToString("0.00") + "%", exp);
        RenewEquipList(hero);
    }

    void RenewEquipList(Hero hero)
    {
        // Slot indices 0 to 4 map to EquipPosition 1 to 5, so EquipList needs at least five
        // entries.
        for (int i = 0; i < 5; i++)
        {
            EquipPosition pos = (EquipPosition)(i + 1);
            Equip euip = HeroUIHelper.GetEquipByPos(hero.EquipList, pos);
            HeroDetailEquip itemslot = EquipList[i];
            Equip_UI uiData = new Equip_UI(euip, pos, EquipStatus.None, hero);
            itemslot.SetData(uiData);
        }
    }

    void OnEquipClick(Destiny.Game.Equip_UI equip)
    {
        _controller.OpenHeroEquipInfoContent(displayHero,equip);
    }

    void onEquipToolTip(Destiny.Game.Equip_UI equipUI, GameObject go, bool isToolTip)
    {
        // A slot with no equipment neither shows nor hides a tooltip.
        if (equipUI.Equip == null) return;
        if (isToolTip)
        {
            Tip.ShowEquipTip(equipUI,go, TipPosition.Crosswise);
        }
        else
        {
            Tip.Hide();
        }
    }

    void OnRoleDetailClick(GameObject go)
    {
        if (displayHero == null) return;
        var tip = RoleTip;
        tip.SetData(displayHero.BasicRole);
        Tip.ShowContent(tip.gameObject, go, TipPosition.RightAbreast);
    }

    HeroTypeTipPanel RoleTip
    {
        get
        {
            return UnityHelper.CreateContent<HeroTypeTipPanel>(this,"UI/Components/Tip/HeroTypeTipPanel", transform);
        }
    }
}
