/*
 * Shows a buff icon, with a default sprite fallback, tinted white when active and black when not.
 */
using UnityEngine;
using Destiny.Game;
public class BuffItem : MonoBehaviour
{
	public UISprite FrameBorder;
	public UISprite Icon;

	public void SetData(string icon, bool isActive)
	{
		UIHelper.SetIcon(Icon, icon, "icon_buff_default", 0, 0);
		FrameBorder.color = !isActive ? Color.black : Color.white;
		Icon.color = !isActive ? Color.black : Color.white;
	}
}
