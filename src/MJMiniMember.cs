/*
 * Member marker holding a gamer id; SetIndex picks the player sprite for slots 0 to 2, and other
 * indices keep the current sprite.
 */
using UnityEngine;

public class MJMiniMember : MonoBehaviour
{
	public string GamerID;
	public int Index;

	public void SetIndex (int index)
	{
		Index = index;
		
		UISprite sp = GetComponent<UISprite>();
		
		switch (index)
		{
		case 0:
			sp.spriteName = "map_player_1";
			break;
		case 1:
			sp.spriteName = "map_player_2";
			break;
		case 2:
			sp.spriteName = "map_player_3";
			break;
		}
	}
}
