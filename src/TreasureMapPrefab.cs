/*
 * Draws one exploration's progress on a map layout made of TreasurePoint nodes and TreasureLine
 * paths. RenewMap updates the boat marker, marks every point against the current tag, places the
 * boat on a point or along a line depending on status, and then refreshes line states from the
 * current node list. It also schedules a timeout that asks the owning TreasureMapDetailContent to
 * re-query events when the current node is due, so each reply re-renders the map and schedules
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;

public class TreasureMapPrefab : MonoBehaviour
{
	public List<TreasurePoint> ListPoints;
	public List<TreasureLine> ListLines;

	private TreasureMapDetailContent mapController;
	private TreasureMapBoat _gamerItem = null;

#region mono
	void Awake()
	{
		mapController = GameObject.FindObjectOfType<TreasureMapDetailContent>();
	}

	void OnDestroy()
	{
		// The pending timeout is removed so it can't call into this destroyed map.
		TimerManager.RemoveTimeOutDo(_refreshEvent);
	}

#endregion

	public void RenewMap(Treasuremap map)
	{
		GamerItem.RenewData(map);
		renewListenter(map.NodeCompleteDate);
		// With at most one node in the current route, all points are reset before statuses are
		// applied.
		if(map.CurrentNodeList.Count <= 1)
		{
			for(int i = 0;i < ListPoints.Count;i++)
			{
				ListPoints.Get(i).Reset();
			}

		}
		_renewPoint(map.CurrentTag);
		if(map.Status == TreasuremapGamerStatus.Done
			|| map.Status == TreasuremapGamerStatus.Node
			|| map.Status == TreasuremapGamerStatus.Prepare
			|| map.Status == TreasuremapGamerStatus.Reviving)
		{
			// In these stationary states the boat is parented to the point whose Tag matches
			// CurrentTag and faces direction 1.
			TreasurePoint point = ListPoints.Find(t=>t.Tag == map.CurrentTag);
			GamerItem.transform.parent = point.transform;
			GamerItem.RenewDirection(1,point.transform);
		}
		else if(map.Status == TreasuremapGamerStatus.Path)
		{
			TreasuremapEventHistory lastEvent = TreasureHelper.GetLastExploreEvent(map);
			if(lastEvent != null)
			{
				// While travelling, the boat rides the line from the last explored event's target
				// to the current tag, timed from the latest path event to the node completion
				// date.
				TreasureLine line = ListLines.Find(t=>t.Target == map.CurrentTag && t.Begin == lastEvent.TargetTag);
				if(line != null)
				{
					GamerItem.transform.parent = line.transThumb;
					GamerItem.RenewDirection(line.Direction, line.transTarget.transform);
					TreasuremapEventHistory e = map.EventList.FindLast(t=>t.IsPath && t.TargetTag == map.CurrentTag);
					if(e != null)
					{
						line.RenewPathData(e.Date,map.NodeCompleteDate);
					}
				}
			}
		}

		renewEvent(map.CurrentNodeList);
	}

	void renewEvent(List<TreasureMapNode> nodeList)
	{
		if(nodeList == null || nodeList.Count == 0)
			return;
		for(int i = 0;i < ListLines.Count;i++)
		{
			TreasureLine line = ListLines.Get(i);
			if(line == null)
				continue;
			// A line counts as on the route when its Target comes right after its Begin in the
			// node list (index difference of exactly 1).
			int startIndex = nodeList.FindIndex(t=>t.Tag == line.Begin);
			int endIndex = nodeList.FindIndex(t=>t.Tag == line.Target);
			bool isInPath = (endIndex - startIndex == 1);
			// Lines already flagged isInPath are skipped, so once set they are not updated here.
			if(line.isInPath) continue;

			line.RenewStatus(isInPath);
		}
	}

	void renewListenter(System.DateTime nodeTime)
	{
		// Whole seconds until the node completes; a due or past time triggers the event query at
		// once.
		int sec = (int)TimeHelper.GetRemainTime(nodeTime);
		if(sec > 0)
		{
			TimerManager.AddTimeOutDo(sec, _refreshEvent);
		}
		else
		{
			_refreshEvent();
		}
	}

	void _refreshEvent()
	{
		mapController.QueryTreasureEvent();
	}

	void _renewPoint(string curTag)
	{
		for(int i = 0;i < ListPoints.Count;i++)
		{
			ListPoints.Get(i).RenewStatus(curTag);
		}
	}

	public TreasureMapBoat GamerItem
	{
		get
		{
			if(_gamerItem == null)
			{
				// The boat is created under this map on first use.
				_gamerItem = UnityHelper.CreateContent<TreasureMapBoat>(this, "UI/Components/Treasure/TreasureMapBoat", transform);
			}
			return _gamerItem;
		}
	}
}
