using System.Linq;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// Tip about a hero's basic role: its icon, name and description lines.
/// </summary>
public class HeroTypeTipPanel : MonoBehaviour
{
    public UISprite spIcon;
    public UILabel txtName;
    public UILabel txtDesc;

    public void SetData(BasicRoleSource role)
    {
        if (role == null)
        {
            return;
        }
        spIcon.spriteName = role.Icon;
        txtName.text = role.Name;
        txtDesc.text = string.Join("\n", role.TextList.Select(t => t.Text).ToArray());
    }
}
