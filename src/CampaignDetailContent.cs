/*
 * Shows one campaign's detail panel. Prepare reads the campaign ID from its first argument, and
 * the panel's name, description, enemy icons, drop icons and energy cost all come from the cached
 * CampaignSource record for that ID. Enemy and drop icons are kept in two pools and reused through
 * UnityHelper.ReShow. ReShow gets an icon for each index from the index-based factory methods,
 * which create prefabs under the matching outer transform. The enter button checks entry with
 * CampaignHelper, stores the ID in LocalCache and opens the campaign formation window; the close
 * button closes this window.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Destiny.Framework;
using Destiny.Game;

public class CampaignDetailContent : WindowBase
{
    public UILabel CampaignNameLabel;
    public UILabel DescriptionLabel;
    public GameObject EnterBtn;
    public GameObject CloseBtn;
    public Transform EnemyOuter;
    public Transform DropItemOuter;
    public UILabel EnergyCostLabel;

    [HideInInspector]
    public int CampaignID;

    /// <summary>
    /// Icon pools filled through the index-based factories below; later refreshes reuse these same
    /// components instead of starting from empty lists.
    /// </summary>
    private List<EnemyIcon> list_enemy = new List<EnemyIcon>();
    private List<ItemIcon> list_drop = new List<ItemIcon>();

    private ZoneUIContent _zoneUIContent;

    public void SetController(ZoneUIContent content)
    {
        _zoneUIContent = content;
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // vars[0] must be a boxed int, since unboxing any other type or a missing argument throws
        // before anything is rendered.
        CampaignID = (int)vars[0];
        RenewCampaignDetail(CampaignID);
        yield return null;
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize();
    }

    public override void Awake()
    {
        // Click handlers are bound once on wake; the enter handler reads whatever CampaignID the
        // latest refresh stored.
        UIEventListener.Get(EnterBtn).onClick = OnEnterCampaignClick;
        UIEventListener.Get(CloseBtn).onClick = OnCloseThis;
    }

    public void RenewCampaignDetail(int campaignID)
    {
        CampaignID = campaignID;

        // All five display parts are taken from this one cached record.
        CampaignSource data = SourceCache<CampaignSource>.GetSource(campaignID);
        renewCampaignName(data.Name);
        renewDescription(data.Description);
        renewEnermyList(data.EnemyList);
        renewDropList(ItemHelper.ToItemList(data.RewardItemList));
        renewEnergy(data.EnergyCost);
    }

    private void renewCampaignName(string copyName)
    {
        CampaignNameLabel.text = copyName;
    }

    private void renewDescription(string description)
    {
        DescriptionLabel.text = description;
    }

    private void renewEnermyList(List<CopyEnemy> enemyList)
    {
        // OrderBy is stable, so enemies with equal EliteType keep their configured order and lower
        // EliteType values come first; reassigning the parameter leaves the caller's list
        // untouched.
        enemyList = enemyList.OrderBy(t => t.EliteType).ToList();
        // ReShow pairs list_enemy with the sorted data and uses _getCopyEnemyIcon for each index;
        // the table is repositioned afterwards so the icons are laid out again.
        UnityHelper.ReShow<EnemyIcon, CopyEnemy>(list_enemy, enemyList, _getCopyEnemyIcon);
        UnityHelper.RepositionUITable(EnemyOuter.gameObject);
    }

    private EnemyIcon _getCopyEnemyIcon(int index)
    {
        // The creator instantiates the enemy prefab under EnemyOuter with local position zeroed
        // and scale reset to one.
        EnemyIcon ret = UnityHelper.GetOrCreateNewComponent<EnemyIcon>(list_enemy, index, 
            // creater
            () => 
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Copy/EnemyItem");
            go.transform.parent = EnemyOuter;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go.GetComponent<EnemyIcon>();
        }
        );
        return ret;
    }

    private void renewDropList(List<Item> itemList)
    {
        // At most 12 drops are shown; a reward list of 15 items shows only its first 12.
        itemList = itemList.Take(12).ToList();
        UnityHelper.ReShow<ItemIcon, Item>(list_drop, itemList, _getCopyItemDropIcon);
        // Press scaling is turned off on every pooled drop icon, including icons kept from earlier
        // refreshes.
        for (int i = 0, cnt = list_drop.Count; i < cnt; i++)
        {
            ItemIcon icon = list_drop[i];
            icon.GetComponent<ButtonBase>().enableScale = false;
        }
        UnityHelper.RepositionUITable(DropItemOuter.gameObject);
    }

    private void renewEnergy(int energy)
    {
        EnergyCostLabel.text = energy.ToString();
    }

    private ItemIcon _getCopyItemDropIcon(int index)
    {
        ItemIcon ret = UnityHelper.GetOrCreateNewComponent<ItemIcon>(list_drop, index,
            // creater
            () =>
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon");
                go.transform.parent = DropItemOuter;
                go.transform.localPosition = Vector3.zero;
                // Drop icons are made at 80% scale, unlike enemy icons, and are set to show a tip
                // and their count.
                go.transform.localScale = Vector3.one * 0.8f;
                ItemIcon icon = go.GetComponent<ItemIcon>();
                icon.ShowTip = true;
                icon.NeedNum = true;
                return icon;
            }
           );
        return ret;
    }

    private void OnEnterCampaignClick(GameObject go)
    {
        // Entry is refused here with no feedback from this method; anything shown to the player is
        // up to CheckCampaignCanEnter.
        if (!CampaignHelper.CheckCampaignCanEnter(CampaignID))
        {
            return;
        }
        // The ID is cached before the formation window opens, so the chosen campaign can be read
        // from LocalCache afterwards.
        LocalCache.CacheCampaignID = CampaignID;
        WindowManager.OpenFormationWindow(WindowType.Formation, false, FormationType.Campaign, CampaignID);
    }

    private void OnCloseThis(GameObject go)
    {
        WindowManager.CloseWindow(windowType, true, true, true);
    }
}
