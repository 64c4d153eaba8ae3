using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The icon and name of a feature, by feature id.
/// </summary>
public class FeatureIcon : MonoBehaviour, IDataFill
{
    public UISprite SpIcon;
    public UILabel TxtName;

    public void SetData(object obj)
    {
        FeatureSource source = SourceCache<FeatureSource>.GetSource((int)obj);
        if (source == null) return;
        SpIcon.spriteName = source.Icon;
        TxtName.text = source.Name;
    }
}
