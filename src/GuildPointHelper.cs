/*
 * A single, lazily created instance picks a random material index for each of guild build levels 1
 * to 3. It saves each index to local storage under a key per level and gamer.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class GuildPointHelper
{
	private static GuildPointHelper instance = null;

	private GuildPointHelper()
	{ }

	public static GuildPointHelper GetInstance()
	{
		if (instance == null)
		{
			instance = new GuildPointHelper();
		}
		return instance;
	}

	public void RefreshBuildItems()
	{
		List<GuildPointBuildSource> dataList = SourceCache<GuildPointBuildSource>.GetSourceList();
		for (int i = 0; i < 3; i++)
		{
			var source = dataList.Find(t => t.Level == i + 1);
			if (source == null || source.MaterialList == null) { continue; }

			// Unity's int Range excludes its upper bound, so with 4 materials the index is 0 to 3.
			// The key joins the loop index (0 to 2, not the level) with the gamer id.
			int random = UnityEngine.Random.Range(0, source.MaterialList.Count);
			LocalStorage.Save<int>(LocalStorageType.GuildPoint, random, "BuildItem_" + i + LocalCache.Gamer.GamerID);
		}
	}
}
