using Destiny.Game;
using UnityEngine;

/// <summary>
/// A crystal of the bag in the forge's list; an empty cell when it has none.
/// </summary>
public class MoJingForgeListItem : MonoBehaviour, IDataFill
{
    public MoJingIcon Icon;
    public GameObject SelectObj;
    public GameObject LockObj;

    public MoJing_UI myMojing;

    public string MoJingUniqueID { get { return myMojing == null ? string.Empty : myMojing.UniqueID.ToString(); } }

    public bool IsSelected
    {
        get { return SelectObj.activeSelf; }
        set { NGUITools.SetActive(SelectObj, value); }
    }

    /// <summary>
    /// Cannot be chosen with the crystals already chosen.
    /// </summary>
    public bool IsLocked
    {
        get { return LockObj.activeSelf; }
        set { NGUITools.SetActive(LockObj, value); }
    }

    public void SetData(object obj)
    {
        myMojing = obj as MoJing_UI;
        IsSelected = false;
        IsLocked = false;
        NGUITools.SetActive(Icon.gameObject, myMojing != null);
        if (myMojing != null) Icon.RenewIcon(myMojing.Data, myMojing.IsMaterial, myMojing.NeedEnergy, myMojing.HasEquip);
    }

    /// <summary>
    /// Only crystals of the rank and mode of the first one chosen can join it.
    /// </summary>
    public void RenewLockedRank(int rank, bool isPvP)
    {
        IsLocked = myMojing != null && (myMojing.Data.Rank != rank || myMojing.Data.IsPvP != isPvP);
    }
}
