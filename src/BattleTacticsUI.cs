/*
 * Deactivates its object in AnimationFinish, but only once CanHidden is true.
 */
using UnityEngine;

public class BattleTacticsUI : MonoBehaviour
{
	public bool CanHidden;

	void Awake()
	{
		CanHidden = false;
	}

	void AnimationFinish()
	{
		if (CanHidden)
		{
			gameObject.SetActive(false);
		}
	}
}
