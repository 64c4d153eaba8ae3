/*
 * Coordinates the hotel building screen. Its request methods go out through ClientHelper, and its
 * Observer-tagged handlers respond to results by renewing the task and accepted lists from
 * LocalCache.Gamer.AdventureData. Awake binds this controller to ClientNotifier, which OnDestroy
 * undoes, and passes the controller to both child contents; Initialize sends the first quest
 * query. The detail and hero-choose panels are built on first property access. The start and
 * complete handlers update the detail panel only if it already exists, and the complete handler
 * also shows the rewards in an alert.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
public class HotelBuildingController : BuildUIBase
{
    public Transform UIRootTransform;
    public HotelTaskContent HotelTaskContent;
    public HotelAcceptedContent HotelAcceptedContent;

    /// <summary>
    /// This stays null until the HotelDetailContent getter first runs. The event handlers test this
    /// field directly so that they do not create the panel just to update it.
    /// </summary>
    private HotelDetailContent _hotelDetailContent;
    public HotelDetailContent HotelDetailContent
    {
        get
        {
            if (_hotelDetailContent == null)
            {
                // The panel is built only once, under UIRootTransform, and is given this
                // controller so it can call OpenHeroChoose and the request methods back.
                var prefab = (AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hotel/HotelDetailContent"));
                prefab.transform.parent = UIRootTransform;
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;
                _hotelDetailContent = prefab.GetComponent<HotelDetailContent>();
                _hotelDetailContent.SetController(this);
            }
            return _hotelDetailContent;
        }
    }

    private HeroChooseContent _heroChooseContent;
    public HeroChooseContent HeroChooseContent
    {
        get
        {
            if (_heroChooseContent == null)
            {
                // Unlike the detail panel, this one gets no controller; the choice instead reaches
                // the detail panel through the callback in OpenHeroChoose.
                var prefab = (AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Common/HeroChooseContent"));
                prefab.transform.parent = UIRootTransform;
                prefab.transform.localPosition = Vector3.zero;
                prefab.transform.localScale = Vector3.one;
                _heroChooseContent = prefab.GetComponent<HeroChooseContent>();
            }
            return _heroChooseContent;
        }
    }

    public override void Awake()
    {
        base.Awake();
        ClientNotifier.GetInstance().Bind(this);
        // OnReturnClick has an empty body, so invoking OnReturn does nothing in this class.
        OnReturn = OnReturnClick;
        HotelTaskContent.SetController(this);
        HotelAcceptedContent.SetController(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    private void OnReturnClick(GameObject go) { }

    public override void Initialize(params object[] vars)
    {
        //发送请求

        QueryHotelData();
    }

    public void OpenDetail(AdventureQuest quest)
    {
        NGUITools.SetActive(HotelDetailContent.gameObject, true);
        HotelDetailContent.SetQuest(quest);
    }

    public void OpenHeroChoose(AdventureQuest quest, List<int> tempHeroList)
    {
        NGUITools.SetActive(HeroChooseContent.gameObject, true);
        // The candidates are the gamer's heroes minus those on any quest and those in
        // tempHeroList. A picked id goes to the detail panel's TryChangeHero with true.
        var canChooseHeroList = HotelUIHelper.GetQuestHeroList(LocalCache.Gamer, tempHeroList);
        HeroChooseContent.RenewData(canChooseHeroList, hid =>
        {
            HotelDetailContent.TryChangeHero(hid, true);
        });
    }

    public void QueryHotelData()
    {
        ClientHelper.SendRequest(this, GameRequestType.AdventureQuestQuery);
    }

    public void UnlockPos(int positionID)
    {
        ClientHelper.SendRequest(this, GameRequestType.AdventurePositionUnlock, positionID);
    }

    public void StartQuest(int questID, List<int> tempHeroList)
    {
        // The hero ids are sent as one comma-joined string. For example, [3, 7, 12] becomes
        // "3,7,12", and an empty list becomes an empty string.
        var heroIDs = string.Join(",", tempHeroList.Select(h => h.ToString()).ToArray());
        ClientHelper.SendRequest(this, GameRequestType.AdventureQuestAccept, questID, heroIDs);
    }

    public void GetReward(int questID, bool isFast)
    {
        ClientHelper.SendRequest(this, GameRequestType.AdventureQuestFinish, questID, isFast);
    }

    [Observer(GameLogType.AdventureQuestQuery)]
    public void QueryAdventureData(GameEvent evt)
    {
        var gamerAdventureData = LocalCache.Gamer.AdventureData;
        HotelTaskContent.RenewData(gamerAdventureData);
        HotelAcceptedContent.RenewData(gamerAdventureData);
    }

    /// <summary>
    /// An unlock changes only the position slots, so only the task list is renewed.
    /// </summary>
    [Observer(GameLogType.AdventurePositionUnlock)]
    public void OnPositionUnlock(GameEvent evt)
    {
        var gamerAdventureData = LocalCache.Gamer.AdventureData;
        HotelTaskContent.RenewData(gamerAdventureData);
    }

    [Observer(GameLogType.AdventureQuestStart)]
    public void OnQuestStart(GameEvent evt)
    {
        // Argument 0 is the quest id. The quest is looked up from the cache after the lists are
        // renewed, so the detail panel receives current state.
        var questID = (int)evt.getArgs()[0];
        var gamerAdventureData = LocalCache.Gamer.AdventureData;
        HotelTaskContent.RenewData(gamerAdventureData);
        HotelAcceptedContent.RenewData(gamerAdventureData);
        if (_hotelDetailContent != null)
        {
            var quest = HotelHelper.GetAdventureQuest(LocalCache.Gamer, questID);
            _hotelDetailContent.TryRenewQuest(quest);
        }
        UIManager.ShowTransMessage(this, "Msg_MissingStart");//派遣已开始！
    }

    [Observer(GameLogType.AdventureQuestComplete)]
    public void OnQuestComplete(GameEvent evt)
    {
        // Arguments 0 to 3 are the quest id, the item rewards, the extra item rewards and the
        // value rewards. Each cast throws if the event carries other types.
        var questID = (int)evt.getArgs()[0];
        var list_Reward = (List<Item>)evt.getArgs()[1];
        var list_ExtraRward = (List<Item>)evt.getArgs()[2];
        var list_ValueReward = (List<GameValue>)evt.getArgs()[3];
        var gamerAdventureData = LocalCache.Gamer.AdventureData;
        HotelTaskContent.RenewData(gamerAdventureData);
        HotelAcceptedContent.RenewData(gamerAdventureData);

        if (_hotelDetailContent != null)
        {
            var quest = HotelHelper.GetAdventureQuest(LocalCache.Gamer, questID);
            _hotelDetailContent.TryRenewQuest(quest);
        }

        // The single counter i is set back to 0 before each of the three loops.
        int i = 0;
        var itemLength = list_Reward.Count;
        var extraLength = list_ExtraRward.Count;
        var valueLength = list_ValueReward.Count;

        var builder = new StringBuilder();
        builder.Append(TranslationHelper.Translate("Msg_RewardItem") + ": ");
        // Each entry is written as name, "x", count, with commas only between entries. Two rewards
        // A with 2 and B with 1 give "Ax2,Bx1". An empty list leaves only its heading.
        for (; i < itemLength; i++)
        {
            Item item = list_Reward[i];
            builder.Append(item.Data.Name).Append("x").Append(item.Number);
            if (i < itemLength - 1)
            {
                builder.Append(",");
            }
        }
        builder.Append("\n" + TranslationHelper.Translate("Msg_ExtraReward") + "：");                               //额外奖励：
        i = 0;
        for (; i < extraLength; i++)
        {
            Item item = list_ExtraRward[i];
            builder.Append(item.Data.Name).Append("x").Append(item.Number);
            if (i < extraLength - 1)
            {
                builder.Append(",");
            }
        }
        builder.Append("\n" + TranslationHelper.Translate("Msg_ValueReward") + "：");    //属性奖励：
        i = 0;
        for (; i < valueLength; i++)
        {
            GameValue value = list_ValueReward[i];
            // Value rewards use the translated value-type name in place of an item name.
            builder.Append(TranslationHelper.Translate(value.Type.EnumToString())).Append("x").Append(value.Value);
            if (i < valueLength - 1)
            {
                builder.Append(",");
            }
        }
        Alert.Show(TranslationHelper.Translate("Msg_GetReward"), builder.ToString());
    }
}
