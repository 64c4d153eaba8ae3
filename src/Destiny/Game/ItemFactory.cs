/*
 * Creates battle map items from asset paths by item type and registers them with the battle
 * systems. Most types load a fixed prefab and use the BaseController already on it. A few types
 * take their path from specialPath. The interface and custom types add their controller component
 * when the prefab lacks one. Every type except SkillRange is then added to the core executor, the
 * facade's Item category and the unit container under unitTag.
 */
using UnityEngine;
using Destiny.Framework;
namespace Destiny.Game
{
    class ItemFactory
    {
        #region CreateItem
        /// <summary>
        /// specialPath is read only by MapTeleporter (as an override), SkillRange, InterfaceItem
        /// and Custom. mapIndex is read only by SecretLand, IceWall, Mijing and InterfaceItem. An
        /// unlisted type leaves item null.
        /// </summary>
        public static BaseController CreateItem(BattleItemType type, string unitTag = "", string specialPath = "",int mapIndex=0)
        {
            GameObject objBattleItem=null;
            BaseController item=null;
            ItemInterfaceController itemInterfaceCtrl;
            switch (type)
            {
                case BattleItemType.LivingBomb:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Region1/Battle/Unit/MapItem/LivingBomb");
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.Artillery:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Region1/Battle/Unit/MapItem/Artillery");
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.StunTowerClick:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Region1/Battle/Unit/MapItem/U_O_3");
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.MapTeleporter:
                    string mapTeleporterPath = "Battle/Common/Item/MapTeleporter";
                    // A non-empty specialPath replaces the default teleporter prefab.
                    if (specialPath != string.Empty)
                    {
                        mapTeleporterPath = specialPath;
                    }
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject(mapTeleporterPath);
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.StoneFall:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Region1/Battle/Unit/MapItem/StoneFall");
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.Callboard:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Region1/Battle/Unit/MapItem/Callboard");
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.SkillRange:
                    // The whole prefab path comes from specialPath, and this item is skipped by
                    // the registration below.
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject(specialPath);
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.SkillDirection:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Item/LineDirection");
                    item = objBattleItem.GetComponent<BaseController>();
                    break;
                case BattleItemType.SecretLand:                    
                    // The prefab's BaseController is expected to be a BattleItemController, so the
                    // map index can be set on it after the cast.
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Item/SecretLandTeleporter");
                    item = objBattleItem.GetComponent<BaseController>();
                    (item as BattleItemController).MapIndex = mapIndex;
                    break;
                case BattleItemType.IceWall:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Item/IceWall");
                    item = objBattleItem.GetComponent<BaseController>();
                    (item as BattleItemController).MapIndex = mapIndex;
                    break;
                case BattleItemType.InterfaceItem:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject(specialPath);
                    itemInterfaceCtrl = objBattleItem.GetComponent<ItemInterfaceController>();
                    // A prefab without the interface controller gets one added. Its category and
                    // map index are set here instead of being taken from the prefab.
                    if (itemInterfaceCtrl == null)
                    {
                        itemInterfaceCtrl = objBattleItem.AddComponent<ItemInterfaceController>();
                    }
                    itemInterfaceCtrl.Category = FacadeCategoryEnum.Item;
                    itemInterfaceCtrl.MapIndex = mapIndex;
                    item = itemInterfaceCtrl;
                    break;
                case BattleItemType.Custom:
                    // Custom looks specifically for a BattleItemController and adds one when the
                    // prefab has none.
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject(specialPath);
                    item = objBattleItem.GetComponent<BattleItemController>();
                    if (item == null)
                    {
                        item = objBattleItem.AddComponent<BattleItemController>();
                    }
                    break;
                case BattleItemType.Mijing:
                    objBattleItem = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Item/MijingTeleporter");
                    item = objBattleItem.GetComponent<BaseController>();
                    (item as BattleItemController).MapIndex = mapIndex;
                    break;
                default:
                    break;
            }
            // SkillRange items are returned without being added to the executor, facade or unit
            // container. All other types are registered with all three, and the unit container
            // receives unitTag and a 0 argument.
            if (type != BattleItemType.SkillRange)
            {
                GameControl.Instance.CoreExecutor.AddExecutable(item);
                BattleFacade.GetInstance().AddObserverToCategory(item, FacadeCategoryEnum.Item);
                UnitContainer.Instance.AddControllerToCategory(item, FacadeCategoryEnum.Item, 0, unitTag);
            }
            return item;
        }
        #endregion
    }
}
