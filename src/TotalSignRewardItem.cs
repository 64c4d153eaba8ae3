/*
 * Shows one cumulative sign-in reward row. The two-argument SetData fills the labels, the reward
 * icon and the claim state from a RewardSource. The claim button forwards to the
 * SignWindowController found at Start.
 */
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 累计签到奖励项.
/// </summary>
public class TotalSignRewardItem : MonoBehaviour, IDataFill {
	/// <summary>
	/// 签到天数.
	/// </summary>
	public UILabel TxtSignTimes;
	/// <summary>
	/// 物品.
	/// </summary>
	public ItemIcon ItemReward;
	/// <summary>
	/// 名字.
	/// </summary>
	public UILabel TxtName;
	/// <summary>
	/// 描述.
	/// </summary>
	public UILabel TxtDesc;
	/// <summary>
	/// 已经领取.
	/// </summary>
	public Transform transGetted;
	/// <summary>
	/// 领取按钮.
	/// </summary>
	public GameObject BtnGetReward;

	private SignWindowController _controller;
	private RewardSource curTotalSignReward;

	private void Start() {
		// Takes the first SignWindowController in the scene. The click handler depends on it.
		_controller = FindObjectOfType<SignWindowController>();
		UIEventListener.Get(BtnGetReward).onClick = OnGetRewardClick;
	}

	#region IDataFill implementation
	public void SetData(object obj,int index) {
		RewardSource totalSignReward = (RewardSource)obj;
		if (totalSignReward == null)
			return;
		curTotalSignReward = totalSignReward;
		TxtSignTimes.text = string.Empty + totalSignReward.CompareValue;
		TxtName.text = totalSignReward.Name;
		// The current month comes first, then the translated fragments, with CompareValue placed
		// at {0}.
		TxtDesc.text = TimeHelper.Now.Month
			+ TranslationHelper.Translate("Msg_YUE")
			+ string.Format(TranslationHelper.Translate("Msg_LJQD") + "{0}" + TranslationHelper.Translate("Msg_Cnn")
							+ TranslationHelper.Translate("Msg_JKLQ"), totalSignReward.CompareValue);

		ItemReward.NeedNum = true;
		ItemReward.ShowTip = true;
		// Item rewards win over game values, and only the first entry is shown. If both lists are
		// empty, the icon keeps whatever it showed before.
		if (totalSignReward.RewardItemList.Count > 0) {
			ItemReward.SetData(totalSignReward.RewardItemList[0]);
		} else if (totalSignReward.RewardValueList.Count > 0) {
			ItemReward.SetGameValue(totalSignReward.RewardValueList[0]);
		}
		
		var rewarded = RewardHelper.IsRewardGetted(totalSignReward.RewardID);
		// Scaling to zero hides the marker while leaving it active.
		transGetted.localScale = rewarded ? Vector3.one : Vector3.zero;
		if (!rewarded) {
			// The button stays visible until the reward is taken, but it is enabled only while the
			// reward can be claimed.
			UIHelper.SetButtonEnable(BtnGetReward,
				RewardHelper.IsRewardCanGet(totalSignReward.RewardID),false);
			BtnGetReward.transform.localScale = Vector3.one;
		} else {
			BtnGetReward.transform.localScale = Vector3.zero;
		}
	}
	public void SetData(object obj){

	}
	#endregion

	private void OnGetRewardClick(GameObject go){
		// A click before any SetData does nothing.
		if (curTotalSignReward != null) {
			// Eligibility is checked again at click time, and a message is shown if the reward can
			// no longer be claimed.
			if (!RewardHelper.IsRewardCanGet(curTotalSignReward.RewardID)) {
				UIManager.ShowTransMessage(this, "Msg_RewardCannotGet");
				return;
			}

			_controller.GetReward(curTotalSignReward.RewardID);
		}
	}
}
