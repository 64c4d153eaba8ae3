/*
 * Lists what the gamer holds: nonzero currencies and one item count under GameValueContentRoot,
 * and reputation entries under ReputationContentRoot. Rows are pooled in lists and reused by
 * index. SetData must rebuild the currencies before the item row, because building currencies
 * leaves startIndex one past the last currency row, where the item row is then placed. RenewInfo
 * rebuilds only the currency rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;

public class VentureLicenceTabCoinContent : MonoBehaviour {
    public Transform ReputationContentRoot;
    public Transform GameValueContentRoot;
    private List<LicencePrestigeItem> list_repuation = new List<LicencePrestigeItem>();
    /// <summary>
    /// The next free slot in list_coin. _createLicenceCoinItem moves it past each row it returns.
    /// </summary>
    private int startIndex=0;
    private List<LicenceCoinItem> list_coin = new List<LicenceCoinItem>();
    public void SetData() {
        startIndex = 0;
        renewGameValueList();
        renewReputationList();
        renewItemCoinList();
    }

    public void RenewInfo() {
        renewGameValueList();
    }

    /// <summary>
    /// Adds a row only when the gamer owns the upgrade cost item and its source exists. With four
    /// nonzero currencies, rows 0 to 3 are taken, startIndex is 4, and the item fills row 4.
    /// </summary>
    private void renewItemCoinList() {
        int num = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, GlobalVar.GroupUpgradeCostItem);
        ItemSource source = SourceCache<ItemSource>.GetSource(GlobalVar.GroupUpgradeCostItem);
        if (num > 0&&source!=null) {
            var licencCoinItem = _createLicenceCoinItem(startIndex);
            UIHelper.SetIcon(licencCoinItem.IconSprite, "Item50_2524", string.Empty, 0, 0);
            licencCoinItem.NameLabel.text = source.Name;
            licencCoinItem.ValueLabel.text = num.ToString();
        }
    }

    private void renewReputationList() {
        LocalGamer gamer = LocalCache.Gamer;
        List<Reputation> reputationList = gamer.ReputationData.ReputationList;
        UnityHelper.ReShow(list_repuation, reputationList, _createLicencePrestigeItem);
    }

    private void renewGameValueList() {
        LocalGamer gamer = LocalCache.Gamer;
        List<GameValue> gameValueList = new List<GameValue>() {
            new GameValue(){Type = GameValueType.Money,Value = gamer.Money},
			new GameValue(){Type = GameValueType.RMB,Value = gamer.RMB},
            new GameValue(){Type = GameValueType.Energy,Value = gamer.Energy},
            new GameValue(){Type = GameValueType.PvPToken,Value = gamer.PvPToken},
            new GameValue(){Type = GameValueType.GuildCoin,Value = gamer.GuildCoin},
            new GameValue(){Type = GameValueType.TechCoin,Value = gamer.TechCoin},
            new GameValue(){Type = GameValueType.ForgeCoin,Value = gamer.ForgeCoin},
            new GameValue(){Type = GameValueType.ForgeCoinBlue,Value = gamer.ForgeCoinBlue},
            new GameValue(){Type = GameValueType.ForgeCoinPurple,Value = gamer.ForgeCoinPurple},
            new GameValue(){Type = GameValueType.VoidTestCoin,Value = gamer.VoidTestCoin},
            new GameValue(){Type = GameValueType.ReputationCoin,Value = gamer.ReputationCoin},
            new GameValue(){Type = GameValueType.RankingPoint,Value = gamer.RankingPoint},
            new GameValue(){Type = GameValueType.OmnesFragment,Value = gamer.OmnesFragment},
            new GameValue(){Type = GameValueType.PowerSource,Value = gamer.PowerSource},
            new GameValue(){Type = GameValueType.FashionCoin,Value = gamer.FashionCoin},
            new GameValue(){Type = GameValueType.TechModule,Value = gamer.TechModule},
            new GameValue(){Type = GameValueType.TechBreakCoin,Value = gamer.TechBreakCoin},
            new GameValue(){Type = GameValueType.CanteenCoin,Value = gamer.CanteenCoin},
            new GameValue(){Type = GameValueType.SmithyCoin,Value = gamer.SmithyCoin},
        };
        // Zero balances are dropped, so only currencies the gamer actually holds get a row.
        gameValueList.RemoveAll(v => v.Value == 0);
        UnityHelper.ReShow(list_coin, gameValueList, _createLicenceCoinItem);
    }

    private LicencePrestigeItem _createLicencePrestigeItem(int index) {
        LicencePrestigeItem item = list_repuation.GetOrCreateNewComponent(index, () => {
            GameObject itemGo = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/LicencePrestigeItem", 0, 0, 0);
            itemGo.transform.parent = ReputationContentRoot;
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;
            // The new item is the last child after parenting. Moving it to childCount - 2 keeps
            // the previous last child at the end. With three children it lands at index 1.
            // Math.Max keeps the index at 0 when it is the only child.
            itemGo.transform.SetSiblingIndex(Math.Max(0, ReputationContentRoot.childCount - 2));
            var compnent = itemGo.GetComponent<LicencePrestigeItem>();
            return compnent;
        });
        return item;
    }

    private LicenceCoinItem _createLicenceCoinItem(int index) {
        LicenceCoinItem item = list_coin.GetOrCreateNewComponent(index, () => {
            GameObject itemGo = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/VentureLicence/LicenceCoinItem", 0, 0, 0);
            itemGo.transform.parent = GameValueContentRoot;
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;
            // Uses the same ordering rule as reputation rows, so the final child under
            // GameValueContentRoot stays last.
            itemGo.transform.SetSiblingIndex(Math.Max(0, GameValueContentRoot.childCount - 2));
            var compnent = itemGo.GetComponent<LicenceCoinItem>();
            return compnent;
        });
        // Set after every call, whether the row is reused or new, so the next free slot always
        // follows the row just returned.
        startIndex = index + 1;
        return item;
    }

}
