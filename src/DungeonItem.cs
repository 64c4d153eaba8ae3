/*
 * Shows one secret land entry in a dungeon list and reports clicks on it. SetData casts its
 * argument to SecretLand_UI and shows the name, the open or locked sprite, a lock reason when the
 * entry cannot be challenged, a quest marker and up to three stars from the clear history.
 * Clicking the item passes CurrentData to OnItemClick when a handler is set.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class DungeonItem : MonoBehaviour, IDataFill
{
    public UILabel NameLabel;
    public UISprite spDungons;
    public UISprite spLocked;
    public UILabel txtLockedDesc;
    public UISprite spQuestStatus;

    public GameObject StarObj;

    public List<Transform> starList;
    public UISprite spFlag;

    public Action<SecretLand_UI> OnItemClick;

    public SecretLand_UI CurrentData;

    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onThisClick;
    }
    public void SetData(object obj)
    {
        CurrentData = (SecretLand_UI)obj;

        NameLabel.text = CurrentData.Source.Name;
        // The two sprites are swapped by alpha, so exactly one is visible.
        spLocked.alpha = CurrentData.EnableChallenge ? 0 : 1;
        spDungons.alpha = CurrentData.EnableChallenge ? 1 : 0;

        if (!CurrentData.EnableChallenge)
        {
            txtLockedDesc.text = _getLockedDesc(CurrentData.Source);
        }

        renewQuest();
        renewStar();
        renewOrder();
    }

    void OnEnable()
    {
    }

    void renewQuest()
    {
        // The marker shows only when both the secret land and its town are quest targets.
        var inQuestTarget = QuestHelper.IsSecretLandInQuestTarget(CurrentData.Source.SecretLandID) && QuestHelper.IsTownSecretLandInQuestTarget(CurrentData.Source.TownID);
        spQuestStatus.alpha = inQuestTarget ? 1 : 0;
    }

    void renewStar()
    {
        var history = DungeonsHelper.GetHistory(CurrentData.Source.SourceID);
        // The whole star group is hidden while the entry is locked.
        NGUITools.SetActive(StarObj, CurrentData.EnableChallenge);
        // Stars below the recorded level keep full scale and the rest are scaled to zero; for
        // example, level 2 shows two of three, and without history none show. starList needs at
        // least three entries.
        var level = history != null ? history.StarLevel : 0;
        for (var i = 0; i < 3; i++)
        {
            var star = starList[i];
            star.transform.localScale = i >= level ? Vector3.zero : Vector3.one;
        }
    }

    void renewOrder()
    {
        if (CurrentData == null)
        {
            return;
        }
    }

    string getOrderNumber(int index)
    {
        // Indices 0 to 3 return a bare suffix; any other index returns the full text 1st.
        switch (index)
        {
            case 0:
                return "st";
            case 1:
                return "nd";
            case 2:
                return "rd";
            case 3:
                return "ur";
        }
        return "1st";
    }

    void onThisClick(GameObject go)
    {
        if (OnItemClick != null)
        {
            OnItemClick.Invoke(CurrentData);
        }
    }

    void OnCheckClick(GameObject go)
    {
        // Does nothing without data; otherwise shows the requirement text in a tip beside the
        // clicked object.
        if (CurrentData == null)
            return;
        var requireText = DungeonsHelper.GetRequireText(CurrentData.Source);
        Tip.ShowNormalTip("" + TranslationHelper.Translate("Msg_JSXQ") + "", requireText, go,
                          TipPosition.LeftAbreast, null);
    }


    string _getLockedDesc(SecretLandSource Source)
    {
        // Only the level check compares with the player; each later branch returns as soon as its
        // requirement ID is set, so this order decides which requirement is described, and an
        // empty string comes back when none applies.
        if (Source.RequireLevel > LocalCache.Gamer.Level)
        {
            return "" + TranslationHelper.Translate("Msg_XQLTDJ") + "" + Source.RequireLevel + @"\n";
        }

        if (Source.RequireReputationID > 0)
        {
            var source = SourceCache<ReputationSource>.GetSource(Source.RequireReputationID);
            return string.Format("" + TranslationHelper.Translate("Msg_XQ") + "{0}" + TranslationHelper.Translate("Msg_SWDD") + "{1}" + TranslationHelper.Translate("Msg_J") + "", source.Name,
                                 Source.RequireReputationLevel);
        }

        if (Source.RequireSecretLandID > 0)
        {
            var source = SourceCache<SecretLandSource>.GetSource(Source.RequireSecretLandID);
            return string.Format("" + TranslationHelper.Translate("Msg_XQWCMJ") + "“{0}”", source.Name);
        }

        if (Source.RequireQuestID > 0)
        {
            var source = SourceCache<QuestSource>.GetSource(Source.RequireQuestID);
            return string.Format("" + TranslationHelper.Translate("Msg_XQWCRW") + ": {0}", source.Name);
        }

        if (Source.RequireAcceptQuest > 0)
        {
            var source = SourceCache<QuestSource>.GetSource(Source.RequireAcceptQuest);
            return string.Format("" + TranslationHelper.Translate("Msg_XQJSRW") + ": {0}", source.Name);
        }

        return string.Empty;
    }
}
