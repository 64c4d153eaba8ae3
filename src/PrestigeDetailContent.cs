/*
 * Detail panel for one reputation source. It shows the icon, name, description, level and
 * experience bar, plus a reward list whose claim buttons are forwarded to whichever controllers
 * are set. The add button opens a PrestigeFromListContent for the same source, created on first
 * use.
 */
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class PrestigeDetailContent : EffectAnimator
{
    public UILabel NameLabel;
    public UILabel LevelLabel;
    public ProgressBar ExpBar;
    public UILabel DescLabel;
    public UITexture IconTexture;
    public Transform ListParent;
    public UIScrollView ListScroller;
    public ButtonBase btnAdd;
    public UILabel txtCloseTips;

    private ReputationSource ReputationData;
    private ShopBuildingController _buildingController;
    /// <summary>
    /// A claim is sent to each of the two controllers that is not null.
    /// </summary>
    private VentureLicenceController _controller;
    public List<PrestigeRewardItem> list_item = new List<PrestigeRewardItem>();
    PrestigeFromListContent _fromListContent;

    void Start()
    {
        UIEventListener.Get(btnAdd.gameObject).onClick = onAddClick;

        txtCloseTips.text = TranslationHelper.Translate("Msg_DJQTQYGB");
    }

    public void SetBuildingController(ShopBuildingController controller)
    {
        _buildingController = controller;
    }
    public void SetController(VentureLicenceController controller)
    {
        _controller = controller;
    }

    public void RefreshDisplay(ReputationSource data = null)
    {
        // With no argument the panel redraws the last source it was given, so the first call needs
        // a non-null source.
        if (data == null)
        {
            data = ReputationData;
        }
        ReputationData = data;

        Reputation rep = ReputationUIHelper.GetReputation(ReputationData.ReputationID);
        string key = "PrestigeImg/" + data.Icon + "_icon";
        // The texture is assigned as returned, with no fallback icon.
        IconTexture.mainTexture = TextureLoadManager.GetTexture(key, false);

        NameLabel.text = ReputationData.Name;
        DescLabel.text = ReputationData.Description;
        LevelLabel.text = string.Format("Lv.{0}", rep.Level);
        LevelExpData exp = new LevelExpData(rep.Level, ExpType.Reputation, rep.Exp, rep.ReputationID);
        // A negative LevelExp counts as maxed. Otherwise the label reads, for example, "40/100"
        // with a fill of 0.4.
        bool is_upgradable = (exp.LevelExp >= 0);
        if (!is_upgradable)
        {
            ExpBar.SetText("MAX", 1);
        }
        else
        {
            ExpBar.SetText(exp.LevelExp + "/" + exp.LevelExpMax, (exp.LevelExp * 1f) / exp.LevelExpMax);
        }

        // Reward rows are built from the reputation's current level.
        List<ReputationReward_UI> reward_list = ReputationUIHelper.ToRewardUIList(ReputationData.ReputationRewardList, ReputationData.ReputationID, rep.Level);
        UnityHelper.ReShow(list_item, reward_list, _getReputationRewardItem);

        UnityHelper.RepositionUITable(ListParent.gameObject);

        // Turning the scroll view off and on again reruns its disable and enable handling after
        // the list has changed.
        ListScroller.gameObject.SetActive(false);
        ListScroller.gameObject.SetActive(true);
    }

    void OnRewardGetClick(int level)
    {
        // Nothing is claimed before a source has been displayed.
        if (ReputationData == null)
        {
            return;
        }

        if (_buildingController != null)
        {
            _buildingController.ReputationGainReward(ReputationData.ReputationID, level);
        }
        if (_controller != null)
        {
            _controller.ReputationGainReward(ReputationData.ReputationID, level);
        }
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // The same scroll view reset is repeated once the open animation has finished.
        ListScroller.gameObject.SetActive(false);
        ListScroller.gameObject.SetActive(true);
    }
    void onAddClick(GameObject go)
    {
        UnityHelper.SetGOActive(FromListContent, true);
        FromListContent.RenewData(ReputationData);
    }

    private PrestigeRewardItem _getReputationRewardItem(int index)
    {
        // Each row is placed at the origin with no rotation and given the claim callback.
        PrestigeRewardItem item = UnityHelper.CreateComponent(list_item, index, "UI/Components/Prestige/PrestigeRewardItem", ListParent);
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.GetRewardEvent = OnRewardGetClick;
        return item;
    }
    PrestigeFromListContent FromListContent
    {
        get
        {
            // The panel is created on first access and reused afterwards.
            if (_fromListContent == null)
            {
                _fromListContent = UnityHelper.CreateContent<PrestigeFromListContent>(this, "UI/Components/Prestige/PrestigeFromListContent", transform);
            }

            return _fromListContent;
        }
    }
}
