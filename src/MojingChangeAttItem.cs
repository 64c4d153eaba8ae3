using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// A row of prefixes offered for a crystal (its own, or one reroll), chosen by PrefixIndex.
/// </summary>
public class MojingChangeAttItem : MonoBehaviour
{
    public List<UILabel> listPrefixLabel;
    public GameObject SelectObj;

    /// <summary>
    /// Which reroll the row shows; -1 for the crystal's own prefixes.
    /// </summary>
    public int PrefixIndex { get; private set; }

    public bool HasPrefixAtt { get; private set; }

    public bool IsSelect
    {
        get { return SelectObj.activeSelf; }
        set { NGUITools.SetActive(SelectObj, value); }
    }

    public void SetData(MoJing moJing, List<int> prefixIDList, int prefixIndex, int order)
    {
        PrefixIndex = prefixIndex;
        HasPrefixAtt = prefixIDList != null && prefixIDList.Count > 0;
        for (int i = 0; i < listPrefixLabel.Count; i++)
        {
            MoJingPrefixSource source = HasPrefixAtt && i < prefixIDList.Count ? SourceCache<MoJingPrefixSource>.GetSource(prefixIDList[i]) : null;
            listPrefixLabel[i].text = source == null ? string.Empty : source.Name;
        }
    }
}
