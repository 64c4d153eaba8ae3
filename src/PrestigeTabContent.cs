/*
 * Lists every reputation source, ordered by Order, as PrestigeItem rows under
 * ReputationContentRoot. An info click on a row, or a call to openDetail with a reputation id,
 * opens the prestige detail through VentureLicenceController.OpenPrestigeDetail. SetController
 * must be called first, since both paths use _controller.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class PrestigeTabContent : MonoBehaviour
{
    public Transform ReputationContentRoot;
    private List<PrestigeItem> list_repuation = new List<PrestigeItem>();

    private VentureLicenceController _controller;

    public void SetController(VentureLicenceController controller)
    {
        _controller = controller;
    }

    public void SetData()
    {
        renewReputationList();
    }

    /// <summary>
    /// Ids with no reputation source are ignored and no detail opens.
    /// </summary>
    public void openDetail(int repID)
    {
        ReputationSource repSource = SourceCache<ReputationSource>.GetSource(repID);

        if (repSource == null)
            return;

        _controller.OpenPrestigeDetail(true, repSource);
    }

    private void renewReputationList()
    {
        // Ascending by Order, so rows appear in that order.
        List<ReputationSource> repList = SourceCache<ReputationSource>.GetSourceList().OrderBy(r => r.Order).ToList();

        List<PrestigeData_UI> uiList = ReputationUIHelper.GetPrestigeUIDataList(repList);

        // Rows are reused by index through _createLicencePrestigeItem.
        UnityHelper.ReShow(list_repuation, uiList, _createLicencePrestigeItem);
    }

    private PrestigeItem _createLicencePrestigeItem(int index)
    {
        var item = UnityHelper.GetOrCreateNewComponent(list_repuation, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Prestige/PrestigeItem");

            go.transform.parent = ReputationContentRoot;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            PrestigeItem cpn = go.GetComponent<PrestigeItem>();

            // The detail callback is set once, when the row is created.
            cpn.InfoClickAction = OnDetailClick;

            return cpn;
        });
        return item;
    }

    private void OnDetailClick(ReputationSource source)
    {
        _controller.OpenPrestigeDetail(true, source);
    }
}
