/*
 * Drives the money-house building screen. Initialize sends a query request, and the server's
 * replies arrive as observer events, bound in Awake, that redraw the house list from
 * LocalCache.Gamer. The list content and the lazily built detail and hero-chooser panels call back
 * into it to open details, unlock houses, assign heroes and collect rewards. The unlock, assign
 * and collect calls only send requests; views refresh when the matching event arrives.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MoneyHouseBuildingController : BuildUIBase
{
	public Transform UIRootTransform;
	public MoneyHouseListContent MoneyHouseListContent;
	private MoneyHouseDetailContent _moneyHouseDetailContent;
	/// <summary>
	/// Built on first read from a prefab, parented under UIRootTransform at zero offset and unit
	/// scale; later reads reuse the same instance.
	/// </summary>
	public MoneyHouseDetailContent MoneyHouseDetailContent
	{
		get
		{
			if (_moneyHouseDetailContent == null)
			{
				GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/MoneyHouse/MoneyHouseDetailContent", 0f, 0f, 0f);
				gameObject.transform.parent = UIRootTransform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				_moneyHouseDetailContent = gameObject.GetComponent<MoneyHouseDetailContent>();
			}
			return _moneyHouseDetailContent;
		}
	}
	private HeroChooseContent _heroChooseContent;
	public HeroChooseContent HeroChooseContent
	{
		get
		{
			if (_heroChooseContent == null)
			{
				GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/HeroChooseContent", 0f, 0f, 0f);
				gameObject.transform.parent = UIRootTransform;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				_heroChooseContent = gameObject.GetComponent<HeroChooseContent>();
			}
			return _heroChooseContent;
		}
	}

	public override void Awake()
	{
		base.Awake();
		// Binding registers this instance for its Observer-tagged methods; OnDestroy unbinds it,
		// so the two calls stay paired.
		ClientNotifier.GetInstance().Bind<MoneyHouseBuildingController>(this);
		OnReturn = OnReturnClick;
		MoneyHouseListContent.SetController(this);
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind<MoneyHouseBuildingController>(this);
	}

	private void OnReturnClick(GameObject go)
	{
	}

	public override void Initialize(params object[] vars)
	{
		QueryMoneyHouseList();
	}

	public void OpenHouseDetail(int houseID)
	{
		MoneyHouseData house = MoneyHouseUIHelper.GetHouse(LocalCache.Gamer, houseID);

		MoneyHouseDetailContent.SetController(this);
		MoneyHouseDetailContent.RenewHouse(house);
		NGUITools.SetActive(MoneyHouseDetailContent.gameObject, true);
	}

	public void OpenChooseContent(int houseID)
	{
		MoneyHouseData houseData = MoneyHouseUIHelper.GetHouse(LocalCache.Gamer, houseID);
		List<Hero> unusedHeroes = MoneyHouseUIHelper.GetHouseUnusedHeroList(LocalCache.Gamer);

		NGUITools.SetActive(HeroChooseContent.gameObject, true);
		HeroChooseContent.RenewData(unusedHeroes, delegate(int hid)
		{
			// houseData is captured when the chooser opens. ToList copies its hero list, so adding
			// the pick leaves the cached list untouched, and the full new list goes to SendHero.
			List<int> heroIDs = (from h in houseData.HeroList
							   select h).ToList();
			heroIDs.Add(hid);
			this.SendHero(houseData.HouseID, heroIDs);
		});
	}

	public void QueryMoneyHouseList()
	{
		this.SendRequest(GameRequestType.MoneyHouseQuery);
	}

	public void UnLockHouse(int houseID)
	{
		this.SendRequest(GameRequestType.MoneyHouseUnlock, houseID);
	}

	public void SendHero(int houseID, List<int> heroIDList)
	{
		// Ids travel as one semicolon-joined string, so [3, 7, 12] becomes "3;7;12".
		string arg = string.Join(";", heroIDList.Select((int i) => i.ToString()).ToArray());
		this.SendRequest(GameRequestType.MoneyHouseSendHero, houseID, arg);
	}

	public void GetHouseReward(int houseID)
	{
		this.SendRequest(GameRequestType.MoneyHouseGainReward, houseID);
	}

	[Observer(GameLogType.MoneyHouseListQuery)]
	public void MoneyHouseListQuery(GameEvent evt)
	{
		List<MoneyHouseData> houseList = LocalCache.Gamer.MoneyHouseList;
		MoneyHouseListContent.RenewHouseList(houseList, 0);
	}

	[Observer(GameLogType.MoneyHouseRenew)]
	public void MoneyHouseRenew(GameEvent evt)
	{
		int changedHouseID = (int)evt.getArgs()[0];
		List<MoneyHouseData> houseList = LocalCache.Gamer.MoneyHouseList;
		MoneyHouseListContent.RenewHouseList(houseList, changedHouseID);
		// Checks the backing field, not the property, so a refresh never instantiates a detail
		// panel that was never opened; TryRenewHouse then ignores other house ids.
		if (_moneyHouseDetailContent != null)
		{
			MoneyHouseDetailContent.TryRenewHouse(changedHouseID);
		}
	}

	[Observer(GameLogType.MoneyHouseUnLock)]
	public void MoneyHouseUnLock(GameEvent evt)
	{
		int changedHouseID = (int)evt.getArgs()[0];
		List<MoneyHouseData> houseList = LocalCache.Gamer.MoneyHouseList;
		MoneyHouseListContent.RenewHouseList(houseList, changedHouseID);
	}
}
