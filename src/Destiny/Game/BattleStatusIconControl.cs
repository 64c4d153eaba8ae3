/*
 * Tracks active statuses keyed by status ID plus initial duration, and shows the most recently
 * added in the icon slots. The component registers with CoreExecutor, which calls Execute each
 * turn. Execute collects icons that report themselves ready to remove and pulses their alpha
 * between 0.5 and 1. It also shows the name and description of a pressed icon. Start creates the
 * lists, so Add and RefreshDuration must come after it; only RemoveStatus checks for null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
	public class BattleStatusIconControl : MonoBehaviour, IExecutable
	{
		/// <summary>
		/// StatusID and InitDuration together identify an entry; Duration is only passed to the
		/// icon.
		/// </summary>
		private class StatusIcon
		{
			public int StatusID;
			public int InitDuration;
			public int Duration;
		}

		public List<BattleStatusIconUI> listStatusIcon;
		public GameObject goDesc;
		public UILabel lblName;
		public UILabel lblDesc;

		private List<StatusIcon> listStatus;
		private List<int> listReadyIndex;
		private float curAlpha;
		private float stepAlpha;
		private bool pausing = true;

		private void Start()
		{
			GameControl.Instance.CoreExecutor.AddExecutable(this);
			listReadyIndex = new List<int>();
			listStatus = new List<StatusIcon>();
			// Alpha falls by 1/TurnPerSeconds per turn; with 10 turns per second, it goes from 1
			// to 0.5 in 5 turns.
			stepAlpha = -1.0f / TurnManager.TurnPerSeconds;
			Refresh();
		}

		public void Add(int statusID, int initialDuration, int duration)
		{
			bool hasContain = false;
			int count = listStatus.Count;
			StatusIcon si;

			for (int i = 0; i < count; i++)
			{
				si = this.listStatus[i];

				// An entry with the same ID and initial duration is ignored, not duplicated.
				if (si.StatusID == statusID && si.InitDuration == initialDuration)
				{
					hasContain = true;
					break;
				}
			}

			if (hasContain)
			{
				return;
			}

			StatusIcon sn = new StatusIcon();
			sn.StatusID = statusID;
			sn.InitDuration = initialDuration;
			sn.Duration = duration;
			listStatus.Add(sn);
			Refresh();
		}

		public void RefreshDuration(int statusID, int initialDuration, int duration)
		{
			bool hasRefresh = false;
			int count = listStatus.Count;
			StatusIcon si;

			for (int i = 0; i < count; i++)
			{
				si = this.listStatus[i];

				if (si.StatusID == statusID && si.InitDuration == initialDuration)
				{
					// The entry is moved to the end of the list, which puts it in the first slot,
					// and is re-keyed to the current turn. A later RemoveStatus must pass that
					// turn as initialDuration.
					this.listStatus.RemoveAt(i);
					si.StatusID = statusID;
					si.InitDuration = GameControl.Instance.CoreExecutor.GetTurn();
					si.Duration = duration;
					this.listStatus.Add(si);
					hasRefresh = true;
					break;
				}
			}

			if (hasRefresh)
			{
				Refresh();
			}
		}

		public void RemoveStatus(int statusID, int initialDuration)
		{
			if (listStatus == null)
			{
				return;
			}

			bool hasRemove = false;
			int count = listStatus.Count;
			StatusIcon si;

			for (int i = 0; i < count; i++)
			{
				si = this.listStatus[i];

				if (si.StatusID == statusID && si.InitDuration == initialDuration)
				{
					this.listStatus.RemoveAt(i);
					hasRemove = true;
					break;
				}
			}

			if (hasRemove)
			{
				Refresh();
			}
		}

		private void Refresh()
		{
			// Slot contents are about to change, so the fade marks no longer match.
			listReadyIndex.Clear();
			int iconCount = listStatusIcon.Count;
			// Walks the list from newest to oldest. With statuses A, B and C and two slots, slot 0
			// shows C and slot 1 shows B. A is not shown, and any spare slots are hidden.
			int statusCount = listStatus.Count - 1;

			for (int i = 0; i < iconCount; i++)
			{
				if (statusCount < 0)
				{
					listStatusIcon[i].gameObject.SetActive(false);
				}
				else
				{
					listStatusIcon[i].SetData(listStatus[statusCount].StatusID, listStatus[statusCount].Duration, listStatus[statusCount].InitDuration);
					listStatusIcon[i].gameObject.SetActive(true);
					statusCount--;
				}
			}
		}

        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { this.pausing = value; }
        }

        public void Pause()
        { }

        public void Execute(int turn)
		{
			bool showDescription = false;
			int count = listStatusIcon.Count;

			//检查已失效的

			for (int i = 0; i < count; i++)
			{
				// Each slot index is marked once and stays marked until the next Refresh.
				if (!listReadyIndex.Contains(i) && listStatusIcon[i].CheckReadyToRemove())
				{
					listReadyIndex.Add(i);
				}

				// Non-pressed icons hide the panel until a pressed one is found. After that, later
				// icons are skipped, so the first pressed icon wins.
				if (!showDescription)
				{
					if (listStatusIcon[i].IsPressing())
					{
						this.lblName.text = listStatusIcon[i].StatusName;
						this.lblDesc.text = listStatusIcon[i].StatusDesc;
						goDesc.SetActive(true);
						showDescription = true;
					}
					else
					{
						goDesc.SetActive(false);
						this.lblName.text = string.Empty;
						this.lblDesc.text = string.Empty;
					}
				}
			}

			count = listReadyIndex.Count;

			for (int i = 0; i < count; i++)
			{
				listStatusIcon[listReadyIndex[i]].ChangeAlpha(curAlpha);
			}

			// Ping-pong example with a step of 0.1: the alpha goes 1, 0.9 … 0.5, flips direction,
			// then climbs back to 1 and flips again.
			if (count > 0)
			{
				curAlpha += stepAlpha;

				if (curAlpha <= 0.5f)
				{
					curAlpha = 0.5f;
					stepAlpha = -stepAlpha;
				}
				else if (curAlpha >= 1)
				{
					curAlpha = 1;
					stepAlpha = -stepAlpha;
				}
			}
			else
			{
				// With nothing fading, the next fade starts at full alpha and goes down.
				curAlpha = 1.0f;
				stepAlpha = -Mathf.Abs(stepAlpha);
			}
		}
		public void TimeScale(float scale) { }

		/// <summary>
		/// Unregisters from the executor; GameControl may already be gone when the scene is torn
		/// down.
		/// </summary>
		void OnDestroy()
		{
			if (GameControl.Instance != null)
			{
				GameControl.Instance.CoreExecutor.RemoveExecutable(this);
			}
		}
	}
}
