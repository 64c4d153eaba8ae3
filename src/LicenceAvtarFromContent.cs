/*
 * Shows where an avatar or aura item can be obtained. RenewAvtarData and RenewAuraData find the
 * item source by type and AvatarID, fill the name, icon and description, and rebuild the source
 * list through UnityHelper.ReShow, with _getItem creating each row. When an avatar is tied to a
 * wanted entry, a fight-count bar is shown, and the list gives way to an unlock button once the
 * count is reached. The panel binds to the notifier while enabled, and WantedHistoryRenew redraws
 * the current avatar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class LicenceAvtarFromContent : EffectAnimator
{
    public UISprite spAvtar;
    public ProgressBar barProgress;
    public UISprite spAura;
    public UILabel txtName;
    public UILabel txtDesc;

    public UnityEngine.GameObject listBoard;
    public UIGrid gridOuter;
    public UIScrollView gridScorller;
    public UILabel txtNone;

    public UnityEngine.GameObject unlockBoard;
    public ButtonBase btnUnlock;

    private List<MaterialFromItem> listFromItems = new List<MaterialFromItem>();
    private int mItemID;
    private int mAvtar;
    private int mAura;

    protected void Start()
    {
        UIEventListener.Get(btnUnlock.gameObject).onClick = onUnlockClick;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        // Clearing the IDs means an unlock click does nothing until a later avatar render sets
        // mItemID.
        mItemID = 0;
        mAvtar = 0;
        mAura = 0;
        ClientNotifier.GetInstance().Unbind(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind(this);
        gridOuter.Reposition();
        // The scroll view is switched off and on again after the grid repositions, so it runs its
        // disable and enable handling.
        UnityHelper.SetGOActive(gridScorller, false);
        UnityHelper.SetGOActive(gridScorller, true);
    }

    public void RenewAvtarData(int avtar)
    {
        mAvtar = avtar;
        // The first matching source is used. With no match the method returns and the panel keeps
        // its earlier content.
        var data = SourceCache<ItemSource>.GetSourceList().FirstOrDefault(t => t.Type == ItemType.Avatar && t.AvatarID == avtar);
        if (data == null) return;

        txtName.text = data.Name;
        UnityHelper.SetGOActive(spAvtar, true);
        UnityHelper.SetGOActive(spAura, false);
        UIHelper.SetGamerHead(spAvtar, avtar);

        UnityHelper.SetGOActive(listBoard, true);
        UnityHelper.SetGOActive(unlockBoard, false);
        UnityHelper.SetGOActive(barProgress, data.WantedID != 0);
        if (data.WantedID != 0)
        {
            // mItemID is set only on this wanted branch, so unlock requests are possible only for
            // such avatars.
            mItemID = data.ItemID;

            // An empty RelatedValue means one fight is required; otherwise the value is parsed as
            // an int. With "3" and 2 fights, the source list shows; with 3 fights, the unlock
            // board shows.
            int require = string.IsNullOrEmpty(data.RelatedValue) ? 1 : int.Parse(data.RelatedValue);
            int fight = WantedHelper.GetWantedFightTimes(data.WantedID);

            barProgress.SetValue(fight, require);

            UnityHelper.SetGOActive(listBoard, fight < require);
            UnityHelper.SetGOActive(unlockBoard, fight >= require);

            string wantedname = data.WantedData == null ? "Unknow" : data.WantedData.Name;
            UIHelper.SetTransFormat(txtDesc, "Msg_TJLJSTS", wantedname, require);

        }
        else
        {
            UIHelper.SetTransFormat(txtDesc, "[BD9363]{0}[-]", data.Description);
        }
        UnityHelper.ReShow(listFromItems, data.FromList, _getItem);
        gridOuter.Reposition();
        UnityHelper.SetGOActive(gridScorller, false);
        UnityHelper.SetGOActive(gridScorller, true);
        // The "none" label appears only when the source list is empty.
        UnityHelper.SetGOActive(txtNone, data.FromList.Count == 0);
    }

    public void RenewAuraData(int aura)
    {
        mAura = aura;
        // Aura sources are matched on the same AvatarID field, using the aura id.
        var data = SourceCache<ItemSource>.GetSourceList().FirstOrDefault(t => t.Type == ItemType.Aura && t.AvatarID == aura);
        if (data == null) return;
        txtName.text = data.Name;
        UnityHelper.SetGOActive(spAura, true);
        UnityHelper.SetGOActive(spAvtar, false);
        UIHelper.SetGamerAvtarLua(spAura, aura);

        UnityHelper.SetGOActive(listBoard, true);
        UnityHelper.SetGOActive(unlockBoard, false);
        UIHelper.SetTransFormat(txtDesc, "[BD9363]{0}[-]", data.Description);
        UnityHelper.ReShow(listFromItems, data.FromList, _getItem);
        gridOuter.Reposition();
        UnityHelper.SetGOActive(gridScorller, false);
        UnityHelper.SetGOActive(gridScorller, true);
        UnityHelper.SetGOActive(txtNone, data.FromList.Count == 0);
    }


    void OnGotoClick(Redirection red)
    {
        // The panel closes before the redirection runs.
        Close();
        QuestUIHelper.QuestDirection(red);
    }

    void onUnlockClick(UnityEngine.GameObject go)
    {
        if (mItemID == 0) return;
        ClientHelper.SendRequest(this, GameRequestType.UnlockAvatar, mItemID);
        Close();
    }

    [Observer(GameLogType.WantedHistoryRenew)]
    public void OnWantedHistory(GameEvent evt)
    {
        // Only an avatar being shown is redrawn; aura views ignore this event.
        if (mAvtar != 0)
        {
            RenewAvtarData(mAvtar);
        }
    }

    MaterialFromItem _getItem(int index)
    {
        // Creates or reuses the row at this index under the grid, resets its local position and
        // rotation, and routes its goto action to OnGotoClick.
        var item = UnityHelper.CreateComponent<MaterialFromItem>(listFromItems, index, "UI/Components/Package/MaterialFromItem", gridOuter.transform);
        item.transform.localPosition = UnityEngine.Vector3.zero;
        item.transform.localRotation = UnityEngine.Quaternion.Euler(UnityEngine.Vector3.zero);
        item.OnGotoAction = OnGotoClick;

        return item;
    }
}
