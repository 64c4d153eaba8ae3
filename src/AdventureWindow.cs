/*
 * Shows the current adventure guide with its name, one button per quest and a total-reward button.
 * A quest button is enabled once its quest is complete, and a click asks the server for that
 * quest's reward. The total-reward button is enabled when every quest is done and the guide's
 * reward has not yet been taken. Start binds the window to the client notifier, so OnGuideRenew
 * re-runs renewData when a quest finishes or the history changes. OnDestroy unbinds it, and
 * Prepare fills the window before the base preparation runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

/// <summary>
/// The adventure guide window: the current guide's quests, one button each that takes the reward of a done quest,
/// and the guide's own reward once all its quests are done.
/// </summary>
public class AdventureWindow : WindowBase
{
    public UILabel txtName;
    public List<ButtonBase> listQuestButton;
    public ButtonBase btnTotalReward;

    /// <summary>
    /// The guide on show, set by renewData. When it is null, the labels and buttons keep whatever
    /// state they had before.
    /// </summary>
    private AdventureGuideSource mGuide;

    private void Start()
    {
        ClientNotifier.GetInstance().Bind<AdventureWindow>(this);

        for (int i = 0; i < listQuestButton.Count; i++)
        {
            UIEventListener.Get(listQuestButton[i].gameObject).onClick = onQuestClick;
        }
        UIEventListener.Get(btnTotalReward.gameObject).onClick = onTotalRewardClick;
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<AdventureWindow>(this);
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        renewData();
        return base.Prepare(vars);
    }

    private void renewData()
    {
        mGuide = AdventureGuideHelper.GetCurrentGuide();
        if (mGuide == null)
        {
            return;
        }
        txtName.text = mGuide.Name;
        // One button a quest of the guide; spare buttons are hidden.
        for (int i = 0; i < listQuestButton.Count; i++)
        {
            ButtonBase button = listQuestButton[i];
            // Buttons past the guide's quest count get no config and are hidden. For example, 5
            // buttons and 3 quests hide buttons 3 and 4.
            AdventureGuideQuestConfig config = i < mGuide.ConfigList.Count ? mGuide.ConfigList[i] : null;
            UnityHelper.SetGOActive(button, config != null);
            if (config == null)
            {
                continue;
            }
            QuestSource quest = SourceCache<QuestSource>.GetSource(config.QuestID);
            // IntValue carries the quest ID that onQuestClick sends.
            button.IntValue = config.QuestID;
            button.Text = quest == null ? string.Empty : quest.Name;
            button.SetButtonEnable(AdventureGuideHelper.IsGuideQuestComplete(config.QuestID));
        }
        // If the guide has no history row, its reward counts as not yet taken.
        AdventureGuideHistory history = LocalCache.Gamer.AdventureGuideData.HistoryList.Find(h => h.GuideID == mGuide.AdventureGuideID);
        btnTotalReward.SetButtonEnable(AdventureGuideHelper.IsGuideAllQuestComplete(mGuide.AdventureGuideID) && (history == null || !history.HasRewarded));
    }

    private void onQuestClick(GameObject go)
    {
        ButtonBase button = go.GetComponent<ButtonBase>();
        // Disabled buttons still receive clicks, so the enabled state is checked before the
        // request is sent.
        if (button.GetEnable)
        {
            ClientHelper.SendRequest(this, GameRequestType.AdventureCompleteQuest, button.IntValue);
        }
    }

    private void onTotalRewardClick(GameObject go)
    {
        if (mGuide != null && btnTotalReward.GetEnable)
        {
            ClientHelper.SendRequest(this, GameRequestType.AdventureGetTotalReward, mGuide.AdventureGuideID);
        }
    }

    [Observer(GameLogType.AdventureGuideQuestFinish)]
    [Observer(GameLogType.AdventureGuideHistoryRenew)]
    public void OnGuideRenew(GameEvent evt)
    {
        renewData();
    }
}
