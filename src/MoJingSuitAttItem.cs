using Destiny.Game;
using UnityEngine;

/// <summary>
/// One bonus of a crystal suit: the pieces it needs and what it gives, lit when active.
/// </summary>
public class MoJingSuitAttItem : MonoBehaviour
{
    public UILabel TxtLevel;
    public UILabel TxtDesc;

    public void SetData(MoJingSuit_UI suit)
    {
        NGUITools.SetActive(gameObject, suit != null);
        if (suit == null) return;
        TxtLevel.text = suit.Level.ToString();
        TxtDesc.text = suit.IsAbiltiy ? AbilityName(suit.AbilityID) : UIHelper.GetAttributeValue(suit.Type, suit.Value);
        TxtDesc.color = suit.IsActive ? Color.white : Color.gray;
    }

    static string AbilityName(int abilityID)
    {
        AbilitySource source = Destiny.Framework.SourceCache<AbilitySource>.GetSource(abilityID);
        return source == null ? string.Empty : source.Name;
    }
}
