/*
 * Shows one secret-land slot as a map marker whose look follows the slot status, with a
 * per-second-style countdown while an open slot is still preparing. SetData stores the slot and
 * calls RenewData, which reads the stored slotInfo field. The countdown runs through TimerManager
 * with _timeRefresh and _cdTime, and the task is removed when it expires or the marker is
 * destroyed. On expiry it sends a MiJingQuery request. Clicks either start the use-key flow for
 * closed slots or open details for opened slots.
 */
using UnityEngine;
using System;
using Destiny.Framework;
using Destiny.Game;

public class SecretLandPoint : MonoBehaviour, IDataFill
{
    public UISprite spPoint;
    public UILabel txtTime;
    public UILabel txtLocked;
    public UISprite spIcon;
    public UILabel txtName;
    public UISprite spQuest;
    public UIWidget wgFlag;
    public UILabel txtFlag;
    public UISprite spBroken;


    public MiJingSlotInfo slotInfo;
    
    public Action<MiJingSlotInfo> OnDetailAction;
    public Action<MiJingSlotInfo> OnUseKeyClick;

    private int _cdTime;

    /// <summary>
    /// Returns 0 when no slot is bound.
    /// </summary>
    public int MijingID { get { return slotInfo == null ? 0 : slotInfo.MiJingActivity.MiJingID; } }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = onIconClick;
    }

    void OnDestroy()
    {
        // Removing the task here stops a running countdown from calling into a destroyed marker.
        TimerManager.RemoveTask(_timeRefresh);
    }

    public void SetData(object obj)
    {
        MiJingSlotInfo slot = (MiJingSlotInfo)obj;
        // A null slot leaves the previous binding and display unchanged.
        if (slot == null)
            return;

        this.slotInfo = slot;        
        RenewData(slotInfo);
    }

    public void RenewData(MiJingSlotInfo slot)
    {
        // Reactivates the marker for every status except Broken, so a marker hidden earlier shows
        // again when its slot changes status.
        UnityHelper.SetGOActive(this, slotInfo.Status != MiJingDoorInfoStatus.Broken);
        switch (slotInfo.Status)
        {
            case MiJingDoorInfoStatus.None:
                UnityHelper.SetGOActive(txtLocked, true);
                txtLocked.text = TranslationHelper.Translate("Msg_CW");
                txtName.text = string.Empty;
                UnityHelper.SetGOActive(spBroken, false);
                UnityHelper.SetGOActive(spIcon, false);
                UnityHelper.SetGOActive(txtTime, false);
                spPoint.color = Color.white;
                break;
            case MiJingDoorInfoStatus.Broken:
                // Broken slots hide the whole marker; any other status shows it again.
                UnityHelper.SetGOActive(this, false);
                break;
            case MiJingDoorInfoStatus.Open:
                double remainTime = TimeHelper.GetRemainTime(slotInfo.StartTime);
                bool isPrepare = remainTime > 0;
                // A TownID of 0 counts as closed; preparing or closed both mean locked, which
                // hides the icon and name, shows the lock text and darkens the point.
                bool isClosed = slotInfo.TownID == 0;
                bool isLocked = isPrepare || isClosed;
                UnityHelper.SetGOActive(spIcon, !isLocked);
                spIcon.spriteName = slotInfo.MiJingActivity.Data.Icon;
                UnityHelper.SetGOActive(txtLocked, isLocked);
                spPoint.color = isLocked ? Color.black : Color.white;
                UnityHelper.SetGOActive(txtName, !isLocked);
                txtName.text = slotInfo.MiJingActivity.Data.Name;
                if (isClosed)
                {
                    UnityHelper.SetGOActive(txtTime, false);                    
                }
                else
                {
                    UnityHelper.SetGOActive(txtTime, isPrepare);
                    if (isPrepare)
                    {
                        // The remaining seconds are truncated and _timeRefresh is called once at
                        // once, so the label appears before the first tick. For example, 5.7
                        // seconds becomes 5 and the label then shows 4.
                        _cdTime = (int)remainTime;
                        _timeRefresh();
                        TimerManager.AddTask(1, _timeRefresh);
                    }
                }
                break;
            case MiJingDoorInfoStatus.ReOpen:
                UnityHelper.SetGOActive(spIcon, true);
                spIcon.spriteName = slotInfo.MiJingActivity.Data.Icon;
                UnityHelper.SetGOActive(txtLocked, false);
                txtName.text = slotInfo.MiJingActivity.Data.Name;
                UnityHelper.SetGOActive(txtTime, false);
                UnityHelper.SetGOActive(spBroken, false);
                break;
            case MiJingDoorInfoStatus.Close:
                UnityHelper.SetGOActive(spIcon, true);
                spIcon.spriteName = slotInfo.MiJingActivity.Data.Icon;
                // txtName is set twice in this case; the second assignment, "Msg_MJGJXYYS", is the
                // one shown.
                txtName.text = string.Empty + TranslationHelper.Translate("Msg_KJDMJ") + string.Empty;
                UnityHelper.SetGOActive(txtTime, false);
                UnityHelper.SetGOActive(txtLocked, false);
                // txtLocked gets its text but stays hidden in this status.
                txtLocked.text = TranslationHelper.Translate("Msg_NotOpenn");
                spPoint.color = Color.white;
                UnityHelper.SetGOActive(spBroken, true);
                txtName.text=TranslationHelper.Translate("Msg_MJGJXYYS");
                break;
        }
    }

    /// <summary>
    /// Each call counts down one step. When the count drops below zero, the task unregisters itself
    /// and asks the server for fresh slot data instead of showing a negative time.
    /// </summary>
    private void _timeRefresh()
    {
        _cdTime--;
        if (_cdTime < 0)
        {
            TimerManager.RemoveTask(_timeRefresh);
            ClientHelper.SendRequest(this, GameRequestType.MiJingQuery);
        }
        else
        {
            txtTime.text = TimeHelper.GetRemainTimeStr3(_cdTime);
        }
    }

    void onBrokenClick(GameObject go)
    {
        if (slotInfo == null || slotInfo.Status != MiJingDoorInfoStatus.Close)
            return;
    }
    
    void onIconClick(GameObject go)
    {
        if (slotInfo == null)
            return;

        if (slotInfo.Status == MiJingDoorInfoStatus.Close)
        {
            // A closed slot needs a key. Without any MiJingKey item a transient message is shown,
            // and with one the slot is passed to OnUseKeyClick.
            bool hasKey = CollectionHelper.Has(LocalCache.Gamer.ItemList, i => { return i.Data.Type == ItemType.MiJingKey; });
            if (!hasKey)
            {
                UIManager.ShowTransMessage(this, "Msg_ZWKSYDYS", false);
                return;
            }
            if (OnUseKeyClick != null)
            {
                OnUseKeyClick(slotInfo);
            }
        }
        else
        {
            // If the slot's town is not open, a message is shown instead of details. The text
            // depends on whether any town is set (TownID 0) or which named town is unavailable.
            if (!MapHelper.IsTownOpen(slotInfo.TownData))
            {
                var str = string.Empty;
                if (slotInfo.TownID == 0)
                {
                    str = TranslationHelper.Translate("Msg_MJWYWJSQY");
                }
                else
                {
                    str = string.Format(TranslationHelper.Translate("Msg_MJDDWJS"),slotInfo.TownData.Name);
                }
                UIManager.ShowMessage(this, str,false);
                return;
            }

            var remainTime = TimeHelper.GetRemainTime(slotInfo.StartTime);
            var isPrepare = remainTime > 0;

            // Details open only after the start time has passed; a preparing slot ignores the
            // click.
            if (!isPrepare && OnDetailAction != null)
            {
                OnDetailAction(slotInfo);
            }
        }
    }
}
