/*
 * Dims or restores every child sprite collected at Awake, using alpha 0.5 for virtual frames and 1
 * otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PositionFrame : MonoBehaviour
{
	private List<UISprite> ListSprites;

	private void Awake()
	{
		ListSprites = GetComponentsInChildren<UISprite>().ToList();
	}

	public void VirtualFrame(bool isVirtual)
	{
		for (int i = 0; i < ListSprites.Count; i++)
		{
			ListSprites[i].alpha = ((!isVirtual) ? 1f : 0.5f);
		}
	}
}
