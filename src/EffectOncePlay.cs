/*
 * Replays an effect by deactivating and then reactivating its GameObject, marking it as displayed.
 */
using UnityEngine;

public class EffectOncePlay : MonoBehaviour
{
	public EffectOncePlay()
	{
	}

	public void Show()
	{
		this.isDisplay = true;
		UnityHelper.SetGOActive(base.gameObject, false);
		UnityHelper.SetGOActive(base.gameObject, true);
	}

	private bool isDisplay;
}
