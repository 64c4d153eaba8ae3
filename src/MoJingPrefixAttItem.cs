using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// One prefix of a crystal: its name.
/// </summary>
public class MoJingPrefixAttItem : MonoBehaviour
{
    public UILabel TxtName;

    public int Index;

    public void SetData(MoJing moJing, int prefixID)
    {
        MoJingPrefixSource source = SourceCache<MoJingPrefixSource>.GetSource(prefixID);
        TxtName.text = source == null ? string.Empty : source.Name;
    }
}
