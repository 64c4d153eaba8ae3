using Destiny.Game;
using UnityEngine;

/// <summary>
/// A cell of the crystal bag grid: the crystal's icon, its name, and the mark of a new one.
/// </summary>
public class MoJingListItem : LoopItem
{
    public MoJingIcon mojingIcon;
    public UILabel txtName;
    public GameObject objNew;

    public MoJing_UI myMojing;

    /// <summary>
    /// The crystal's new mark, kept on the crystal and shown on the cell.
    /// </summary>
    public bool IsNew
    {
        get { return myMojing != null && myMojing.IsNew; }
        set
        {
            if (myMojing != null) myMojing.IsNew = value;
            NGUITools.SetActive(objNew, value);
        }
    }

    public override void SetData(object obj)
    {
        myMojing = obj as MoJing_UI;
        if (myMojing == null) return;
        mojingIcon.RenewIcon(myMojing.Data, myMojing.IsMaterial, myMojing.NeedEnergy, myMojing.HasEquip);
        if (txtName != null) txtName.text = myMojing.Name;
        IsNew = myMojing.IsNew;
    }
}
