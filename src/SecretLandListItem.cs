/*
 * Fills one secret-land list row from a MiJingSlotInfo and exposes its use-key and transport
 * buttons. SetData first checks the player's level and shows a locked row if it is too low.
 * Otherwise it picks the labels, icon and visible buttons from the slot's status. Parts are shown
 * and hidden by setting localScale to one or zero, not by deactivating them. Both buttons report
 * the stored slotInfo through their Action fields.
 */
using UnityEngine;
using System;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

public class SecretLandListItem : MonoBehaviour,IDataFill
{
    public UILabel NameLabel;
    public UILabel DesLabel;
    //lock or broken
    public GameObject IconObj;
    public UISprite IconSprite;
    public UILabel txtType; 
    public GameObject LockedSprite;
    public UILabel OpenTimeLabel;
    public UILabel RequireLevelLabel;
    public GameObject BtnUseKey;
    public GameObject BtnTrasport;
    public GameObject HasQuest;
    public UISprite spFlag;
    public Action<MiJingSlotInfo> OnTransportClick;
    public Action<MiJingSlotInfo> OnUseKeyClick;
    public MiJingSlotInfo slotInfo;

    void Awake()
    {
        // Wired in Awake, so the button references must be set in the prefab.
        UIEventListener.Get(BtnUseKey).onClick = onUseKeyClick;
        UIEventListener.Get(BtnTrasport).onClick = onTransportClick;
    }

    public void SetData(object obj)
    {
        MiJingSlotInfo data = (MiJingSlotInfo)obj;
        slotInfo = data;

        // This level gate runs before the status switch and returns early, so a row whose required
        // level is above the player's shows only the lock and the required level, whatever its
        // status.
        if (slotInfo.RequireLevel > LocalCache.Gamer.Level)
        {
            RequireLevelLabel.transform.localScale = Vector3.one;
            // The required level sits between two translated fragments; the string.Empty
            // concatenations add nothing.
            RequireLevelLabel.text = string.Empty+TranslationHelper.Translate("Msg_LT")+string.Empty + slotInfo.RequireLevel + string.Empty + TranslationHelper.Translate("Msg_J") +string.Empty;
            IconObj.transform.localScale = Vector3.zero;
            LockedSprite.transform.localScale = Vector3.one;
            NameLabel.text = string.Empty + TranslationHelper.Translate("Msg_FYZDMJ")+string.Empty;
            DesLabel.text = "◆" + TranslationHelper.Translate("Msg_XZHMYNLKQZGMJ")+string.Empty;
            OpenTimeLabel.transform.localScale = Vector3.zero;
            BtnTrasport.transform.localScale = Vector3.zero;
            BtnUseKey.transform.localScale = Vector3.zero;
            return;
        }

        switch (slotInfo.Status)
        {
            // Only the name and description are set here; the icon, lock and open-time parts keep
            // whatever scale they already had.
            case MiJingDoorInfoStatus.None:
                RequireLevelLabel.transform.localScale = Vector3.zero;
                NameLabel.text = string.Empty + TranslationHelper.Translate("Msg_CW")+string.Empty;
                DesLabel.text = string.Empty;
                BtnTrasport.transform.localScale = Vector3.zero;
                BtnUseKey.transform.localScale = Vector3.zero;
                break;
            case MiJingDoorInfoStatus.Broken:
                RequireLevelLabel.transform.localScale = Vector3.zero;
                IconObj.transform.localScale = Vector3.one;
                // A broken slot uses the generic "icon_quest" sprite, and renewMiJingType then
                // falls to its default and clears the type text.
                IconSprite.spriteName = "icon_quest";
                renewMiJingType("icon_quest");
                LockedSprite.transform.localScale = Vector3.zero;
                NameLabel.text = string.Empty + TranslationHelper.Translate("Msg_PSDMJ")+string.Empty;
                DesLabel.text = "◆" + TranslationHelper.Translate("Msg_MJNLYJXSDJ")+string.Empty;
                OpenTimeLabel.transform.localScale = Vector3.zero;
                BtnTrasport.transform.localScale = Vector3.zero;
                BtnUseKey.transform.localScale = Vector3.zero;
                break;
            case MiJingDoorInfoStatus.Open:
                RequireLevelLabel.transform.localScale = Vector3.zero;
                IconObj.transform.localScale = Vector3.one;
                IconSprite.spriteName = slotInfo.MiJingActivity.Data.Icon;
                renewMiJingType(slotInfo.MiJingActivity.Data.Icon);
                LockedSprite.transform.localScale = Vector3.zero;
                NameLabel.text = slotInfo.MiJingActivity.Data.Name;
                // A positive remaining time until StartTime means the slot is still preparing. In
                // that case the start time is shown as HH:mm and the transport button stays hidden
                // until it opens.
                double remainTime = TimeHelper.GetRemainTime(slotInfo.StartTime);
                var isPrepare = remainTime > 0;
                // The entrance text has the form "zone-town". Each part falls back to the
                // translated "Msg_WZ" text when the town or zone source is missing, and without a
                // town the zone lookup is skipped.
                var tsource = SourceCache<TownSource>.GetSource(slotInfo.TownID);
                var zsource = tsource != null ? SourceCache<ZoneSource>.GetSource(tsource.ZoneID) : null;
                var sname = zsource != null ? zsource.Name :  string.Empty+TranslationHelper.Translate("Msg_WZ")+string.Empty;
                var tname = tsource != null ? MapHelper.Name(tsource) : string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty;
                DesLabel.text = isPrepare ? "◆" + TranslationHelper.Translate("Msg_YYCMJNLZZNJxHBNPDWZ")+string.Empty : string.Format("◆" + TranslationHelper.Translate("Msg_RKWZ") + ":{0}-{1}", sname, tname);
                OpenTimeLabel.transform.localScale = isPrepare ? Vector3.one : Vector3.zero;
                BtnTrasport.transform.localScale = isPrepare ? Vector3.zero : Vector3.one;
                BtnUseKey.transform.localScale = Vector3.zero;
                if (isPrepare)
                {
                    OpenTimeLabel.text = slotInfo.StartTime.ToString("HH:mm");
                }
                break;
            // A reopened slot is treated like an open one that is past its start time: it always
            // shows the entrance location and the transport button.
            case MiJingDoorInfoStatus.ReOpen:
                RequireLevelLabel.transform.localScale = Vector3.zero;
                IconObj.transform.localScale = Vector3.one;
                IconSprite.spriteName = slotInfo.MiJingActivity.Data.Icon;
                renewMiJingType(slotInfo.MiJingActivity.Data.Icon);
                LockedSprite.transform.localScale = Vector3.zero;
                NameLabel.text = slotInfo.MiJingActivity.Data.Name ;
                var stSource = SourceCache<TownSource>.GetSource(slotInfo.TownID);
                var szSource = stSource != null ? SourceCache<ZoneSource>.GetSource(stSource.ZoneID) : null;
                var szname = szSource != null ? szSource.Name : string.Empty +TranslationHelper.Translate("Msg_WZ")+string.Empty;                
                var ttname = stSource != null ? MapHelper.Name(stSource) : string.Empty + TranslationHelper.Translate("Msg_WZ") + string.Empty;
                DesLabel.text = string.Format("◆" + TranslationHelper.Translate("Msg_RKWZ") + ":{0}-{1}", szname, ttname);    
                OpenTimeLabel.transform.localScale = Vector3.zero;
                BtnTrasport.transform.localScale = Vector3.one;
                BtnUseKey.transform.localScale = Vector3.zero;
                break;
            case MiJingDoorInfoStatus.Close:
                RequireLevelLabel.transform.localScale = Vector3.zero;
                IconObj.transform.localScale = Vector3.one;
                IconSprite.spriteName = "icon_quest";
                renewMiJingType("icon_quest");
                LockedSprite.transform.localScale = Vector3.zero;
                NameLabel.text = string.Empty + TranslationHelper.Translate("Msg_KJDMJ") + string.Empty;
                DesLabel.text = "◆" + TranslationHelper.Translate("Msg_MJNLHWXSxSHKYZCKQ")+string.Empty;
                OpenTimeLabel.transform.localScale = Vector3.zero;
                BtnTrasport.transform.localScale = Vector3.zero;
                // The use-key button appears only if the player's item list holds at least one
                // item whose type is MiJingKey.
                bool hasKey = CollectionHelper.Has(LocalCache.Gamer.ItemList, i => { return i.Data.Type == ItemType.MiJingKey; });
                BtnUseKey.transform.localScale = hasKey ? Vector3.one : Vector3.zero;
                break;
        }
    }

    /// <summary>
    /// 类型文字
    /// </summary>
    /// <param name="icon"></param>
    private void renewMiJingType(string icon)
    {
        // Maps an icon sprite name to a translated category label; any name not listed, including
        // "icon_quest", leaves the label empty.
        switch (icon)
        {
            case "type_gold":
                txtType.text = TranslationHelper.Translate("Money");
                break;
            case "type_equip":
                txtType.text = TranslationHelper.Translate("Equip");
                break;
            case "type_food":
                txtType.text = TranslationHelper.Translate("Exp");
                break;
            case "type_god":
                txtType.text = TranslationHelper.Translate("God");
                break;
            case "type_skill":
                txtType.text = TranslationHelper.Translate("Msg_Skill");
                break;
            case "type_team":
                txtType.text = TranslationHelper.Translate("Msg_DR");
                break;
            default:
                txtType.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// The handlers send the slot stored by the last SetData and do nothing when no listener is
    /// set.
    /// </summary>
    void onUseKeyClick(GameObject go)
    {
        if (OnUseKeyClick != null)
        {
            OnUseKeyClick(slotInfo);
        }
    }

    void onTransportClick(GameObject go)
    {
        if (OnTransportClick != null)
        {
            OnTransportClick(slotInfo);
        }
    }
}
