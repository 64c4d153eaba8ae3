/*
 * Lists the conditions that unlock a quest, one label per condition: each required quest, the
 * required level and each required campaign, each marked as met or unmet. SetData discards the
 * previous labels and builds new ones from the prefab on every call, then repositions the table
 * one frame later.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuestLockDescContent : MonoBehaviour
{
    public Transform conditionListRoot;

    public void SetData(QuestSource questSource)
    {
        UnityHelper.RemoveAllChildren(conditionListRoot);

        // RequireQuestList and RequireCampaignList are read through Count with no null check, so
        // both must be lists, possibly empty.
        List<int> questList = questSource.RequireQuestList;
        QuestLockDescLabel descLabel = null;
        for (int i = 0; i < questList.Count; i++)
        {
            QuestSource quest = SourceCache<QuestSource>.GetSource(questList.Get(i));
            // IDs with no cached source are skipped and produce no label.
            if (quest != null)
            {
                descLabel = _getQuestLockDescLabele();
                // Whether a required quest counts as met is decided by HasRewardedQuest on its ID.
                bool state = QuestHelper.HasRewardedQuest(quest.SourceID);
                if (state)
                {
                    // The met and unmet branches differ only in the NGUI color tag around the
                    // translated prefix; the name keeps the same tag. The state flag also goes to
                    // the label.
                    descLabel.SetData(string.Format("[C78557FF]" + TranslationHelper.Translate("Msg_XQWCRW") + "[-][C0C757FF]{0}[-]", quest.Name), state);
                }
                else
                {
                    descLabel.SetData(string.Format("[B38B6EFF]" + TranslationHelper.Translate("Msg_XQWCRW") + "[-][C0C757FF]{0}[-]", quest.Name), state);
                }
            }
        }

        // A RequireLevel of 0 or less adds no row. With RequireLevel 20 and a player at level 18,
        // state is false and the unmet tag is used.
        if (questSource.RequireLevel > 0)
        {
            descLabel = _getQuestLockDescLabele();
            bool state = LocalCache.Gamer.Level >= questSource.RequireLevel;
            if (state)
            {
                descLabel.SetData(string.Format("[C78557FF]" + TranslationHelper.Translate("Msg_XQLTDJ") + "[-][C0C757FF]{0}[-]", questSource.RequireLevel), state);
            }
            else
            {
                descLabel.SetData(string.Format("[B38B6EFF]" + TranslationHelper.Translate("Msg_XQLTDJ") + "[-][C0C757FF]{0}[-]", questSource.RequireLevel), state);
            }
        }

        List<int> campaignList = questSource.RequireCampaignList;
        for (int i = 0; i < campaignList.Count; i++)
        {
            var campaign = SourceCache<CampaignSource>.GetSource(campaignList.Get(i));
            if (campaign != null)
            {
                descLabel = _getQuestLockDescLabele();
                var state = CampaignHelper.CheckCampaignIsComplete(campaign.CampaignID);
                if (state)
                {
                    descLabel.SetData(string.Format("[C78557FF]" + TranslationHelper.Translate("Msg_XQWCZY") + "[-][C0C757FF]{0}[-]", campaign.Name), state);
                }
                else
                {
                    descLabel.SetData(string.Format("[B38B6EFF]" + TranslationHelper.Translate("Msg_XQWCZY") + "[-][C0C757FF]{0}[-]", campaign.Name), state);
                }
            }
        }

        StartCoroutine(yieldToResposition());
    }

    /// <summary>
    /// Waits one frame before repositioning, so the table lays out the labels just created.
    /// </summary>
    private IEnumerator yieldToResposition()
    {
        yield return 0;
        conditionListRoot.gameObject.RepositionUITable();
    }

    /// <summary>
    /// A new label is instantiated on every call with no pooling; only RemoveAllChildren at the
    /// start of SetData keeps earlier labels from piling up.
    /// </summary>
    private QuestLockDescLabel _getQuestLockDescLabele()
    {
        var obj = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Quest/QuestLockDescLabel");
        obj.transform.parent = conditionListRoot;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        return obj.GetComponent<QuestLockDescLabel>();
    }
}
