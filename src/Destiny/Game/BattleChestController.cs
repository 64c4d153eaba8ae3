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
			// Battle mode 1 and no-battle mode place no chests; the component removes itself
			// either way, so this runs once.
			if (BattleCache.GetInstance().BattleMode == 1 || BattleCache.GetInstance().isNoBattleMode)
			{
				UnityEngine.Object.Destroy(this);
				return;
			}
			List<Chest> chestList = BattleCache.GetInstance().BattleInfo.ChestList;
			int count = chestList.Count;
			List<Vector3> list = new List<Vector3>();
			int num = 0;
			BattleSource currentBattleSource = BattleCache.GetInstance().CurrentBattleSource;
			int i = 0;
			int count2 = currentBattleSource.BattleMapList.Count;
			while (i < count2)
			{
				int num2 = (int)currentBattleSource.BattleMapList[i].MapScreenCount;
				num += num2;
				Vector3 one = Vector3.one;
				one.x = (float)i * 0f;
				for (int j = 0; j < num2; j++)
				{
					// One anchor per map screen, spaced WallRowSpace apart along z from the map's
					// first screen.
					one.z = MapFactory.wallStartPosZ + (currentBattleSource.BattleMapList[i].ScreenStart - 1f + (float)j) * MapFactory.WallRowSpace;
					list.Add(one);
				}
				i++;
			}
			int num3 = 0;
			for (int k = 0; k < num; k++)
			{
				if (num3 >= count)
				{
					break;
				}
				// Each screen gets a random number of chests; the last screen gets all that remain
				// so every chest is placed.
				int num4 = MathHelper.GetRandom(0, 4);
				if (k == num - 1)
				{
					num4 = count - num3;
				}
				else if (num3 + num4 > count)
				{
					num4 = count - num3;
				}
				for (int l = 0; l < num4; l++)
				{
					int num5 = MathHelper.GetRandom(0, 1);
					if (num5 == 0)
					{
						num5 = -1;
					}
					Vector3 position = list[k];
					// The side is chosen at random, and the chest is placed 2 units beyond
					// FormationLeftStart on that side.
					position.x += (float)(num5 * BattleCache.GetInstance().FormationLeftStart + num5 * 2);
					// The z offset stays 6 units short of the next row.
					int random = MathHelper.GetRandom(0, (int)MapFactory.WallRowSpace - 6);
					position.z += (float)random;
					DropItemManager.DropChest(position, chestList[num3]);
					num3++;
				}
			}
			UnityEngine.Object.Destroy(this);
		}
	}
}
