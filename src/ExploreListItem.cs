using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

// One running treasure map expedition: the map's name and its state.
public class ExploreListItem : MonoBehaviour, IDataFill
{
    public UILabel TxtName;
    public UILabel TxtStatus;

    public Guid mapUniqueID;
    TreasuremapGamerStatus status;

    public void SetData(object obj)
    {
        TreasuremapDisplay display = obj as TreasuremapDisplay;
        if (display == null) return;
        mapUniqueID = display.UniqueID;
        status = display.Status;
        TreasuremapSource source = SourceCache<TreasuremapSource>.GetSource(display.MapID);
        if (TxtName != null) TxtName.text = source == null ? string.Empty : source.Name;
        if (TxtStatus != null) TxtStatus.text = display.Status.ToString();
    }

    // The row of an expedition, pressed, opens its report in the treasure window once done, its map while under way.
    void OnClick()
    {
        if (mapUniqueID == Guid.Empty)
            return;
        if (status == TreasuremapGamerStatus.Done)
            GetComponentInParent<TreasureWindowController>().OpenReportContent(mapUniqueID.ToString());
        else
            WindowManager.OpenWindow(WindowType.TreasureMapDetail, false, mapUniqueID.ToString());
    }
}
