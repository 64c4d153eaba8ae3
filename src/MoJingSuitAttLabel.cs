using Destiny.Game;
using UnityEngine;

/// <summary>
/// A bonus of the suit a crystal belongs to, in the crystal's detail.
/// </summary>
public class MoJingSuitAttLabel : MonoBehaviour
{
    public MoJingSuitAttItem AttItem;

    public void SetData(MoJingSuit_UI suit)
    {
        SetActive(suit != null);
        AttItem.SetData(suit);
    }

    public void SetActive(bool active)
    {
        NGUITools.SetActive(gameObject, active);
    }
}
