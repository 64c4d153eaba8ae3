/*
 * Zone header row: looks up the ZoneSource for the zone id and shows its name, or an empty label
 * when none is found; null data leaves the label unchanged.
 */
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CopyListRegionItem : MonoBehaviour
{
    public UILabel TxtZoneName;

    public void SetData(ZoneChapter_UI data)
    {
        if (data == null)
        {
            return;
        }
        ZoneSource source = SourceCache<ZoneSource>.GetSource(data.zoneID);
        TxtZoneName.text = source == null ? string.Empty : source.Name;
    }
}
