/*
 * One equip slot in a hero's detail view. SetData stores the Equip_UI together with its equip and
 * hero, then updates the notice dot. It then either clears the slot or fills HeroEquipItem and
 * adds the weapon enchant frame or, for other positions, the slot's MoJing. Clicks and presses on
 * the item are forwarded to the public callbacks with the stored Equip_UI. Start hooks those item
 * events.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using Destiny;

public class HeroDetailEquip : MonoBehaviour
{
    public Destiny.Game.EquipPosition Position;
    public RedPointControl RedPoint;
    public HeroEquipItem HeroEquipItem;
    public Transform transEnchant;
    public UISprite spEnchant;
    public MojingItem itemMoJing;

    public System.Action<Destiny.Game.Equip_UI> OnEquipClick;

    public System.Action<Destiny.Game.Equip_UI, GameObject, bool> OnEquipPressAction;

    private Destiny.Game.Equip_UI currentEquip;
    private UISprite spBGFrame;
    private UISprite spMax;
    private UISprite spWeaponFrame;

    public Destiny.Game.Equip equipData;

    public Destiny.Game.Hero heroData;

    void Awake()
    {

    }

    void Start()
    {
        if (this.HeroEquipItem != null)
        {
            this.HeroEquipItem.OnItemClick = OnEquipClickHandler;
            this.HeroEquipItem.OnItemPress = OnEquipPressHandler;
        }
    }

    public void SetData(Destiny.Game.Equip_UI equipUI)
    {

        currentEquip = equipUI;
        equipData = equipUI.Equip;
        heroData = equipUI.Hero;

        // Runs before the null check so the dot is updated for empty slots as well; after resetIcon
        // it runs again so the dot stays visible.
        refreshPointData();

        if (equipUI.Equip == null)
        {
            resetIcon();
            refreshPointData();
        }
        else
        {
            // Position is updated only when an equip exists. renewMoJing reads this field, so an
            // empty slot leaves the previous value in place.
            Position = equipUI.Equip.Position;


            if (this.HeroEquipItem != null)
            {
                this.HeroEquipItem.SetData(equipUI);
                UnityHelper.SetGOActive(this.HeroEquipItem, true);
            }

            // The weapon slot gets the enchant frame; every other slot gets a MoJing display
            // instead.
            if (equipUI.Position == Destiny.Game.EquipPosition.Weapon)
            {
                renewEnchant();
            }
            else
            {
                renewMoJing();
            }


        }
    }

    void renewEnchant()
    {

        if (spEnchant != null)
        {
            // The enchant marker is hidden only when the weapon is below Legendary and not
            // enchanted. Legendary or enchanted weapons show it.
            spEnchant.transform.localScale = (currentEquip.Equip.Data.Rarity < Rarity.Legendary && !currentEquip.Equip.IsEnchant) ? Vector3.zero : Vector3.one;
        }

        if (transEnchant != null)
        {
            UnityHelper.SetGOActive(transEnchant.gameObject, true);
            if (spWeaponFrame == null)
            {
                spWeaponFrame = transEnchant.GetComponent<UISprite>();
            }
            if (spWeaponFrame != null)
            {
                // Weapons below Rare use the unenchanted frame sprite.
                spWeaponFrame.spriteName = currentEquip.Equip.Data.Rarity < Rarity.Rare ? "unEnchantFrame" : "enchantFrame";
            }
        }

        if (itemMoJing != null)
        {
            UnityHelper.SetGOActive(itemMoJing, false);
        }
    }

    void renewMoJing()
    {
        if (itemMoJing != null)
        {
            // The MoJing type index is the position's integer value minus one. For example,
            // position value 2 looks up MoJingType 1. A null result hides the MoJing item.
            MoJing moJing = HeroHelper.GetMoJing(heroData, MoJingConfigType.Normal, (MoJingType)(Position.ToInt() - 1));
            if (moJing != null)
            {
                UnityHelper.SetGOActive(itemMoJing, true);
                itemMoJing.SetData(moJing, false);
                itemMoJing.SetBorder(Position);
            }
            else
            {
                UnityHelper.SetGOActive(itemMoJing, false);
            }
        }

        if (transEnchant != null)
        {
            UnityHelper.SetGOActive(transEnchant.gameObject, false);
        }
    }


    /// <summary>
    /// Hides every per-equip decoration, including the notice dot, for an empty slot.
    /// </summary>
    void resetIcon()
    {
        if (this.HeroEquipItem != null)
        {
            this.HeroEquipItem.Reset();
        }

        if (RedPoint != null)
        {
            RedPoint.transform.localScale = Vector3.zero;
        }

        if (spEnchant != null)
        {
            spEnchant.transform.localScale = Vector3.zero;
        }

        if (itemMoJing != null)
        {
            UnityHelper.SetGOActive(itemMoJing, false);
        }

        if (transEnchant != null)
        {
            UnityHelper.SetGOActive(transEnchant.gameObject, false);
        }

    }

    /// <summary>
    /// A red dot is shown when the equip can be forged, refined or broken through, or a better
    /// equip can be worn, and the hero does not ignore notices. Otherwise a yellow dot is shown
    /// when forging or refining is nearly reachable. With neither, the dot is scaled to zero.
    /// IsYellow is cleared first so a previous yellow state never carries over to a red dot.
    /// </summary>
    void refreshPointData()
    {
        if (RedPoint != null)
        {            
            bool canForgin = HeroUIHelper.isEquipCanForgin(equipData, heroData);
            bool canRefine = HeroUIHelper.IsEquipCanRefine(equipData, heroData);

            bool canBreach = HeroUIHelper.IsEquipCanBreach(equipData, heroData);

            bool canWear = HeroUIHelper.HasEquipToWear(equipData, heroData);

            bool couldNotice = (canForgin || canRefine || canBreach || canWear) && !heroData.IgnoreNotice;

            RedPoint.IsYellow = false;
            RedPoint.transform.localScale = couldNotice ? Vector3.one : Vector3.zero;

            //如果当前没有显示红点,那么看看是否应该显示黄点
            if (!couldNotice)
            {
                // The yellow check does not consult heroData.IgnoreNotice.
                bool couldNotice2 = HeroUIHelper.IsEquipGonnaForgin(equipData, heroData) || HeroUIHelper.IsEquipGonnaRefine(equipData, heroData);
                RedPoint.IsYellow = couldNotice2;
                RedPoint.transform.localScale = couldNotice2 ? Vector3.one : Vector3.zero;
            }
        }
    }


    void OnEquipClickHandler(GameObject go)
    {
        if (OnEquipClick != null)
        {
            // For an empty slot the forwarded Equip_UI has a null Equip.
            OnEquipClick(this.currentEquip);
        }
    }

    void OnEquipPressHandler(GameObject go, bool isPress)
    {
        if (OnEquipPressAction != null)
        {
            OnEquipPressAction(this.currentEquip, go, isPress);
        }
    }
}
