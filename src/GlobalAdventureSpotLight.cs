/*
 * Drives a spotlight animator through its integer "state" parameter, 1 for the entry and 2 for the
 * move, and forwards the move-end animation event to the owning tab.
 */
using UnityEngine;
using Destiny.Game;

public class GlobalAdventureSpotLight : MonoBehaviour {

	public GlobalAdventureTab TabContent;
	public Animator mAnimator;
	
	public void OnLightInEnd()
	{
	}

	public void PlayIn()
	{
		mAnimator.SetInteger("state", 1);
	}

	public void PlayMove()
	{
		mAnimator.SetInteger("state", 2);
	}
	
	public void OnChickMoveEnd()
	{
		TabContent.OnChickStop();
	}
}
