/*
 * On each enable, re-lays out both item grids, then turns the scroll view's object off and on so
 * its enable logic runs again after the new grid layout.
 */
using UnityEngine;
using Destiny;
using Destiny.Framework;

public class LicenceAuraTab : MonoBehaviour
{
	public UIGrid gridGettedOuter;
	public UIGrid gridUnGetOuter;

	public UIScrollView listScroller;

	void OnEnable () 
	{
		gridGettedOuter.Reposition();
		gridUnGetOuter.Reposition();
		UnityHelper.SetGOActive(listScroller, false);
		UnityHelper.SetGOActive(listScroller, true);
	}

}
