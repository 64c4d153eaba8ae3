/*
 * Shows the local player's remaining time, MaxTime minus TotalTime in seconds, as minutes and
 * seconds every frame; for example, 125 seconds shows as 02:05.
 */
using Destiny.Game;
using UnityEngine;

namespace Destiny.Mijing
{
	public class MijingUITimeSpan : MonoBehaviour
	{
		string strTime = "";
		int lastTime = 0;
		UILabel lblTime;
		bool startTime;
		float startRealTime;

		void Awake()
		{
			lblTime = GetComponent<UILabel>();
		}

		void Update()
		{
			// Nothing is shown until the session info and the local player's entry both exist.
			MiJing miJing = MijingCache.Instance.MijingInfo;
			if (miJing == null)
			{
				return;
			}
			MiJingGamer gamer = MijingHelper.GetMember(miJing, LocalCache.Gamer.GamerID);
			if (gamer == null)
			{
				return;
			}
			int totalSecond = gamer.MaxTime - gamer.TotalTime;
			int minute = totalSecond / 60;
			int second = totalSecond % 60;
			lblTime.text = minute.ToString("00") + ":" + second.ToString("00");
		}
	}
}
