/*
 * Shows the local player's avatar on spGamerAvtar once, at Start, through the shared head helper.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Core;
using Destiny.Game;

public class WorldMapGamerHead : MonoBehaviour {
	public UISprite spGamerAvtar;
	private void Start() {
		initAvtar();
	}
	private void initAvtar() {
		Destiny.Game.UIHelper.SetGamerHead(spGamerAvtar,LocalCache.Gamer.Avatar);
	}
}
