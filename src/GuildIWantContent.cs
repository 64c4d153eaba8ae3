/*
 * Panel where the player chooses one treasure map item to request from the guild, showing how many
 * daily requests remain for the guild's level. Items are rebuilt from TreasuremapCache whenever
 * the panel is enabled. A click handler keeps at most one item selected, and the confirm button
 * sends the request for that item's ID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class GuildIWantContent : EffectAnimator
{
    #region Field
    public UILabel txtTitle;
    public UILabel txtIWantTimes;
    public UILabel txtTips1;
    public UILabel txtTips2;
    public Transform transOuter;
    public ButtonBase BtnConfirm;
    /// <summary>
    /// False until Start has run. OnEnable checks it so the first enable does not rebuild before
    /// Start's own renewData, which fires later.
    /// </summary>
    private bool isReady;
    private GuildIWantItemIcon _selectItem;
    private List<GuildIWantItem> listItem = new List<GuildIWantItem>();
    #endregion
    void Start()
    {
        isReady = true;
        renewData();
        UIEventListener.Get(BtnConfirm.gameObject).onClick = OnConfirmClick;
        txtTitle.text = TranslationHelper.Translate("Msg_BZQBGX");
        txtTips1.text = TranslationHelper.Translate("Msg_BZQBGXTIPS1");
        txtTips2.text = TranslationHelper.Translate("Msg_BZQBGXTIPS2");
        BtnConfirm.Text = TranslationHelper.Translate("Msg_FQPH");
    }

    protected override void OnEnable()
    {
        if (isReady)
            renewData();
    }
    #region Public Method
    public void Show()
    {
        UnityHelper.SetGOActive(this, true);
    }
    #endregion

    #region Method
    private void renewData()
    {
        // Needs both a guild and its cached detail, because the daily cap depends on the guild
        // level.
        if (!GuildCache.Instance.HasGuild || GuildCache.Instance.MyGuildDetail == null)
        {
            return;
        }
        int max = GuildUIHelper.GetMaxDailyWantTimes(GuildCache.Instance.MyGuildDetail.Level);
        // Remaining requests are the level's cap minus today's used count; for example, a cap of 3
        // with 1 used gives 2 left.
        int left = max - LocalCache.Gamer.GuildData.DailyWantTimes;
        txtIWantTimes.text = string.Format(TranslationHelper.Translate("Msg_BZQBGXTIMES"), left, max);

        List<ItemSource> listIsrc = TreasuremapCache.Instance.ListTreasuremaps;
        // ReShow matches pooled GuildIWantItem rows to the treasure map list, creating missing
        // rows through _getItem.
        UnityHelper.ReShow(listItem, listIsrc, _getItem);
        StartCoroutine(yieldToReposition());
    }

    private IEnumerator yieldToReposition()
    {
        // Waits one frame so the rows created above exist before the table lays them out.
        yield return (0);
        UnityHelper.RepositionUITable(transOuter.gameObject);
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // Toggling the container off and on after the open animation makes NGUI redraw its
        // children.
        NGUITools.SetActive(transOuter.gameObject, false);
        NGUITools.SetActive(transOuter.gameObject, true);
    }
    #endregion

    #region Event Handler
    private void OnItemFragClickHandler(GuildIWantItemIcon itemIcon)
    {
        // Clicking the selected item again deselects it and disables confirm, so the button is
        // enabled only while an item is selected.
        if (itemIcon == _selectItem)
        {
            _selectItem.IsSelected = false;
            _selectItem = null;
            BtnConfirm.SetButtonEnable(false);
            return;
        }
        if (_selectItem != null)
        {
            // The previous selection is cleared first, keeping a single item selected.
            _selectItem.IsSelected = false;
        }
        _selectItem = itemIcon;
        _selectItem.IsSelected = true;
        BtnConfirm.SetButtonEnable(true);
    }

    private void OnConfirmClick(GameObject go)
    {
        // Does nothing without a selection; the item's ItemID is the only request argument.
        if (_selectItem != null)
            ClientHelper.SendRequest(this, GameRequestType.GuildIWant, _selectItem.Item.ItemID);
    }
    #endregion

    #region _getItem
    private GuildIWantItem _getItem(int index)
    {
        GuildIWantItem item = UnityHelper.CreateComponent<GuildIWantItem>(listItem, index, "UI/Components/Guild/GuildIWantItem", transOuter);
        // Pooled rows have their rotation reset and the selection handler rewired each time they
        // are fetched.
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.OnItemFragClick = OnItemFragClickHandler;
        return item;
    }
    #endregion
}
