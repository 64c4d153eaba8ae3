/*
 * Moves the score label toward the local player's score over one second. It carries the fractional
 * part from frame to frame and snaps to the exact score once the second is over.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
	public class MijingUIScore : MonoBehaviour
	{
		UILabel lbl;
		int curScore = 0;
		float curTime = 0;
		float addTime = 1;
		MiJingGamer gamer;

		float offsetScore;
		int destScore = 0;
		float leaveScore = 0;

		void Awake()
		{
			lbl = GetComponent<UILabel>();
		}

		void Start()
		{
			curTime = 0;
			addTime = 1;
			if (MijingCache.Instance.DictGamerIDToData.ContainsKey(LocalCache.Gamer.GamerID))
			{
				gamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
				curScore = gamer.Score;
				lbl.text = curScore.ToString();
			}
		}

		void Update()
		{
			if (gamer != null)
			{
				if (destScore != gamer.Score)
				{
					destScore = gamer.Score;
					offsetScore = (gamer.Score - curScore) / addTime;
                    curTime = 0;
				}

				if (curScore != gamer.Score)
				{
					float delta = Time.deltaTime;
					curTime += delta;

					// Example going from 100 to 150: 50 per second over 0.016 seconds gives 0.8,
					// so nothing is added and 0.8 carries over; the next frame gives 1.6, which
					// adds 1 and carries 0.6.
					float addScore = offsetScore * delta + leaveScore;

					int amount = Mathf.FloorToInt(addScore);
					leaveScore = addScore - amount;

					curScore = curScore + amount;

					if (curTime >= addTime)
					{
						curScore = gamer.Score;
					}
					lbl.text = curScore.ToString();
				}
			}
		}
	}
}
