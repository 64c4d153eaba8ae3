/*
 * Builds UI atlases at runtime from textures and keeps them by name in a static pool, each with
 * its own host GameObject. CreateOrUpdateAtlas reuses the pooled atlas or creates one, sets the
 * static UIAtlasMakerRuntime options, and adds each texture. GetAtlas returns null for an unknown
 * name, and ClearAtlas destroys the host and removes the entry.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DynamicAtlas
{
	public DynamicAtlas()
	{
	}

	public static bool CreateOrUpdateAtlas(string atlasName, Texture2D[] texs)
	{
		if (texs == null)
		{
			return false;
		}
		UIAtlas uIAtlas = null;
		if (DynamicAtlas.myAtlasPool.ContainsKey(atlasName))
		{
			uIAtlas = DynamicAtlas.myAtlasPool[atlasName].atlas;
		}
		// These options are static on UIAtlasMakerRuntime, so they stay in effect for later
		// packing. Premultiplied alpha follows the existing atlas and is off for a new one.
		UIAtlasMakerRuntime.atlasTrimming = false;
		UIAtlasMakerRuntime.atlasPMA = (uIAtlas != null && uIAtlas.premultipliedAlpha);
		UIAtlasMakerRuntime.unityPacking = false;
		UIAtlasMakerRuntime.atlasPadding = 1;
		UIAtlasMakerRuntime.allow4096 = true;
		UIAtlasMakerRuntime.UITexturePacker.forceSquareAtlas = true;
		if (uIAtlas == null)
		{
			GameObject gameObject = new GameObject(atlasName);
			uIAtlas = gameObject.AddComponent<UIAtlas>();
			// A new atlas is pooled before any texture is added, so GetAtlas finds it even if
			// adding fails.
			DynamicAtlas.myAtlasPool[atlasName] = new AtlasParam
			{
				attachGo = gameObject,
				atlas = uIAtlas
			};
		}
		for (int i = 0; i < texs.Length; i++)
		{
			UIAtlasMakerRuntime.AddOrUpdate(uIAtlas, texs[i]);
		}
		return false;
	}

	public static UIAtlas GetAtlas(string atlasName)
	{
		if (DynamicAtlas.myAtlasPool.ContainsKey(atlasName))
		{
			return DynamicAtlas.myAtlasPool[atlasName].atlas;
		}
		return null;
	}

	public static void ClearAtlas(string atlasName)
	{
		if (DynamicAtlas.myAtlasPool.ContainsKey(atlasName))
		{
			// Destroying the host GameObject also removes the UIAtlas component attached to it.
			UnityEngine.Object.Destroy(DynamicAtlas.myAtlasPool[atlasName].attachGo);
			DynamicAtlas.myAtlasPool.Remove(atlasName);
		}
	}

	private static Dictionary<string, AtlasParam> myAtlasPool = new Dictionary<string, AtlasParam>();
}
