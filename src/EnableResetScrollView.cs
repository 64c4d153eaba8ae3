/*
 * Resets the assigned scroll view's position each time this component is enabled.
 */
using UnityEngine;

public class EnableResetScrollView : MonoBehaviour
{
	public EnableResetScrollView()
	{
	}

	private void OnEnable()
	{
		if (this.uiScroller)
		{
			this.uiScroller.ResetPosition();
		}
	}

	public UIScrollView uiScroller;
}
