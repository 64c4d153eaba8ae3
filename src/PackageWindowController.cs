/*
 * Bag window. Prepare waits for the item list coroutine, Initialize plays the open sound, and
 * ShowItemDetail sends a chosen item to one of three views according to its type. Use and equip
 * requests go out through ClientHelper. The Observer-tagged handlers are bound to ClientNotifier
 * in Start and unbound in OnDestroy; they refresh the list and close the use panel when the
 * selected item runs out or a consumable is used. CurrentUseItem is the shared state those
 * handlers check, and the use panel is created the first time it is needed.
 */
using UnityEngine;
using System.Collections;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

/// <summary>
/// 包裹窗口
/// </summary>
public class PackageWindowController : WindowBase
{
    /// <summary>
    /// 物品列表显示内容
    /// </summary>
    public ItemListContent ItemListContent;
    /// <summary>
    /// UI root
    /// </summary>
    public Transform UIRootTransform;

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        // The return button closes this window through WindowManager.
        OnReturn = OnReturnClick;
    }

    /// <summary>
    /// 窗口将要销毁
    /// </summary>
    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }
    /// <summary>
    /// 窗口准备
    /// </summary>
    /// <param name="vars"></param>
    /// <returns></returns>
    public override System.Collections.IEnumerator Prepare(params object[] vars)
    {
        //初始化物品列表
        yield return StartCoroutine(this.ItemListContent.RefreshItemListCoroutine());

    }
    /// <summary>
    /// 窗口初始化
    /// </summary>
    /// <param name="vars"></param>
    public override void Initialize(params object[] vars)
    {
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.PackageOpen, false);
    }

    /// <summary>
    /// Last item passed to ShowItemDetail, read by ItemChangeReceive and ItemUsed; it stays set
    /// until another item is chosen.
    /// </summary>
    Item CurrentUseItem;


    public void ShowItemDetail(Item item)
    {
        CurrentUseItem = item;

        // Equip opens a separate equip screen, and Token and Chest open the use panel. Every other
        // type, including the three named cases, opens the material source list.
        switch (item.Data.Type)
        {
            case ItemType.Equip:
                ShowEquipDetail(item);
                break;
            case ItemType.Token:
            case ItemType.Chest:
                DisplayUseFoodContent(item);
                break;
            case ItemType.StoneFragment:
            case ItemType.Probability:
            case ItemType.Scroll:
                UIManager.OpenMaterialFromList(item);
                break;
            default:
                UIManager.OpenMaterialFromList(item);
                break;
        }
    }


    void DisplayHeroFoodContent(Item item)
    {
    }

    UseFoodContent _useFoodContent;
    void DisplayUseFoodContent(Item item)
    {
        // Reading the property creates the panel on first use.
        NGUITools.SetActive(UseFoodContent.gameObject, true);
        UseFoodContent.SetData(item);
    }

    /// <summary>
    /// 装备详情
    /// </summary>
    /// <param name="item"></param>
    void ShowEquipDetail(Item item)
    {
        //装备详情为独立界面
        Equip equip = new Equip(item.ItemID, EquipPosition.Weapon);

        // The equip screen gets an Equip built from the item ID at the Weapon position, with null
        // as the first argument.
        UIManager.OpenEquiplFromList(null, equip);
    }

    /// <summary>
    /// 关闭 详情
    /// </summary>
    public void CloseDetailContent()
    {
        // This goes through the property too, so closing before the panel exists creates it first.
        NGUITools.SetActive(this.UseFoodContent.gameObject, false);
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="go"></param>
    public void OnReturnClick(GameObject go)
    {
        WindowManager.CloseWindow(windowType);
    }

    #region 请求
    /// <summary>
    /// 使用物品
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="itemNumber"></param>
    public void UseItem(int itemID, int itemNumber)
    {
        ClientHelper.SendRequest(this, GameRequestType.UseItem, itemID, itemNumber);
    }
    /// <summary>
    /// 使用物品 可指定英雄
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="itemNumber"></param>
    /// <param name="heroID"></param>
    public void UseItem(int itemID, int itemNumber, int heroID)
    {
        // Same request type as the two-argument overload, with the hero ID added as a further
        // argument.
        ClientHelper.SendRequest(this, GameRequestType.UseItem, itemID, itemNumber, heroID);
    }

    public void EquipItem(int heroID, int itemID)
    {
        ClientHelper.SendRequest(this, GameRequestType.HeroEquipItem, heroID, itemID);
    }

    #endregion

    #region 消息

    /// <summary>
    /// 物品发生变化
    /// </summary>
    [Observer(GameLogType.ItemForge)]
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.ItemUse)]
    [Observer(GameLogType.ItemEquip)]
    public void ItemChangeReceive(GameEvent evt)
    {
        ItemListContent.RefreshItemList(-1);

        // Closes the use panel when nothing is selected or the selected item's cached count is
        // zero. An ItemUse event reaches both this handler and ItemUsed.
        if (CurrentUseItem == null || ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, CurrentUseItem.ItemID) == 0)
        {
            CloseDetailContent();
        }



    }
    /// <summary>
    /// 物品使用 判定关闭
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.ItemUse)]
    public void ItemUsed(GameEvent evt)
    {
        //判断 当前选择 使用的对象是否为消耗品 如果是 则关闭 详细
        if (CurrentUseItem != null && CurrentUseItem.Data.IsConsumable && CurrentUseItem.Data.Type != ItemType.HeroUseItem)
        {
            // A consumable that is not HeroUseItem closes the panel on any ItemUse event, whatever
            // count is left.
            CloseDetailContent();
        }
    }

    /// <summary>
    /// 英雄获得经验
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.HeroGainExp)]
    public void HeroExpChange(GameEvent evt)
    {
    }
    /// <summary>
    /// 物品付出
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.DepositPay)]
    public void DepositPay(GameEvent evt)
    {
        // The event's third argument must be a List<Item>; anything else makes this cast throw.
        List<Item> changeItemList = (List<Item>)evt.getArgs()[2];

        if (changeItemList.Count > 0)
        {

            //更新物品列表
            ItemListContent.RefreshItemList(-1);

        }
    }

    /// <summary>
    /// 英雄装备物品
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.ItemEquip)]
    public void HeroEquipChange(GameEvent evt)
    {
        Equip _equip = evt.getArgs()[2] != null ? (Equip)evt.getArgs()[2] : null;

        // An Equip whose ItemID is 0 counts as not equipping.
        bool isEquipping = _equip != null && _equip.ItemID != 0;

        if (isEquipping)
        {
        }
    }

    public UseFoodContent UseFoodContent
    {
        get
        {
            // Unity's null check is also true for a destroyed object, so the panel is rebuilt when
            // it is missing either way.
            if (_useFoodContent == null)
            {
                // Instantiated from the asset path, parented under UIRootTransform with local
                // position zero and scale one, and cached afterwards.
                var animalEatFodGo = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Package/UseFoodContent", 0, 0, 0);
                animalEatFodGo.transform.parent = UIRootTransform;
                animalEatFodGo.transform.localPosition = Vector3.zero;
                animalEatFodGo.transform.localScale = Vector3.one;

                _useFoodContent = animalEatFodGo.GetComponent<UseFoodContent>();

            }
            return _useFoodContent;
        }
    }


    #endregion
}
