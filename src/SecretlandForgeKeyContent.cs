/*
 * Lets the player forge a treasure key from five chosen items. RenewData loads the key's source by
 * id, shows the owned MiJingKey items as clickable tiles and empties the five slots. Clicking a
 * tile moves one unit into the first free slot, and clicking a filled slot gives it back. The
 * forge button sends the request, and the server's MiJingKeyForge event plays the slot animations.
 * After two seconds the reward is announced and the view is renewed. listChooseItem is the shared
 * slot state read by validation, the forge button and the request.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 秘境锻造界面
/// </summary>
public class SecretlandForgeKeyContent : EffectAnimator
{
    /// <summary>
    /// 当前拥有钥匙数量
    /// </summary>
    public UILabel txtCurentNum;
    /// <summary>
    /// 合成需求数量
    /// </summary>
    public UILabel txtPBNumber;
    /// <summary>
    /// 合成阵容列表
    /// </summary>
    public List<SecretLandFormationKeyItem> listFormationKey;
    /// <summary>
    /// 合成按钮
    /// </summary>
    public CostValueButton btnForge;
    /// <summary>
    /// 新宝箱钥匙
    /// </summary>
    public SecretlandFormationNewKeyItem newKeyItem;
    /// <summary>
    /// 列表钥匙
    /// </summary>
    public UIGrid gridKeyOuter;
    public UISprite iconForgeKeyBG;
    SecretLandForgeKeyItem mListKeyItem;
    private List<SecretLandForgeKeyItem> listCacheKeyItem = new List<SecretLandForgeKeyItem>();
    /// <summary>
    /// Item id held by each of the five slots, with 0 meaning empty; slot i is drawn by
    /// listFormationKey entry i, and OnDisable and showGainItem reset every entry to 0.
    /// </summary>
    private List<int> listChooseItem = new List<int>() { 0, 0, 0, 0, 0 };
    /// <summary>
    /// 合成材料显示
    /// </summary>
    public UILabel txtMatreialRequire;
    /// <summary>
    /// 材料列表动画数量
    /// </summary>
    int itemAniEndNum = 0;
    /// <summary>
    /// 合成特效参数
    /// </summary>
    Coroutine mRewardCoroutine;
    /// <summary>
    /// Key returned by the server, kept until showGainItem announces it and then cleared, so it is
    /// announced at most once.
    /// </summary>
    Item mNewKey;

    void Start()
    {
        // Each slot reports its clicks, which return its item, and the end of its animation, which
        // counts toward showing the new key.
        int ticks = listFormationKey.Count;
        for (int i = 0; i < ticks; i++)
        {
            SecretLandFormationKeyItem item = CollectionHelper.Get(listFormationKey, i);
            item.OnItemAction = onFormationKeyItemHandler;
            item.OnAniEndAction = onListKeyItemAniEnd;
        }
        UIEventListener.Get(btnForge.gameObject).onClick = onForgeClick;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind<SecretlandForgeKeyContent>(this);
    }
    protected override void OnDisable()
    {
        // Emptying the slots and the animation count here means the next opening starts from empty
        // slots.
        for (int i = 0; i < 5; i++)
        {
            listChooseItem[i] = 0;
        }
        itemAniEndNum = 0;
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<SecretlandForgeKeyContent>(this);
        // If the view closes during the two-second wait, the coroutine is stopped and the reward
        // is announced at once, so the returned key is still reported.
        if (mRewardCoroutine != null)
        {
            StopCoroutine(mRewardCoroutine);
            showGainItem();
        }
    }

    private int mItemID;
    private ItemSource mItemForgeKey;
    public void RenewData(int itemID = 0, bool isRenew = false)
    {
        // An itemID of 0 keeps the previous key, so the deposit observer call (0, true) and the
        // post-forge call with no arguments reuse the key chosen earlier.
        mItemID = itemID == 0 ? mItemID : itemID;
        mItemForgeKey = SourceCache<ItemSource>.GetSource(mItemID);
        newKeyItem.SetData(mItemID);
        UIHelper.SetIcon(iconForgeKeyBG, mItemForgeKey.Icon + "_di", "mijing_bk_di");
        // Each owned MiJingKey item is wrapped together with the current key source; ReShow then
        // reuses or creates grid tiles through _getKeyItem.
        List<Item_Key> listItem = LocalCache.Gamer.ItemList.Where<Item>(i => i.Data.Type == ItemType.MiJingKey)
            .Select<Item, Item_Key>(t =>
            {
                Item_Key res = new Item_Key();
                res.Item = ItemHelper.Clone(t);
                res.ForgeKey = mItemForgeKey;
                return res;
            }).ToList<Item_Key>();
        UnityHelper.ReShow<SecretLandForgeKeyItem, Item_Key>(listCacheKeyItem, listItem, _getKeyItem);
        gridKeyOuter.Reposition();
        int shardNum = FormulaHelper.GetMiJingTreasureKeyForgeCost();
        btnForge.RenewBtn(GameValueType.RMB, shardNum, 0);
        // The button is enabled only when all five slots hold a valid set and the fee is affordable;
        // a currency refresh re-checks the slots it keeps.
        btnForge.SetButtonEnable(isRenew && GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, shardNum) && _getMaterialValidate());
        // A full renew empties the slots and redraws the owned count, while a currency refresh
        // (isRenew true) keeps the player's current choices.
        if (!isRenew)
        {
            renewCurKeyFormation();
            renewCurNum();
        }


        // With a material list the requirement reads like "Ax2+Bx3"; with none, a fixed translated
        // text is shown.
        if (mItemForgeKey.MaterialList.Count > 0)
        {
            txtMatreialRequire.text = _getKeyMaterial(mItemForgeKey.MaterialList);
        }
        else
        {
            UIHelper.SetTransText(txtMatreialRequire, "Msg_RYWBXTYS");
        }

    }

    void renewCurNum()
    {
        // Shows how many of the selected key the gamer owns, or 0 if there are none.
        Item item = LocalCache.Gamer.ItemList.Find(i => i.Data.ItemID == mItemID);
        int num = item == null ? 0 : item.Number;
        txtCurentNum.text = num.ToString();
    }

    void renewCurKeyFormation(Item_Key key = null)
    {
        // With no argument, every slot is cleared, the new-key preview is hidden and any
        // highlighted list tile is unselected.
        if (key == null)
        {
            listFormationKey.ForEach(t => { t.SetData(); });
            UnityHelper.SetGOActive(newKeyItem, false);
            txtPBNumber.text = string.Empty;
            if (mListKeyItem != null)
            {
                mListKeyItem.IsChoosed = false;
                mListKeyItem = null;
            }
            return;
        }
        bool validate = false;

        int shardNum = FormulaHelper.GetMiJingTreasureKeyForgeCost();
        btnForge.RenewBtn(GameValueType.RMB, shardNum, 0);
        if (shardNum == 0)
        {
            UIHelper.SetTransText(btnForge.txtCost, "Msg_MF");
        }
        btnForge.SetButtonEnable(validate && btnForge.BtnBase.GetEnable);
        txtPBNumber.text = validate ? string.Empty : string.Format("{0}/5", key.Number);
        itemAniEndNum = 0;

        UnityHelper.SetGOActive(newKeyItem, false);

    }

    bool setChooseItem(Item item)
    {
        // Returns true only when the item was placed in a slot; it returns false when no key is
        // loaded, all five slots are full or the item breaks the material rules.
        if (mItemForgeKey == null)
        {
            return false;
        }
        if (listChooseItem.Count(t => { return t != 0; }) >= 5)
        {
            return false;
        }
        // With a material list, the item must be one of the listed materials and may fill at most
        // its listed number of slots; for example, if 3 are required, a fourth attempt shows
        // Msg_HCYSDETS and fails.
        if (mItemForgeKey.MaterialList.Count > 0)
        {
            MaterialItem forgeItem = mItemForgeKey.MaterialList.Find(t => t.ItemID == item.ItemID);
            if (forgeItem == null)
            {
                return false;
            }
            if (listChooseItem.Count(t => { return t == item.ItemID; }) >= forgeItem.Number)
            {
                UIManager.ShowMessage(this, string.Format(TranslationHelper.Translate("Msg_HCYSDETS"), item.Data.Name));
                return false;
            }
        }
        else
        {
            // Without a material list, all slots must hold one item: once a slot is filled, any
            // other id is rejected with Msg_ZNFXTYS.
            int firstItem = listChooseItem.Find(t => t != 0);
            if (firstItem != 0 && item.ItemID != firstItem)
            {
                UIManager.ShowTransMessage(this, "Msg_ZNFXTYS");
                return false;
            }
        }

        int index = listChooseItem.FindIndex(t => t == 0);
        if (index >= 5)//一般不应该有选满却还有点击事件的问题
        {
            return false;
        }
        // The full-slots check above ensures an empty entry exists, so the item goes into the
        // lowest-numbered empty slot.
        index = Math.Max(0, listChooseItem.FindIndex(t => t == 0));
        listChooseItem[index] = (item.ItemID);
        var formationItem = CollectionHelper.Get(listFormationKey, index);
        formationItem.SetData(item);

        // After each placement the forge button needs both an affordable RMB cost and slots that
        // pass _getMaterialValidate.
        bool shardVaild = _getMaterialValidate();
        int shardNum = FormulaHelper.GetMiJingTreasureKeyForgeCost();
        btnForge.SetButtonEnable(GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, shardNum) && shardVaild);
        return true;
    }

    bool _getMaterialValidate()
    {
        // The result depends only on the slot contents and the loaded key source, and it is false
        // when no source is loaded.
        bool shardVaild = false;
        if (mItemForgeKey != null)
        {
            shardVaild = listChooseItem.Count(t => { return !t.Equals(0); }) == 5;
            // With no material list, the slots are valid when all five entries equal the first
            // one.
            if (mItemForgeKey.MaterialList.Count == 0)
            {
                int firstItem = listChooseItem.FirstOrDefault();
                shardVaild = listChooseItem.Count(t => t == firstItem) == 5;
            }
            else
            {
                // Otherwise the chosen ids are merged into a list of one-unit items through
                // AddItem, then checked against the key's material list by ValidateItemList.
                List<Item> listNowItem = new List<Item>();
                foreach (var chooseItem in listChooseItem)
                {
                    if (chooseItem == 0)
                    {
                        continue;
                    }
                    ItemHelper.AddItem(listNowItem, new Item(chooseItem, 1));
                }
                shardVaild = ItemHelper.ValidateItemList(listNowItem, ItemHelper.ToItemList(mItemForgeKey.MaterialList));
            }
        }
        return shardVaild;
    }

    void showNewKey()
    {
        newKeyItem.Display();
    }

    void executeForgeKeyEffect(Item key)
    {
        // Each slot plays its forge animation and the preview is loaded with the key id; the
        // returned item waits in mNewKey until the coroutine finishes.
        listFormationKey.ForEach(t =>
        {
            t.ExecuteForge();
        });
        newKeyItem.RenewData(mItemID);
        mNewKey = key;
        mRewardCoroutine = StartCoroutine(onEffectEnd());
    }
    IEnumerator onEffectEnd()
    {
        // After a two-second wait the reward is announced, and RenewData() resets the view to
        // empty slots with the same key.
        yield return new WaitForSeconds(2);
        showGainItem();
        RenewData();
    }
    void showGainItem()
    {
        if (mNewKey != null)
        {
            // The reward event carries the new key as an item list, an empty currency list and
            // DepositType.Unknown, in that order.
            GameEvent gameEvent = new GameEvent();
            gameEvent.addArgs(new List<Item>() { mNewKey });
            gameEvent.addArgs(new List<GameValue>());
            gameEvent.addArgs(DepositType.Unknown);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerGainReward, gameEvent);
            mNewKey = null;
            for (int i = 0; i < 5; i++)
            {
                listChooseItem[i] = 0;
            }
            itemAniEndNum = 0;
        }
    }

    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDepositRenew(GameEvent evt)
    {
        // A currency change re-checks whether the button is affordable without clearing the chosen
        // slots.
        RenewData(0, true);
    }

    /// <summary>
    /// 合成返回
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.MiJingKeyForge)]
    public void OnForgeKeyReturn(GameEvent evt)
    {
        // The forged key is read from the event's first argument.
        Item key = evt.GetObj<Item>(0);
        executeForgeKeyEffect(key);
    }


    void onListKeyItemAniEnd()
    {
        itemAniEndNum++;
        // The new key preview appears only after five slot animations have ended and the slots are
        // still valid.
        if (itemAniEndNum >= 5 && _getMaterialValidate())
        {
            showNewKey();
        }
    }

    SecretLandForgeKeyItem _getKeyItem(int index)
    {
        // Tiles are loaded from the prefab under gridKeyOuter with zero rotation, and their clicks
        // try to move one unit into a slot.
        var keyItem = UnityHelper.CreateComponent<SecretLandForgeKeyItem>(listCacheKeyItem, index, "UI/Components/SecretLand/SecretLandForgeKeyItem", gridKeyOuter.transform);
        keyItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
        keyItem.OnClickAction = onListKeyItemHandler;
        return keyItem;
    }

    void onListKeyItemHandler(SecretLandForgeKeyItem item)
    {
        if (!item.IsMaterial)//非材料不能放到钥匙里
        {
            return;
        }
        int itemID = item.KeyItem.ItemID;
        // Only a tile with units left can give one, and its count drops by one only when a slot
        // actually took the item.
        if (item.KeyItem.Number > 0)
        {
            bool isItemSet = setChooseItem(new Item(itemID, 1));
            if (isItemSet)
            {
                item.ChooseNum(-1);
            }
        }
    }

    void onForgeClick(GameObject go)
    {
        if (mItemForgeKey == null)
        {
            return;
        }

        // Invalid slots show Msg_HCPFBMZ; otherwise the request carries the key's id and the first
        // slot's item id.
        if (!_getMaterialValidate())
        {
            UIManager.ShowTransMessage(this, "Msg_HCPFBMZ");
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.ForgeTreasureKey, mItemForgeKey.ItemID, CollectionHelper.Get(listChooseItem, 0));
    }

    void onFormationKeyItemHandler(SecretLandFormationKeyItem formationKeyItem)
    {
        // A filled slot returns its unit to the matching list tile, empties itself, lowers the
        // animation count and hides the preview; an empty slot ignores the click.
        if (formationKeyItem.mItem != null)
        {
            SecretLandForgeKeyItem keyItem = listCacheKeyItem.Find(t => t.ItemID == formationKeyItem.mItem.ItemID);
            if (keyItem != null)
            {
                keyItem.ChooseNum(1);
            }
            listChooseItem[formationKeyItem.Index] = 0;
            formationKeyItem.SetData();
            itemAniEndNum--;
            UnityHelper.SetGOActive(newKeyItem, false);
        }
    }

    /// <summary>
    /// Joins name, "x" and number for each material, with "+" after every entry but the last; for
    /// example, A with Number 2 and B with Number 3 give "Ax2+Bx3".
    /// </summary>
    string _getKeyMaterial(List<MaterialItem> materialList)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        int tick = 0;
        foreach (var item in materialList)
        {
            sb.Append(item.ItemName + "x" + item.Number);
            if (tick < materialList.Count - 1)
            {
                sb.Append("+");
            }
            tick++;
        }
        return sb.ToString();
    }
}
