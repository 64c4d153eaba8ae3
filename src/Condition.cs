/*
 * Fetches the unlock panel prefab from CacheManager by its UI resource path.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Condition
{
	public Condition()
	{
	}

	private static GameObject getUnlockPrefab()
	{
		return CacheManager.GetCache("UI/Components/Common/UnlockPanel");
	}

	public static void Show(string title, string content, List<GameValue> requireValues, List<MaterialItem> requireItems, Action okFun = null, Action cancelFun = null)
	{
	}
}
