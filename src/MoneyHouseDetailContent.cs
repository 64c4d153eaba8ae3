/*
 * Shows one house in detail. RenewHouse fills the name and reward-type sprites from the house's
 * source, then the level, fighting, speed, hero slots, buff slots, reward and progress.
 * SetController must be called before clicks, because hero clicks and the reward button route
 * through the controller to open the chooser, send a new hero list or collect. A TimerManager task
 * registered in Awake redraws reward and progress from HouseData on each tick without changing its
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

using UnityEngine;
public class MoneyHouseDetailContent : MonoBehaviour
{
	public UILabel HouseNameLabel;
	public UILabel HouseLevelLabel;
	public UILabel SpeedLabel;
	public UILabel RemainTimeLabel;
	public UILabel BuffAddLabel;
	public UILabel FightingLabel;
	public UILabel RewardTotal;
	public UISprite RewardTotalType;
	public UISprite RewardSpeedType;
	public GameObject GainRewardBtn;
	public ProgressBar ProgressBar;
	public List<MoneyHouseHeroPos> HeroList;
	public List<Transform> BuffItemList;

	[HideInInspector]
	public MoneyHouseData HouseData;

	private MoneyHouseBuildingController _moneyHouseBuildingController;

	private void Awake()
	{
		for (int i = 0; i < this.HeroList.Count; i++)
		{
			// OnHeroClick looks up MoneyHouseHeroPos on the clicked object's parent, so each
			// PosSprite must be a direct child of its position.
			UIEventListener.Get(this.HeroList[i].PosSprite).onClick = OnHeroClick;
		}
		UIEventListener.Get(GainRewardBtn).onClick = OnGetRewardClick;
		TimerManager.AddTask(1, _renewBar);
	}

	private void OnDestroy()
	{
		TimerManager.RemoveTask(_renewBar);
	}

	public void SetController(MoneyHouseBuildingController controller)
	{
		_moneyHouseBuildingController = controller;
	}

	public void RenewHouse(MoneyHouseData houseData)
	{
		_setSource(houseData.Data);
		_setHouse(houseData);
	}

	public void TryRenewHouse(int houseID)
	{
		// Only the house currently shown is refreshed; the source labels stay as RenewHouse set
		// them.
		if (houseID != HouseData.HouseID)
		{
			return;
		}

		MoneyHouseData house = MoneyHouseUIHelper.GetHouse(LocalCache.Gamer, houseID);

		_setHouse(house);
	}

	private void _setHouse(MoneyHouseData houseData)
	{
		HouseData = houseData;

		HouseLevelLabel.text = "(" + houseData.Level + ")";
		FightingLabel.text = houseData.Fighting.ToString();
		// The custom format ".00" keeps two decimals, so a speed of 2.5 shows as "2.50 /s".
		SpeedLabel.text = houseData.Speed.ToString(".00") + " /s";

		_showHeroList(houseData.HeroList);
		_showBuffList(houseData.Data, houseData.BuffList);
		_setReward(houseData);
	}

	private void _showHeroList(List<int> heroList)
	{
		int initHeroLimit = HouseData.Data.InitHeroLimitNumber;
		for (int i = 0; i < HeroList.Count; i++)
		{
			MoneyHouseHeroPos pos = HeroList[i];
			// Slots at or beyond InitHeroLimitNumber get -1 (locked); others get the hero id at
			// that index, or 0 when the list is shorter. With a limit of 3, heroes [5, 9] and five
			// positions, this gives 5, 9, 0, -1, -1.
			int data = i <= (initHeroLimit - 1) ?
				(heroList.Count > i ? heroList[i] : 0) :
				-1;
			pos.SetData(data);
		}
	}

	private void _showBuffList(MoneyHouseSource houseSource, List<HouseBuff> buffList)
	{
		int index = 0;
		int count = BuffItemList.Count;
		List<FeatureBuff> features = houseSource.FeatureBuffList;
		for (; index < count; index++)
		{
			Transform trans = BuffItemList[index];
			// Slots follow the source's feature buff order; a feature is lit when the house's
			// BuffList holds a buff with the same Key.
			if (index < features.Count)
			{
				BuffItem item = this.getBuffItem(trans, true);
				FeatureBuff buffData = features[index];
				bool isActive = CollectionHelper.Has(buffList, (HouseBuff b) => b.Key == buffData.Key);
				item.SetData(buffData.Icon, isActive);
				NGUITools.SetActive(item.gameObject, true);
			}
			else
			{
				// Passing false avoids creating an item just to hide it; a slot with no BuffItem
				// child is left as is.
				BuffItem item = this.getBuffItem(trans, false);
				if (item != null)
				{
					NGUITools.SetActive(item.gameObject, false);
				}
			}
		}
	}
	BuffItem getBuffItem(Transform trans, bool isCreate)
	{
		Transform buff = trans.Find("BuffItem");
		if (buff == null)
		{
			if (isCreate)
			{
				buff = AssetBundleLoader.getInstance().CreateGameObject("UI/Component/MoneyHouse/BuffItem", 0f, 0f, 0f).transform;
				buff.parent = trans;
				buff.localPosition = Vector3.zero;
				buff.localScale = Vector3.one;
			}
		}
		return buff == null ? null : buff.GetComponent<BuffItem>();
	}

	private void _setProgress(MoneyHouseData houseData)
	{
		ProgressBar.SetValue((float)houseData.SingleValue, (float)houseData.MaxSingleValue);
		// This is the time to fill the bar: max 100, current 40 and speed 2.5 give 24. Zero speed
		// shows 0, and the int cast drops any fraction.
		double remainTimeInSecond = houseData.Speed > 0 ? (houseData.MaxSingleValue - houseData.SingleValue) / houseData.Speed : 0;
		RemainTimeLabel.text = TimeHelper.GetRemainTimeStr2((int)remainTimeInSecond);
	}

	private void _renewBar()
	{
		if (HouseData == null || HouseData.HeroList.Count == 0)
		{
			return;
		}
		_setReward(HouseData);
	}

	private void _setReward(MoneyHouseData houseData)
	{
		RewardTotal.text = UIHelper.GetNumberString((int)houseData.TotalReward);
		_setProgress(houseData);
	}

	private void _setSource(MoneyHouseSource source)
	{
		HouseNameLabel.text = source.Name;
		string spriteName = UIHelper.GetCostTypeSpriteName(source.RewardType);
		RewardTotalType.spriteName = spriteName;
		RewardSpeedType.spriteName = spriteName;
	}

	public void OnHeroClick(GameObject go)
	{
		MoneyHouseHeroPos cpn = go.transform.parent.GetComponent<MoneyHouseHeroPos>();
		if (cpn.IsLocked)
		{
			return;
		}
		else if (cpn.IsEmpty)
		{
			_moneyHouseBuildingController.OpenChooseContent(HouseData.HouseID);
		}
		else
		{
			// Confirming sends the house's hero list without every entry equal to this position's
			// HeroID.
			Confirm.Show(string.Empty + TranslationHelper.Translate("Msg_XZ") + "? ", string.Empty, delegate
			{
				List<int> list = HouseData.HeroList.Where(h => h != cpn.HeroID).ToList();
				_moneyHouseBuildingController.SendHero(HouseData.HouseID, list);
			});
		}
	}

	public void OnGetRewardClick(GameObject go)
	{
		// Nothing is sent when no house is shown or no reward has built up.
		if (HouseData == null || HouseData.TotalReward <= 0)
		{
			return;
		}
		_moneyHouseBuildingController.GetHouseReward(HouseData.HouseID);
	}
}
