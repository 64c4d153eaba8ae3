/*
 * Scatters the battle's chests over the map screens once, at start, and then removes itself. It
 * builds one anchor position for each screen of each battle map and gives each screen a random
 * number of chests. Any remaining chests go onto the last screen. Each chest is dropped at a
 * random side and a random depth within its screen's row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
	public class BattleChestController:MonoBehaviour
	{
		private void Start()
		{
			// Battle mode 1 and the no-battle flag get no chests, and the component removes itself
			// before it reads any chest data.
			if (BattleCache.GetInstance().BattleMode == 1 || BattleCache.GetInstance().isNoBattleMode)
			{
				UnityEngine.Object.Destroy(this);
				return;
			}
			List<Chest> chestList = BattleCache.GetInstance().BattleInfo.ChestList;
			int count = chestList.Count;
			List<Vector3> list = new List<Vector3>();
			int screenCount = 0;
			BattleSource currentBattleSource = BattleCache.GetInstance().CurrentBattleSource;
			int i = 0;
			int mapCount = currentBattleSource.BattleMapList.Count;
			while (i < mapCount)
			{
				int mapScreens = (int)currentBattleSource.BattleMapList[i].MapScreenCount;
				screenCount += mapScreens;
				Vector3 one = Vector3.one;
				one.x = i * 0f;
				for (int j = 0; j < mapScreens; j++)
				{
					// ScreenStart counts from one, so a map with ScreenStart 3 and two screens
					// gives rows at wallStartPosZ + 2 * WallRowSpace and wallStartPosZ + 3 *
					// WallRowSpace.
					one.z = MapFactory.wallStartPosZ + (currentBattleSource.BattleMapList[i].ScreenStart - 1f + j) * MapFactory.WallRowSpace;
					list.Add(one);
				}
				i++;
			}
			int placed = 0;
			for (int k = 0; k < screenCount; k++)
			{
				if (placed >= count)
				{
					break;
				}
				// The random per-screen count is cut back so the running total never passes the
				// chest count, and the last screen takes all that remain.
				int screenChests = MathHelper.GetRandom(0, 4);
				if (k == screenCount - 1)
				{
					screenChests = count - placed;
				}
				else if (placed + screenChests > count)
				{
					screenChests = count - placed;
				}
				for (int l = 0; l < screenChests; l++)
				{
					int side = MathHelper.GetRandom(0, 1);
					if (side == 0)
					{
						// A side value of 0 becomes -1, so x moves by side times
						// FormationLeftStart plus side times 2.
						side = -1;
					}
					Vector3 position = list[k];
					position.x += side * BattleCache.GetInstance().FormationLeftStart + side * 2;
					// The depth offset stays inside the screen's row and leaves a margin of 6
					// below WallRowSpace.
					int random = MathHelper.GetRandom(0, (int)MapFactory.WallRowSpace - 6);
					position.z += random;
					DropItemManager.DropChest(position, chestList[placed]);
					placed++;
				}
			}
			UnityEngine.Object.Destroy(this);
		}
	}
}
