using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

/// <summary>
/// The subtitle shown over the map on entering a zone.
/// </summary>
public class NPCHandler : MonoBehaviour
{
    public UILabel SubTitleLabel;

    Dictionary<string, object> _Param;

    public static object Create()
    {
        return AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/NPCHandler").GetComponent<NPCHandler>();
    }

    public void _SetParam(Dictionary<string, object> param)
    {
        _Param = param;
    }

    public void _Display()
    {
        SubTitleLabel.text = (string)_Param["SubTitle"];
    }
}
