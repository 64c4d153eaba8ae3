/*
 * Renders one owned house in the list and simulates its earnings between server updates. SetData
 * fills source art and labels, hero slots, active buffs and the reward. When speed is positive, it
 * then registers a TimerManager task that advances SingleValue and TotalReward in the passed
 * MoneyHouseData on every tick. Detail, hero, buff and building clicks are forwarded as this
 * item's GameObject through OnDetailClick and OnRewardClick, which the list content assigns.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

using UnityEngine;
public class MoneyHouseItem : MonoBehaviour, IDataFill
{
	public UILabel HouseName;
	public UILabel HouseLevel;
	public UILabel RewardTotal;
	public UISprite RewardTotalType;
	public UILabel Speed;
	public UISprite RewardSpeedType;
	public UILabel TimeRemain;
	public ProgressBar TimeBar;
	public UITexture BuildingTexture;
	public UITexture BGTexture;
	public List<MoneyHouseHeroPos> HeroList;
	public GameObject DetailBtn;
	public Transform FeatureRoot;

	public MoneyHouseData HouseData;

	public Action<GameObject> OnDetailClick;
	public Action<GameObject> OnRewardClick;

	void Awake()
	{
		UIEventListener.Get(DetailBtn.gameObject).onClick = this._onDetailClick;
		for (int i = 0; i < this.HeroList.Count; i++)
		{
			UIEventListener.Get(this.HeroList[i].gameObject).onClick = this._onDetailClick;
		}
		UIEventListener.Get(this.BuildingTexture.gameObject).onClick = this._onRewardClick;
	}

	void OnDestroy()
	{
		TimerManager.RemoveTask(_renewBar);
	}

	/// <summary>
	/// Disabling drops the tick task; ticking resumes only on the next SetData, which registers it
	/// again.
	/// </summary>
	void OnDisable()
	{
		TimerManager.RemoveTask(_renewBar);
	}

	#region IDataFill 成员

	public void SetData(object obj)
	{
		MoneyHouseData houseData = (MoneyHouseData)obj;
		this._setSourceData(houseData.Data);
		this._setHouseData(houseData);
	}

	private List<BuffItem> list_buff = new List<BuffItem>();
	private void _setSourceData(MoneyHouseSource source)
	{
		HouseName.text = source.Name;
		string spriteName = UIHelper.GetCostTypeSpriteName(source.RewardType);
		RewardTotalType.spriteName = spriteName;
		RewardSpeedType.spriteName = spriteName;

		// Textures are swapped only when the load returns a Texture2D, so otherwise an item reused
		// from the pool keeps its previous art.
		Texture2D _BuildingTex = AssetBundleLoader.getInstance().GetLoadGameObject("Icon/Item/" + source.Icon) as Texture2D;
		if (_BuildingTex != null)
		{
			BuildingTexture.mainTexture = _BuildingTex;
		}

		if (!string.IsNullOrEmpty(source.BG))
		{
			Texture2D BGTex = AssetBundleLoader.getInstance().GetLoadGameObject("Icon/Item/" + source.BG) as Texture2D;
			if (BGTex != null)
			{
				BGTexture.mainTexture = BGTex;
			}
		}
	}

	private void _setHouseData(MoneyHouseData houseData)
	{
		HouseData = houseData;
		HouseLevel.text = "(" + TranslationHelper.Translate("Msg_DJ") + string.Empty + houseData.Level + ")";
		_setHeroList(houseData.HeroList);
		// A speed of 2.5 shows "2.50 /s"; zero or negative speed shows "0/s".
		Speed.text = houseData.Speed > 0 ? (houseData.Speed.ToString(".00") + " /s") : "0/s";
		_setBuffList(this.HouseData, this.HouseData.BuffList);
		_setReward(houseData);

		// Removing before adding keeps a single registration when SetData runs again on a reused
		// item; a house with no speed gets no ticks.
		TimerManager.RemoveTask(_renewBar);
		if (houseData.Speed > 0)
			TimerManager.AddTask(1, _renewBar);
	}

	private void _setHeroList(List<int> heroList)
	{
		int initHeroLimit = HouseData.Data.InitHeroLimitNumber;
		for (int i = 0; i < HeroList.Count; i++)
		{
			MoneyHouseHeroPos pos = HeroList[i];
			int data = i <= (initHeroLimit - 1) ? (heroList.Count > i ? heroList[i] : 0) : -1;
			pos.SetData(data);
		}
	}

	private void _setBuffList(MoneyHouseData houseData, List<HouseBuff> buffList)
	{
		int index = 0;
		int count = buffList.Count;
		// Unlike the detail view, only buffs the house has are shown, each lit, with the icon
		// taken from the feature entry with the same Key; pooled items past the count are hidden.
		for (; index < count; index++)
		{
			HouseBuff buff = buffList[index];
			BuffItem item = this._getBuffItem(index);
			string icon = houseData.Data.FeatureBuffList.Find(b => b.Key == buff.Key).Icon;
			item.SetData(icon, true);
			NGUITools.SetActive(item.gameObject, true);
		}

		for (; index < list_buff.Count; index++)
		{
			NGUITools.SetActive(list_buff[index].gameObject, false);
		}

		// Lays out FeatureRoot again after buff items were shown or hidden.
		UnityHelper.RepositionUITable(this.FeatureRoot.gameObject);
	}

	private void _setProgress(MoneyHouseData houseData)
	{
		TimeBar.SetValue((float)houseData.SingleValue, (float)houseData.MaxSingleValue);
		double remainTimeInSecond = houseData.Speed > 0 ? (houseData.MaxSingleValue - houseData.SingleValue) / houseData.Speed : 0;
		TimeRemain.text = TimeHelper.GetRemainTimeStr2((int)remainTimeInSecond);
	}

	private void _renewBar()
	{
		if (HouseData == null || HouseData.HeroList.Count == 0)
		{
			return;
		}
		// Each tick adds one Speed step; a full bar moves whole multiples of MaxSingleValue into
		// TotalReward and keeps the remainder. With max 100, value 90 and speed 15, the value
		// reaches 105, leaving 5 and adding 100.
		HouseData.SingleValue += HouseData.Speed;
		if (HouseData.SingleValue >= HouseData.MaxSingleValue)
		{
			double _new = HouseData.SingleValue % HouseData.MaxSingleValue;
			double _total = HouseData.SingleValue - _new;
			HouseData.SingleValue = _new;
			HouseData.TotalReward += _total;
		}
		// Once storage is reached the bar is held at zero; TotalReward itself is not capped here.
		if (HouseData.TotalReward >= HouseData.MaxStorageValue)
		{
			HouseData.SingleValue = 0;
		}
		_setReward(HouseData);
	}

	private void _setReward(MoneyHouseData houseData)
	{
		RewardTotal.text = UIHelper.GetNumberString((int)houseData.TotalReward);
		_setProgress(houseData);
	}

	private BuffItem _getBuffItem(int index)
	{
		BuffItem item =
			UnityHelper.GetOrCreateNewComponent(
				list_buff, index,
				delegate ()
				{
					GameObject item_prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/MoneyHouse/BuffItem") as GameObject;
					GameObject item_ins = GameObject.Instantiate(item_prefab) as GameObject;
					item_ins.transform.parent = this.FeatureRoot;
					item_ins.transform.localScale = Vector3.one;
					item_ins.transform.localPosition = Vector3.zero;
					// Buff clicks open the detail view like the rest of the item.
					UIEventListener.Get(item_ins).onClick = this._onDetailClick;
					return item_ins.GetComponent<BuffItem>();
				}
				);

		return item;
	}

	#endregion

	private void _onDetailClick(GameObject go)
	{
		if (null != OnDetailClick)
		{
			// Passes this item's root, not the clicked child, so the listener can read
			// MoneyHouseItem from it.
			OnDetailClick(this.gameObject);
		}
	}

	private void _onRewardClick(GameObject go)
	{
		if (null != OnRewardClick)
			OnRewardClick(this.gameObject);
	}
}
