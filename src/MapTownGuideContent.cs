using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// The panel a zone map shows for a town that is not ready to investigate: the town's name and a close
/// button.
/// </summary>
public class MapTownGuideContent : MonoBehaviour
{
    public UILabel TitleLabel;
    public GameObject CloseBtn;

    public static void OpenContent(int townID)
    {
        TownSource town = SourceCache<TownSource>.GetSource(townID);
        MapTownGuideContent content = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapTownGuideContent").GetComponent<MapTownGuideContent>();
        content.transform.AddToUIRoot();
        content.TitleLabel.text = town.Name;
        UIEventListener.Get(content.CloseBtn).onClick = go => Destroy(content.gameObject);
    }
}
