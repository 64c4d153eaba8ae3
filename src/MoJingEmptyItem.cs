using Destiny.Game;
using UnityEngine;

/// <summary>
/// The slot of a crystal type on a hero; selecting it filters the bag to that type.
/// </summary>
public class MoJingEmptyItem : MonoBehaviour
{
    public MoJingType Type;
    public GameObject SelectObj;

    public bool IsSelected
    {
        get { return SelectObj.activeSelf; }
        set { NGUITools.SetActive(SelectObj, value); }
    }
}
