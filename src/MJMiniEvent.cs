/*
 * Mini map event marker: setting EventType picks the sprite name for that type and resizes the
 * UISprite to the atlas sprite's size. Types with no mapping keep the current sprite.
 */
using UnityEngine;
using Destiny.Game;

/// <summary>
/// 小地图上的事件
/// </summary>
public class MJMiniEvent : MonoBehaviour {

	public string Tag;
	private MiJingEventType _eventType;
	public MiJingEventType EventType { 
		get { return _eventType; }
		set{ 
			_eventType = value;
			
			string iconPath = getEventIcon(value);
			
			// Unmapped types return string.Empty here, so the sprite and its size stay unchanged.
			if (!string.IsNullOrEmpty(iconPath)) {
				
				UISprite sp = GetComponent<UISprite>();
				sp.spriteName = iconPath;
				
				snap(sp);
			}
		}
	}
	
	private string getEventIcon (MiJingEventType type)
	{
		switch (type) {
			case MiJingEventType.Chest:
				return "1";
			case MiJingEventType.Door:
				return "2";
			case MiJingEventType.Mine:
				return "3";
			case MiJingEventType.Gear:
				return "4";
			case MiJingEventType.Monster:
				return "5";
			case MiJingEventType.SequanceSummon:
				return "6";
		}
		return string.Empty;
	}
	
	private void snap (UISprite sp)
	{
		// Width and height are copied from the atlas entry, so the icon shows at the sprite's
		// native pixel size.
		UISpriteData sd = sp.atlas.GetSprite(sp.spriteName);
		
		sp.width = sd.width;
		sp.height = sd.height;
	}
}
