/*
 * Main reputation panel. It lists every reputation source as a PrestigeItem sorted by Order, shows
 * the crowned reputation's name, and creates the detail and medal panels as children when they are
 * first read. RefreshDisplay rebuilds the list, refreshes whichever child panel is active, and
 * shows the red dot when any item has a reward. Both child panels copy _buildingController when
 * created, so it must be set before either is first read.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PrestigeContent : MonoBehaviour
{
    public UILabel NameLabel;
    public Transform ListParent;
    public GameObject btnDetail;
    public GameObject RedPointObj;

    [HideInInspector]
    public ShopBuildingController _buildingController;
    private PrestigeDetailContent detailContent;
    private PrestigeMedalContent medalContent;

    /// <summary>
    /// Items are pooled by index and reused across refreshes.
    /// </summary>
    private List<PrestigeItem> list_cache_items = new List<PrestigeItem>();

    void Start()
    {
        UIEventListener.Get(btnDetail).onClick = onDetailPress;
    }

    public void RefreshDisplay()
    {
        GamerReputationData rdata = LocalCache.Gamer.ReputationData;

        List<ReputationSource> reps = SourceCache<ReputationSource>.GetSourceList().ToList();
        List<PrestigeData_UI> listData = ReputationUIHelper.GetPrestigeUIDataList(reps);
        // OrderBy is stable, so sources with equal Order keep the order the helper returned them
        // in.
        listData = listData.OrderBy(t => t.Source.Order).ToList();
        // _getPrestigeItem is passed in as the per-index source of list items.
        UnityHelper.ReShow<PrestigeItem, PrestigeData_UI>(list_cache_items, listData, _getPrestigeItem);
        // Layout is deferred to the coroutine rather than done here.
        StartCoroutine(yieldToReposition());

        ReputationSource rs = SourceCache<ReputationSource>.GetSource(rdata.CrownReputationID);
        if (rs != null)
        {
            NameLabel.text = rs.Name;
        }

        // Only one child panel is refreshed, and the detail panel takes priority over the medal
        // panel.
        if (detailContent != null && detailContent.isActiveAndEnabled)
        {
            detailContent.RefreshDisplay();
        }
        else if (medalContent != null && medalContent.isActiveAndEnabled)
        {
            medalContent.RefreshDisplay();
        }

        bool has_reward = list_cache_items.Has(t => t.HasReward);
        // The red dot is hidden by scaling it to zero rather than deactivating it.
        RedPointObj.transform.localScale = has_reward ? Vector3.one : Vector3.zero;
    }

    IEnumerator yieldToReposition()
    {
        // Yielding 0 waits one frame, so the table is laid out after the rebuilt items have
        // updated.
        yield return 0;
        UnityHelper.RepositionUITable(ListParent.gameObject);
    }

    void OnItemClick(ReputationSource data)
    {
        // Reading DetailContent creates the panel the first time; it is then activated and filled
        // for the clicked source.
        NGUITools.SetActive(DetailContent.gameObject, true);
        DetailContent.RefreshDisplay(data);
    }

    void OnChangeClick(GameObject go)
    {
        // Reading MedalContent creates the panel the first time; its RefreshDisplay also activates
        // it.
        MedalContent.RefreshDisplay();
    }

    void onDetailPress(GameObject go)
    {
        // The rules tip is made of three translated lines, each starting with a diamond, anchored
        // to the left of the clicked object.
        Tip.ShowNormalTip("" + TranslationHelper.Translate("Msg_SWGZ") + "", "◆" + TranslationHelper.Translate("Msg_WCQYZDHRWKYHDDYQYDSW") + "。\\n◆" + TranslationHelper.Translate("Msg_NDBMGSLHxZDZZNHDDBSLDSWxEBZSQYSDYDSWL") + "。\\n◆" + TranslationHelper.Translate("Msg_SWDDYDDJKHDYCXJL") + "。", go, TipPosition.LeftAbreast, new RectOffset(0, 0, 20, 0), false);
    }

    public PrestigeDetailContent DetailContent
    {
        get
        {
            // The panel is created once from the asset bundle, parented to this panel with zero
            // position and unit scale, given the building controller, and reused afterwards.
            if (detailContent == null)
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prestige/PrestigeDetailContent", 0, 0, 0);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                detailContent = go.GetComponent<PrestigeDetailContent>();
                detailContent.SetBuildingController(_buildingController);
            }

            return detailContent;
        }
    }

    public PrestigeMedalContent MedalContent
    {
        get
        {
            // This follows the same pattern as DetailContent, except the controller is assigned
            // through the medal panel's public field.
            if (medalContent == null)
            {
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prestige/PrestigeMedalContent", 0, 0, 0);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                medalContent = go.GetComponent<PrestigeMedalContent>();
                medalContent._controller = _buildingController;
            }

            return medalContent;
        }
    }

    private PrestigeItem _getPrestigeItem(int index)
    {
        // A new object is created only when no pooled item exists at this index.
        PrestigeItem item = UnityHelper.GetOrCreateNewComponent(list_cache_items, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prestige/PrestigeItem", 0, 0, 0);
            go.transform.parent = ListParent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go.GetComponent<PrestigeItem>();
        });
        // The click callback is assigned on every call, for pooled and new items alike.
        item.InfoClickAction = OnItemClick;
        return item;
    }
}
