/*
 * Shows the upgrade step for a hero's equip. RenewData resolves the upgrade target with
 * HeroUIHelper.GetUpgradeEquip and shows its icon, order text, money cost and non-equip material
 * icons. It gates the confirm button first on the hero's level and, when the level is enough, on
 * whether the gamer holds the listed costs. Confirm sends a HeroUpgradeEquip request with the
 * stored hero ID, item ID and equip position. When there is no upgrade target, the icons are reset
 * and confirm shows a translated message instead.
 */
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class EquipForgingTabContent : MonoBehaviour
{

    #region define

    public UILabel                          txtLevel;
    public HeroEquipItem                    EquipItem;
    public List<CostItemIcon>               listRequireItem;
    public GameObject                       normalObj;
    public CostValueButton                  BtnConfirm;
    public UILabel                          txtLockLevel;
    public UITexture                        BGTexture;
    public Transform                        transMoJing;
    public Transform                        transMJMax;

    public UISprite spMJFrame;
    public UISprite spMJIcon;


    /// <summary>
    /// Resolved in RenewData. Null means no upgrade target, which sends both RenewData and
    /// OnConfirmClick down their empty paths.
    /// </summary>
    private ItemSource                      newEquip;
    private int                             itemID;
    private int                             equipPosition;
    private int                             heroID;

    /// <summary>
    /// Set only on the path where the level is enough. While it is null, refrshButtons leaves the
    /// button state as it is.
    /// </summary>
    private List<MaterialItem> _listCost;

    private Texture                       defaultImg;
    private Texture                       lockedImg;

    #endregion


    private void Start()
    {
      
        UIEventListener.Get(BtnConfirm.gameObject).onClick = OnConfirmClick;
        UIEventListener.Get(EquipItem.gameObject).onTooltip = OnItemPress;

        listRequireItem.ForEach(t => { t.OnItemClickEvent = OnItemClickHandler; });
    }

    public void RenewData(Hero hero, ItemSource equip)
    {
        heroID = hero.HeroID;
        newEquip = HeroUIHelper.GetUpgradeEquip(equip);
        if (newEquip != null)
        {
            itemID = newEquip.ItemID;
            equipPosition = (int)newEquip.EquipPosition;
            
            EquipItem.SetItemData(new Item(newEquip));
            txtLevel.text = string.Format(
                TranslationHelper.Translate("Msg_SJZJJ"),
                newEquip.EquipOrder);

            
            var listGameValue = GameValueHelper.ToGameValueList(newEquip.MaterialList);
            // A material list with no money entry gives a button cost of zero.
            var moneyValue = listGameValue.Find(t => t.Type == GameValueType.Money);
            var btnMoneyValue = moneyValue == null ? 0 : moneyValue.Value;
            BtnConfirm.RenewBtn(GameValueType.Money, btnMoneyValue);

// item require
            var listRequireData = ItemHelper.RenewRequireItems(newEquip.MaterialList.Where(i => i.Data != null && i.Data.Type != ItemType.Equip).ToList());
            // Equip-type materials are left out of these icons. The fixed icon slots are filled in
            // order, and slots beyond the data count are hidden. For example, 2 materials with 4
            // icons fill icons 0 and 1 and hide 2 and 3.
            for (int i = 0; i < listRequireItem.Count; i++)
            {
                CostItemIcon item = listRequireItem.Get(i);
                if (listRequireData.Count > i)
                {
                    item.SetData(listRequireData.Get(i));
                    NGUITools.SetActive(item.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(item.gameObject, false);
                }
            }

            
            // Below the required level, the confirm button is hidden and the required level is
            // shown; the cost check runs only once the level is met.
            bool isEnoughLevel = hero.Level >= newEquip.RequireLevel;
            if (!isEnoughLevel)
            {
                UnityHelper.SetGOActive(this.BtnConfirm, false);
                txtLockLevel.transform.localScale = Vector3.one;
                txtLockLevel.text = newEquip.RequireLevel + TranslationHelper.Translate("Msg_J");

                SetTexture(true);
            }
            else
            {
                UnityHelper.SetGOActive(this.BtnConfirm, true);

                SetTexture(false);
                txtLockLevel.transform.localScale = Vector3.zero;

                _listCost = newEquip.MaterialList;
                refrshButtons();
            }
        }
        else
        {
            EquipItem.Reset();

            listRequireItem.ForEach(t =>
            {
                t.Reset();
            });

            UIHelper.SetButtonEnable(BtnConfirm.gameObject, false);
        }
    }

    private void refrshButtons()
    {
        if (_listCost == null)
        {
            return;
        }

        // Money-type costs are checked against the gamer, and non-equip items against the gamer's
        // item list; both checks must pass for the button to be enabled.
        var gvList = GameValueHelper.ToGameValueList(newEquip.MaterialList);
        var items =
            ItemHelper.ToItemList(_listCost).Where(i => !(i.Data.Type == ItemType.Equip)).ToList();
        var result = GamerValidateHelper.ValidateCost(LocalCache.Gamer, gvList) &&
                     ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, items);
        UIHelper.SetButtonEnable(BtnConfirm.gameObject, result);
    }

    /// <summary>
    /// Captures BGTexture's starting texture into defaultImg the first time it runs.
    /// </summary>
    private void SetTexture(bool isLock)
    {
        if (defaultImg == null)
        {
            defaultImg = BGTexture.mainTexture;
        }
    }

    private void OnConfirmClick(GameObject go)
    {
        if (newEquip != null)
        {
            var listGameValue = GameValueHelper.ToGameValueList(newEquip.MaterialList);
            var items =
                ItemHelper.ToItemList(newEquip.MaterialList).Where(i => !(i.Data.Type == ItemType.Equip)).ToList();
                
            var result = GamerValidateHelper.ValidateCost(LocalCache.Gamer, listGameValue) &&
                               ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, items);
            // Plays the forge sound and sends the upgrade request with the IDs stored by
            // RenewData, then applies SetButtonDuration to the confirm button.
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SmithyForge, false);
            ClientHelper.SendRequest(this, GameRequestType.HeroUpgradeEquip, new object[] 
            { 
                heroID, itemID, equipPosition
            });

            UIHelper.SetButtonDuration(BtnConfirm.gameObject);
        }
        else
        {
            UIManager.ShowTransMessage(this, "Msg_SkillLevelMax");
        }
    }
    private void OnItemPress(GameObject go, bool press)
    {
        // Pressing shows the target item's tooltip beside the icon; releasing hides it.
        if (press)
        {
            if (newEquip != null)
            {
                Tip.ShowItemTip(new Item(newEquip), go, TipPosition.Crosswise, true);
            }
        }
        else
        {
            Tip.Hide();
        }
    }


    public void OnItemClickHandler(MaterialItem matItem)
    {
        if(matItem == null)
            return;

        // An item ID of zero is ignored; any other ID opens the material source list.
        if(matItem.ItemID != 0)
        {
            UIManager.OpenMaterialFromList(matItem);
        }
    }

}
