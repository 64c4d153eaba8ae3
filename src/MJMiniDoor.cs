/*
 * Mini map door marker whose IsOpen setter hides its UISprite when open (alpha 0) and shows it
 * when closed.
 */
using UnityEngine;

/// <summary>
/// 小地图上的门
/// </summary>
public class MJMiniDoor : MonoBehaviour {

	public string Tag;
	private bool _isOpen;
	public bool IsOpen { 
		get { return _isOpen; }
		set { 
			_isOpen = value;
			
			UISprite sp = GetComponent<UISprite>();
			sp.alpha = (value) ? 0 : 1;
		}
	}
}
