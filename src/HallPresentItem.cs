/*
 * Fills one reward row in a looping list. The row shows an icon from the first item, or else from
 * the first game value, along with a title, a description that depends on the reward type, and a
 * remaining-days label. The claim button sends a GetReward request with the reward ID and unique
 * ID. SetDelete only hides the row.
 */
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Hall present item.
/// </summary>
public class HallPresentItem : LoopItem {
    /// <summary>
    /// The reward icon.
    /// </summary>
    public ItemIcon RewardIcon;
    /// <summary>
    /// The expire label.
    /// </summary>
    public UILabel ExpireLabel;
    /// <summary>
    /// The title lable.
    /// </summary>
    public UILabel TitleLable;
    /// <summary>
    /// The desc labl.
    /// </summary>
    public UILabel DescLabl;
    /// <summary>
    /// The button get reward.
    /// </summary>
    public GameObject BtnGetReward;
    /// <summary>
    /// 奖励数据.
    /// </summary>
    Reward rewardData;

    /// <summary>
    /// The get reward action.
    /// </summary>
    public Action<int, string> GetRewardAction;

    /// <summary>
    /// Awake this instance.
    /// </summary>
	void Awake()
	{
        // The click handler is wired in Awake, so it is in place before SetData fills the row.
        UIEventListener.Get(BtnGetReward).onClick = OnGetRewardClick;
	}

    /// <summary>
    /// Raises the delete event.
    /// </summary>
	public override void SetDelete()
	{
		// The row is hidden rather than destroyed.
		gameObject.SetActive(false);
	}

    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="obj">Object.</param>
    public override void SetData(object obj)
    {
        rewardData = (Reward) obj;
        // Items take precedence and only the first entry is shown. If both lists are empty, the
        // icon is left as it was.
        if (rewardData.RewardItemList.Count > 0)
        {
            RewardIcon.SetData(rewardData.RewardItemList[0]);
        }
        else if (rewardData.RewardValueList.Count > 0)
        {
            RewardIcon.SetGameValue(rewardData.RewardValueList[0]);
        }
        RewardIcon.NeedNum = true;
        // The title falls back in order: the reward data's Name, then the Title, then a translated
        // default.
        TitleLable.text = rewardData.Data != null ? rewardData.Data.Name 
            : ((!string.IsNullOrEmpty(rewardData.Title)) ? rewardData.Title : TranslationHelper.Translate("Msg_JLn"));

	    DescLabl.text = _getRewardDesc();
        // A value of 500 days or less shows "<", the day count and a unit text, so 3 shows as "<3"
        // followed by the Msg_T text. Above 500, the Msg_YJ text is shown instead.
        int day = TimeHelper.GetRemainDays(rewardData.ExpiredTime);

        ExpireLabel.text = (day <= 500) ? "<" + day + TranslationHelper.Translate("Msg_T") : TranslationHelper.Translate("Msg_YJ");
	}

    /// <summary>
    /// Ons the get reward click.
    /// </summary>
    /// <param name="go">Go.</param>
    void OnGetRewardClick(GameObject go)
    {
        if (rewardData != null)
        {
            // UniqueID is turned into a string by concatenating it with an empty string.
            ClientHelper.SendRequest(this, GameRequestType.GetReward, new object[] { rewardData.RewardID, "" + rewardData.UniqueID });
        }
    }

    string _getRewardDesc()
    {
        if (rewardData == null)
        {
            return string.Empty;
        }
        // Without reward data, the description is the Content text, or empty when there is none.
        if (rewardData.Data == null)
        {
            return (!string.IsNullOrEmpty(rewardData.Content)) ? rewardData.Content : string.Empty;
        }

        switch (rewardData.Data.Type)
        {
            case RewardType.Sign:
                return string.Format(string.Empty + TranslationHelper.Translate("Msg_Dn") + "{0}" + TranslationHelper.Translate("Msg_T") + string.Empty, rewardData.RelatedValue);
            case RewardType.Arena:
                return string.Format(string.Empty + TranslationHelper.Translate("Msg_YZSLJL") + string.Empty);
            case RewardType.ArenaRank:
                return string.Format(string.Empty + TranslationHelper.Translate("Msg_YZSL") + string.Empty + TranslationHelper.Translate("Msg_Dn") + "{0}" + TranslationHelper.Translate("Msg_Mn") + string.Empty + TranslationHelper.Translate("Msg_JLn") + string.Empty, rewardData.RelatedValue);
            case RewardType.ArenaKingsRank:
                return string.Format(string.Empty + TranslationHelper.Translate("Msg_YZSLWZZ") + string.Empty + TranslationHelper.Translate("Msg_Dn") + "{0}" + TranslationHelper.Translate("Msg_Mn") + string.Empty + TranslationHelper.Translate("Msg_JLn") + string.Empty, rewardData.RelatedValue);
            case RewardType.ArenaBestRank:
                return string.Format(string.Empty + TranslationHelper.Translate("Msg_SLZPMTSZD") + "{0}" + TranslationHelper.Translate("Msg_Mn") + string.Empty + TranslationHelper.Translate("Msg_JLn") + string.Empty, rewardData.RelatedValue);
            case RewardType.HireHero:
                // RelatedValue packs the hero ID and quality together, so 1203 gives hero ID 12
                // and quality 3.
                int heroUID = rewardData.RelatedValue/100;
                int heroQuality = rewardData.RelatedValue % 100;
                HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroUID);
                // When no hero source is found, the name argument falls back to the Msg_YX
                // translation.
                return string.Format("“{0}”" + TranslationHelper.Translate("Msg_GY") + "{1}" + TranslationHelper.Translate("Msg_CJL") + string.Empty, 
                    heroSource != null ? heroSource.Name : string.Empty + TranslationHelper.Translate("Msg_YX") + string.Empty, heroQuality);
            case RewardType.FriendGift:
                string role = rewardData.Content;
                // For a friend gift, the Content text is the name placed into the Msg_LZMMDLW
                // template. If Content is empty, the description is empty.
                return !string.IsNullOrEmpty(role) ? string.Format(TranslationHelper.Translate("Msg_LZMMDLW"), role) : string.Empty;
            default:
                return string.Empty;
        }
    }

}
