/*
 * Shows one secret-land entry: its name, the drops for the highest difficulty the player can
 * challenge, and a status panel. The panel shows remaining daily tries when the land is open, a
 * lock reason when it is locked, or open-day text when it is not open yet. RefreshItem stores
 * LandData and rebuilds everything, while RenewData later re-reads LandData to update only the
 * tries text and fight button. Start finds the window controller and wires both buttons, and
 * enable or disable is forwarded to OnEnableAction. renewDropItem fills the fixed icon pool with
 * game values first, then items by rarity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Destiny.Game;
using Destiny.Core;

public class SecretLandPointDetailBoard : MonoBehaviour
{
    /// <summary>
    /// Fixed pool of icon slots: drops beyond its count are not shown, and slots without a drop are
    /// hidden.
    /// </summary>
    public List<ItemIcon> ListDropItem;
    public GameObject transItemOuter;
    public UILabel NameTxt;
    public UILabel txtOpenDay;
    public UILabel txtLocked;
    public Transform transOpened;
    public GameObject BtnFight;    
    public UILabel txtRemainTimes;

    public GameObject BtnQuest;

    public MiJingActivity_UI LandData;

    SecretLandWindowController _controller;

    // Use this for initialization
    void Start()
    {
        _controller = FindObjectOfType<SecretLandWindowController>();
        UIEventListener.Get(BtnQuest).onClick = OnDetailClick;
        UIEventListener.Get(BtnFight).onClick = OnFightClick;    
    }

    /// <summary>
    /// Called with true on enable and false on disable; a null value means nothing is notified.
    /// </summary>
    public Action<bool> OnEnableAction;
    public bool IsShow = false;
    void OnEnable()
    {
        if (OnEnableAction != null)
            OnEnableAction(true);

    }

    void OnDisable()
    {
        if (OnEnableAction != null)
            OnEnableAction(false);
    }

    public void RenewData()
    {
        // Does nothing until RefreshItem has set LandData, and only the Open status is refreshed;
        // other statuses keep the panel RefreshItem built.
        if (LandData == null) return;
        var source = LandData;
        switch (source.Status)
        {
            case MiJingStatusEnum.Open:
                transOpened.localScale = Vector3.one;
                MiJingHistory history = SecretLandUIHelper.GetHistory(source.Source.MiJingID, Guid.Empty);
                
                // A DailyMaxTimes of zero or less shows no count and leaves the fight button as it
                // was.
                if (source.MiJing.DailyMaxTimes > 0)
                {
                    //今日剩余次数
                    var maxTimes = source.MiJing.DailyMaxTimes;
                    // Remaining is max minus DailyTimes, or the full max with no history; e.g. max
                    // 3 with DailyTimes 1 shows 2, and the button stays enabled only while
                    // DailyTimes is below max.
                    var txt = string.Format("" + TranslationHelper.Translate("Msg_KTZCS") + "：{0}", (history != null ? maxTimes - history.DailyTimes : maxTimes));
                    txtRemainTimes.text = txt;
                    UIHelper.SetButtonEnable(BtnFight, history == null || history.DailyTimes < maxTimes, false);
                }
                else
                {
                    txtRemainTimes.text = string.Empty;
                }                                
                break;
        }
    }

    public void RefreshItem(MiJingActivity_UI data)
    {
        LandData = data;
        var source = LandData;
        NameTxt.text = source.Source.Name;

        // All three status panels are hidden by zero scale first, so only the one matching the
        // status is shown; a status outside the switch leaves all hidden.
        txtOpenDay.transform.localScale = Vector3.zero;
        txtLocked.transform.localScale = Vector3.zero;
        transOpened.localScale = Vector3.zero;
        int diffuc = SecretLandUIHelper.GetEnableChallengeDifficultyLevel(data.Source);
        // A negative level is clamped to 0, so the drops listed at difficulty 0 are shown instead.
        diffuc = Math.Max(0, diffuc);
        renewDropItem(source.Source, diffuc);

        switch (source.Status)
        {
            case MiJingStatusEnum.Open:
                transOpened.localScale = Vector3.one;
                MiJingHistory history = SecretLandUIHelper.GetHistory(source.Source.MiJingID, Guid.Empty);                
                //当日剩余次数
                if (source.MiJing.DailyMaxTimes > 0)
                {
                    var maxTimes = source.MiJing.DailyMaxTimes;
                    var txt = string.Format("" + TranslationHelper.Translate("Msg_KTZCS") + "：{0}", (history != null ? maxTimes - history.DailyTimes : maxTimes));
                    txtRemainTimes.text = txt;
                    UIHelper.SetButtonEnable(BtnFight, history == null || history.DailyTimes < maxTimes, false);
                }
                else
                {
                    txtRemainTimes.text = string.Empty;
                }
                break;
            case MiJingStatusEnum.NotReach:
                txtLocked.transform.localScale = Vector3.one;
                // The lock reason checks player level first, then reputation, and falls back to
                // the generic message when neither is unmet.
                DifficultRequireInt diffLvData = CollectionHelper.Get(source.Source.RequireLevel, 0);
                if (diffLvData != null && diffLvData.Require > LocalCache.Gamer.Level)
                {
                    txtLocked.text = string.Format("{0}" + TranslationHelper.Translate("Msg_LTDJ") + "{1}", string.Empty, diffLvData.Require);
                }
                else if (source.Source.RequireReputationID > 0)
                {
                    var reputationName = SourceCache<ReputationSource>.GetSource(source.Source.RequireReputationID).Name;
                    // With no reputation level entry the required level defaults to 1.
                    var requireLv = CollectionHelper.Get(source.Source.RequireReputationLevel, 0) == null ? 1 : CollectionHelper.Get(source.Source.RequireReputationLevel, 0).Require;
                    var rep = ReputationUIHelper.GetReputation(source.Source.RequireReputationID);
                    // A missing reputation record counts as not meeting the requirement.
                    if (rep == null || rep.Level < requireLv)
                    {
                        txtLocked.text = string.Format("{0}" + TranslationHelper.Translate("Msg_SWDJ") + "{1}", reputationName, requireLv);
                    }
                    else
                    {
                        txtLocked.text = "" + TranslationHelper.Translate("Msg_WDDKQSJ") + "";
                    }
                }
                else
                {
                    txtLocked.text = "" + TranslationHelper.Translate("Msg_WDDKQSJ") + "";
                }
                break;
            case MiJingStatusEnum.NotOpen:
                txtOpenDay.transform.localScale = Vector3.one;
                txtOpenDay.text = SecretLandUIHelper.GetOpenWeekText(source);
                break;
        }
    }

    void renewDropItem(MiJingSource data, int difficulty)
    {
        // Only drops whose DifficultyLevel equals the chosen difficulty are kept.
        List<MaterialItem> material = data.ShowItemList.Where(i => i.DifficultyLevel == difficulty).Select(i => i.MaterialItem).ToList();

        List<GameValue> gameValues = GameValueHelper.ToGameValueList(material);
        // Items are ordered rarest first, so when slots run short the rarest ones are kept.
        List<Item> Items = ItemHelper.ToItemList(material).OrderByDescending(t => t.Data.Rarity).ToList();
        int showCount = 0;
        // showCount is shared by both loops, so items continue after the values; e.g. 4 slots, 2
        // values and 3 items give values in slots 0–1 and the two rarest items in 2–3.
        for (int i = 0; i < gameValues.Count; i++)
        {
            if (ListDropItem.Count > showCount)
            {
                ItemIcon icon = ListDropItem.Get(showCount);
                icon.SetGameValue(gameValues.Get(i));
                showCount++;
                NGUITools.SetActive(icon.gameObject, true);
            }
        }
        for (int i = 0; i < Items.Count; i++)
        {
            if (ListDropItem.Count > showCount)
            {
                ItemIcon icon = ListDropItem.Get(showCount);
                icon.SetData(Items.Get(i));
                showCount++;
                NGUITools.SetActive(icon.gameObject, true);
            }
        }

        // Hides slots left over from a previous refresh that had more drops.
        for (int j = showCount; j < ListDropItem.Count; j++)
        {
            ItemIcon go = ListDropItem.Get(j);
            NGUITools.SetActive(go.gameObject, false);
        }
        // Relayout runs after activation changes so the table spaces only the visible icons.
        UnityHelper.RepositionUITable(transItemOuter);
    }

    void OnFightClick(GameObject go)
    {
        if (LandData.Status == MiJingStatusEnum.Open)
        {
            
        }
        else
        {
            // Any status other than Open shows the translated not-open message; LandData must
            // already be set or this throws.
            UIManager.ShowTransMessage(this, "Msg_MijingNotOpen", false);
        }

    }

    void OnDetailClick(GameObject go)
    {
        var list = SecretLandUIHelper.GetRequireText(LandData);
        var text = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            // Each requirement line gets a diamond bullet and a trailing newline.
            text += "◆" + list.Get(i) + "\n";
        }
        UIManager.OpenDescContent("" + TranslationHelper.Translate("Msg_MijingCondition") + "", text, string.Empty);
    }
}
