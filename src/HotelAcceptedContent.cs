/*
 * Lists the player's adventure quests that are not in the Prepared state as rows under
 * QuestListRoot, and turns a click on a row into a request to open that quest's detail. RenewData
 * filters and sorts the quests, then hands list_accept, the sorted list and the row factory
 * _getAcceptItem to UnityHelper.ReShow before laying out the table again. SetController has to run
 * before any row is clicked, because OnItemClick calls through the stored controller.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
public class HotelAcceptedContent : MonoBehaviour
{
    public Transform QuestListRoot;
    private HotelBuildingController _hotelBuildingController;

    private List<HotelAcceptedItem> list_accept = new List<HotelAcceptedItem>();

    void OnEnable()
    {
        UnityHelper.RepositionUITable(QuestListRoot.gameObject);
    }

    public void SetController(HotelBuildingController controller)
    {
        _hotelBuildingController = controller;
    }

    public void RenewData(GamerAdventureData adventureHotelData)
    {
        // Ordering uses the numeric value of the state, highest first, so quests in a state with a
        // larger enum value appear above the others.
        var acceptQuestList =
            adventureHotelData.QuestList.Where(q => q.State != AdventureQuestState.Prepared)
            .OrderByDescending(q => (int)q.State)
            .ToList();

        UnityHelper.ReShow(list_accept, acceptQuestList, _getAcceptItem);
        UnityHelper.RepositionUITable(QuestListRoot.gameObject);
    }

    private HotelAcceptedItem _getAcceptItem(int index)
    {
        // When a row must be created, the factory instantiates the HotelAcceptedItem prefab under
        // QuestListRoot with unit scale and zero local position. It also attaches OnItemClick to
        // that row.
        var result = list_accept.GetOrCreateNewComponent(index, () =>
        {
            var go = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/Hotel/HotelAcceptedItem", null) as GameObject;
            var item = GameObject.Instantiate(go);
            item.transform.parent = QuestListRoot;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            UIEventListener.Get(item).onClick = OnItemClick;
            var content = item.GetComponent<HotelAcceptedItem>();
            return content;
        });

        return result;
    }

    private void OnItemClick(GameObject go)
    {
        var item = go.GetComponent<HotelAcceptedItem>();
        _hotelBuildingController.OpenDetail(item.Quest);
    }


}
