/*
 * Drives the map view of a zone. On entry it fills in a quest's zone number, shows a subtitle
 * popup and stores a guide flag. While the player is in the zone it lets followers speak, places
 * the lead unit and keeps the town and guild markers laid out. It also switches the airship on and
 * off, reacts to how near the lead unit is to marks, NPCs and the transport, lifts fog and tracks
 * a saved boss state per zone. RefreshNPCList rebuilds the zone's NPCs by reusing objects from the
 * last pass. NPCs that dropped out since then play their end dramas before they go away. Most
 * checks act on FirstUnit, and shared lists such as TownPointList, GuildPointList, MapNPCList and
 * UnitList hold state from one call to the next.
 */
using Destiny;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;


public partial class ZoneContent : MonoBehaviour
{
    /// <summary>
    /// Does all its work at once and then yields a single frame. A quest linked to the current zone
    /// through MinQuestHidden that has no zone number yet takes the next zone's number. If the next
    /// zone has an entry subtitle, that subtitle is shown.
    /// </summary>
    IEnumerator OnEnterNewZone()
    {
        var nextZone = MapHelper.GetNextZone(this._controller.ZoneID);

        var curZone = MapHelper.GetZone(this._controller.ZoneID);

        var curQuest = QuestHelper.GetQuest(curZone.MinQuestHidden);

        if (curQuest != null && nextZone != null)
        {
            // Only an empty ZoneNumber is filled, so a number already set is kept. The footer is
            // rebuilt straight after the change, and every listener is then told the quest list
            // changed.
            if (string.IsNullOrEmpty(curQuest.ZoneNumber))
            {
                curQuest.ZoneNumber = nextZone.ZoneNumber;
                curQuest.FooterString = curQuest.GetFooter();

                ClientNotifier.GetInstance().NotifyAll(GameLogType.QuestListRefreshed_Client);
            }
        }

        if (nextZone != null)
        {
            if (nextZone.EnterSubTitle != null)
            {
                // The handler gets its parameters as a dictionary keyed "SubTitle" before
                // _Display, then is parented under the UI root. If Create yields something that
                // isn't an NPCHandler, the cast gives null and no popup appears.
                var handler = NPCHandler.Create() as NPCHandler;

                if (handler != null)
                {
                    var dic = new Dictionary<string, object>();

                    dic["SubTitle"] = nextZone.EnterSubTitle;

                    handler._SetParam(dic);

                    handler._Display();

                    UIHelper.AddToUIRoot(handler.transform);
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Does the same quest update as OnEnterNewZone, but only when a next zone exists. It also
    /// stores the next zone's map guide flag, or refreshes guide quests after a half-second wait,
    /// depending on which zones have entry subtitles.
    /// </summary>
    IEnumerator OnFirstEnterNewZone()
    {
        var nextZone = MapHelper.GetNextZone(this._controller.ZoneID);
        if (nextZone != null)
        {
            var curZone = MapHelper.GetZone(this._controller.ZoneID);

            var curQuest = QuestHelper.GetQuest(curZone.MinQuestHidden);

            if (curQuest != null)
            {
                if (string.IsNullOrEmpty(curQuest.ZoneNumber))
                {
                    curQuest.ZoneNumber = nextZone.ZoneNumber;

                    curQuest.FooterString = curQuest.GetFooter();
                    ClientNotifier.GetInstance().NotifyAll(GameLogType.QuestListRefreshed_Client);
                }
            }
            if (nextZone.EnterSubTitle != null)
            {
                var subtitleHandler = NPCHandler.Create() as NPCHandler;

                if (subtitleHandler != null)
                {
                    var dic = new Dictionary<string, object>();
                    dic["SubTitle"] = nextZone.EnterSubTitle;

                    subtitleHandler._SetParam(dic);

                    subtitleHandler._Display();

                    UIHelper.AddToUIRoot(subtitleHandler.transform);
                }

                // Only an exactly empty string skips this; a null flag counts as set. The flag is
                // saved only on this subtitle path.
                if (nextZone.MapGuideFlag != string.Empty)
                {
                    @Debug.LogError("!!!");
                    // The storage key joins gamer and zone, e.g. gamer "A7" in zone 3 gives
                    // "A7:3", so each player keeps a flag per zone.
                    LocalStorage.Save<string>(LocalStorageType.ZoneFlag, nextZone.MapGuideFlag, string.Format("{0}:{1}", LocalCache.Gamer.GamerID, this._controller.ZoneID));
                    // Ends the coroutine here, so the trailing one-frame yield is skipped.
                    yield break;
                }
            }
            else
            {
                var nextZoneId = 0;

                if (!string.IsNullOrEmpty(nextZone.NextZone))
                {
                    // If parsing fails, TryParse leaves nextZoneId at 0 and the lookup runs with
                    // 0; a null source skips the whole branch.
                    int.TryParse(nextZone.NextZone, out nextZoneId);

                    var nextNextZone = SourceCache<ZoneSource>.GetSource(nextZoneId);

                    if (nextNextZone != null)
                    {
                        if (nextNextZone.EnterSubTitle != null)
                        {
                            // The guide refresh is delayed half a second and happens only when the
                            // zone after the next one has an entry subtitle.
                            yield return new WaitForSeconds(0.5f);
                            DirectionManager.RefreshGuideQuestWhenChangeZone();
                        }
                        else
                        {
                            if (nextZone.MapGuideFlag != string.Empty)
                            {
                                @Debug.LogError("!!!");
                                LocalStorage.Save<string>(LocalStorageType.ZoneFlag, nextZone.MapGuideFlag, string.Format("{0}:{1}", LocalCache.Gamer.GamerID, this._controller.ZoneID));
                                yield break;
                            }
                        }
                    }
                }
            }
        }

        yield return null;
    }
    #region Follower Talk

    /// <summary>
    /// Lets at most one follower speak per call. The scan goes through UnitList in order and stops
    /// at the first unit that has a follower source and an eligible talk while no dialog or window
    /// is open. The early returns skip the FollowerBubbleTime reset at the end; every other path
    /// resets it, whether or not a talk was sent.
    /// </summary>
    void OnFollowerRandomTalk()
	{
        if (UnitList == null)
        {
            return;
        }
        if (IsAirPlaneDisplay)
        {
            return;
        }
        for (int i = 0; i < UnitList.Count; i++)
        {
            if (UnitList[i].FollowerID == 0)
            {
                continue;
            }
            var source = SourceCache<FollowerSource>.GetSource(UnitList[i].FollowerID);

            if (source == null)
            {
                continue;
            }

            // The predicate decides which talks are eligible, and LinqHelper.Random picks among
            // them. A null result means none qualified.
            var talk = LinqHelper.Random<FollowerTalk>(source.TalkList, delegate(FollowerTalk item)
            {
                if (item == null)
                {
                    return false;
                }
                // Normal talks pass a random roll only when Range(0,10000) gives 0 to 20, which is
                // 21 chances in 10000, about 0.21%. Forced talks skip the roll but are blocked
                // while a force-expression quest exists.
                if (!item.NeedForceTalk)
                {
                    if (UnityEngine.Random.Range(0, 10000) > 20)
                    {
                        return false;
                    }
                }
                else if (QuestHelper.HasForceExpressionQuest())
                {
                    return false;
                }
                // For the accept requirements, a quest that is held or already ended is enough.
                // The complete requirements below need the quest to be rewarded.
                if (item.RequireAcceptQuestHidden > 0 && !QuestHelper.HasQuestOrEnded(item.RequireAcceptQuestHidden))
                {
                    return false;
                }
                if (item.RequireAcceptQuestVisible > 0 && !QuestHelper.HasQuestOrEnded(item.RequireAcceptQuestVisible))
                {
                    return false;
                }
                if (item.RequireCompleteQuestHidden > 0 && !QuestHelper.HasRewardedQuest(item.RequireCompleteQuestHidden))
                {
                    return false;
                }
                if (item.RequireCompleteQuestVisible > 0 && !QuestHelper.HasRewardedQuest(item.RequireCompleteQuestVisible))
                {
                    return false;
                }

                // Each of the two listed Activate values needs BiographyID strictly above its own
                // threshold. For example, 21021 fails the first case and 21022 passes; any other
                // value adds no check.
                switch (item.Activate)
                {
                    case FollowerTalkActivate.光明祭坛:
                        if (LocalCache.Gamer.BiographyID <= 21021)
                        {
                            return false;
                        }
                        break;
                    case FollowerTalkActivate.黑暗祭坛:
                        if (LocalCache.Gamer.BiographyID <= 21041)
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }

                return true;
            });
            if (talk == null)
            {
                continue;
            }

            // This test doesn't depend on the unit. Once it holds, no unit speaks this call, yet
            // the bubble timer still resets.
            if (IsInDialog || WindowManager.HasOpenedWindow)
            {
                continue;
            }

            List<AreaNPCDrama> dramaList = new List<AreaNPCDrama>();

            //气泡话发送

            dramaList.AddRange(
                this.GetDramaFromText((i + 1) + "#" + talk.Talk
                    , 0));

            dramaList.ForEach(delegate(AreaNPCDrama item)
            {
            });

            TryDoDrama(dramaList);

            // Stops after the first talk sent, so only one follower bubbles per call.
            break;
        }

        LocalCache.FollowerBubbleTime = 0.0f;
    }
    #endregion

    #region Unit Action

    /// <summary>
    /// Builds a map unit from the preloaded MapUnit prefab. It sets the unit's agent flag, leader,
    /// mob and depth, and scales it to 0.7 under _unitParent. A model for the mob is attached as a
    /// child, and the unit is added to UnitList so follower talk can find it.
    /// </summary>
    MapUnit CreateUnit(int mobID, int depth, MapUnit front, bool hasAgent = false)
	{
        var unit = PreLoadControl.Instance.GetUI("UI/Components/Map/MapUnit").GetComponent<MapUnit>();
        unit.playerAgent.enabled = hasAgent;
        unit.FrontUnit = front;
        unit.MobID = mobID;
        unit.Depth = depth;
        unit.name = "MapUnit_" + mobID;
        unit.transform.parent = _unitParent.transform;
        unit.transform.localPosition = Vector3.zero;
        unit.transform.localRotation = Quaternion.identity;
        unit.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        if (front != null)
        {
            // World position is set after the local reset, so a follower starts one world unit
            // behind its front unit, against that unit's facing.
            unit.transform.position = front.transform.position + front.transform.forward * (-1f);
        }
            

        var hero = LocalCache.Gamer.HeroList.Find(delegate (Hero a)
        {
            if(a.Data == null)
            {
                return false;
            }
            return a.Data.MobID == mobID;
        });

        GameObject model;
        // The fashion comes from the player's hero with the same MobID. With no such hero, or one
        // whose Data is null, fashion 0 is used.
        var fashionID = hero!= null ? hero.FashionID : 0;

        model = ModelHelper.CreateModel(mobID, Vector3.zero, null, 0, fashionID);

        model.transform.parent = unit.transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;

        UnitList.Add(unit);

        return unit;
	}

	/// <summary>
	/// Stores only the lead unit as "x,z,yaw", e.g. "12.5,-3,90", keyed by "GamerID:ZoneID"; height
	/// is not saved. Nothing is written when FirstUnit is null.
	/// </summary>
	void SaveUnitPosition()
	{
        if (FirstUnit != null)
        {
            string value = FirstUnit.myTransform.position.x + ","
                + FirstUnit.myTransform.position.z + ","
                + FirstUnit.myTransform.localEulerAngles.y;
            LocalStorage.Save<string>(LocalStorageType.MapUnitPosition
                , value, LocalCache.Gamer.GamerID + ":" + _controller.ZoneID);
        }
	}



#endregion

#region Point List

    /// <summary>
    /// Lays out town marks for the current zone; firstEnterZone is passed through to each mark's
    /// SetTownData.
    /// </summary>
    public void RenewTownPointList(bool firstEnterZone = false)
	{
        var townList = MapHelper.GetTownList(_controller.ZoneID);

        _reshowPos(townList, firstEnterZone);
	}


    /// <summary>
    /// Sends the action to every pooled mark, including ones hidden by the last layout.
    /// </summary>
    public void RenewTownActions(int actionType, int id)
	{
        for(var i = 0;i < TownPointList.Count;i++)
        {
            TownPointList[i].DoTownAction(actionType, id);
        }
	}

	/// <summary>
	/// Packs the towns that have a position into pool slots from 0 up, and hides the slots left
	/// over. For example, 5 towns where 1 tag has no position, with a pool of 6, fill slots 0 to 3
	/// and hide 4 and 5. needListCount is read before the loop because the pool can grow while it
	/// runs.
	/// </summary>
	void _reshowPos(List<TownSource> townList, bool firstEnterZone = false)
	{
        var index = 0;
        var i = 0;
        var needListCount = TownPointList.Count;
        for (var count = townList.Count; i < count; i++)
		{
            var town = townList[i];

            var tag = town.MapPosTag;
			var pos = MapHelper.GetPosByTag(PointPositionList, tag);
			if (pos == null)
			{
				continue;
			}
            // index moves only for placed towns, so a town with no position doesn't leave a gap in
            // the pool.
            var point = _getCampaignPoint(index);
            

            point.SetMapPosition(pos);

            NGUITools.SetActive(TownPointList[index].gameObject, true);
            point.SetTownData(town, firstEnterZone);
            index++;
		}
        for (; index < needListCount; index++)
        {
            NGUITools.SetActive(TownPointList[index].gameObject, false);

        }
	}
    /// <summary>
    /// Returns the town mark at the given pool slot. The delegate is the factory handed to
    /// GetOrCreateNewComponent; it loads MapTownMark and resets its transform under
    /// _campaignPointParent.
    /// </summary>
    MapMark _getCampaignPoint(int index)
	{
		var point = TownPointList.GetOrCreateNewComponent<MapMark>(index, delegate 
		{
			var newGo = Instantiate(Resources.Load("UI/Components/Map/MapTownMark")) as GameObject;
            newGo.transform.parent = _campaignPointParent.transform;
            newGo.transform.localPosition = Vector3.zero;
            newGo.transform.localRotation = Quaternion.identity;
            newGo.transform.localScale = Vector3.one;
			var comp = newGo.GetComponent<MapMark>();

			return comp;
		});

		return point;
	}

    #endregion

#region Guild Point

    /// <summary>
    /// guildPointSimpleData must be set before the layout, because _reshowGuildPos searches it for
    /// each town.
    /// </summary>
    public void RenewGuildPointList(List<GuildPointSimpleDisplay> simpleData, bool firstEnterZone = false)
	{
        guildPointSimpleData = simpleData;
        var townList = MapHelper.GetTownList(_controller.ZoneID);
        _reshowGuildPos(townList, firstEnterZone);
	}

	/// <summary>
	/// Shows a guild marker for a town only when all four hold: the town is not null, it has a
	/// guild point source, guildPointSimpleData has an entry with that PointID, and its tag
	/// resolves to a position. Markers are packed from slot 0 and the rest are hidden, as in
	/// _reshowPos.
	/// </summary>
	void _reshowGuildPos(List<TownSource> townList, bool firstEnterZone = false)
	{
        var index = 0;
		var i = 0;
        for (var count = townList.Count; i < count; i++)
        {
            var town = townList[i];

            if (town == null)
            {
                continue;
            }

            var pointSource = MapHelper.GetGuildPointSource(town.TownID);

            if (pointSource == null)
            {
                continue;
            }

            var targetData = guildPointSimpleData.Find(delegate (GuildPointSimpleDisplay t)
            {
                return t.GuildPointID == pointSource.PointID;
            });

            if (targetData == null)
            {
                continue;
            }

            var tag = town.MapPosTag;
            var pos = MapHelper.GetPosByTag(PointPositionList, tag);
            if (pos == null)
            {
                continue;
            }
            var point = _getGuildPoint(index);


            point.SetMapPosition(pos);

            NGUITools.SetActive(GuildPointList[index].gameObject, true);
            point.SetPointData(targetData);
            index++;

		}
        for (; index < GuildPointList.Count; index++)
        {
            NGUITools.SetActive(GuildPointList[index].gameObject, false);
        }
	}

	/// <summary>
	/// Same pooling as _getCampaignPoint, with the GuildPoint prefab. It uses the same parent as
	/// the town marks, so both kinds sit in one layer.
	/// </summary>
	GuildPointItem _getGuildPoint(int index)
	{
		var point = GuildPointList.GetOrCreateNewComponent<GuildPointItem>(index, delegate 
		{
			var newGo = Instantiate(Resources.Load("UI/Components/Map/GuildPoint")) as GameObject;
			newGo.transform.parent = _campaignPointParent.transform;
			newGo.transform.localPosition = Vector3.zero;
			newGo.transform.localRotation = Quaternion.identity;
			newGo.transform.localScale = Vector3.one;
			var comp = newGo.GetComponent<GuildPointItem>();

			return comp;
		});

		return point;
	}
#endregion

#region Airplane

    /// <summary>
    /// Switches to the airship at once when the lead unit is over an obstacle. It switches back
    /// only after half a second with no obstacle, which stops flicker at edges. For example, over
    /// at 10.0 and off at 10.3 stays airborne; by 10.6 it lands.
    /// </summary>
    void CheckFlayState()
	{
        if (!_controller.EnableAirShip)
		{
			return;
		}

		if (FirstUnit == null)
		{
			return;
		}

		var isOverObstacle = _controller.CheckPointIsOverObstacle(FirstUnit.myTransform.position);


		if (isOverObstacle)
		{
			_changeAirPlane(true);
			// Each frame over an obstacle pushes the landing time forward again.
			lastChangeFlyTime = Time.timeSinceLevelLoad;
		}
		else
		{
			if (lastChangeFlyTime + 0.5f < Time.timeSinceLevelLoad)
			{
				_changeAirPlane(false);
			}
		}
	}
#endregion

    /// <summary>
    /// Pins the target's height to 0.001 before the lead unit moves; the caller's vector is a copy
    /// and stays as it was.
    /// </summary>
    public void MoveTo(Vector3 point)
    {
        point.y = 0.001f;
        if (FirstUnit != null)
        {
            FirstUnit.StartMove(point);
        }
    }

    /// <summary>
    /// Keeps the size in currentCameraSize and applies the same orthographic size to every camera
    /// in UCameras.
    /// </summary>
    public void ScaleTo(float scaleRate)
    {
        currentCameraSize = scaleRate;

        for (var i = 0;i < UCameras.Length;i++)
        {
            UCameras[i].orthographicSize = currentCameraSize;
        }
    }

    #region FirstUnit

    /// <summary>
    /// Reacts to the lead unit's distance from town marks, the transport and NPCs. It does nothing
    /// when there is no lead unit, or while the novice flow is open for a gamer who has an ID but
    /// hasn't been created yet.
    /// </summary>
    void CheckUnitNear()
    {
        if (null == FirstUnit)
		{
			return;
		}
		if (!string.IsNullOrEmpty(LocalCache.Gamer.GamerID) && NoviceManager.NoviceOpen && !LocalCache.Gamer.HasCreated)
		{
			return;
		}

		if (!FirstUnit.HasInitialized)
		{
			FirstUnit.HasInitialized = true;
		}

		// Marks use two radii. Inside NearDistance they turn on; beyond LeaveDistance they turn
		// off; between the two nothing changes. Inactive marks and any mark while the airship
		// shows are skipped.
		for (var i = 0; i < TownPointList.Count; i++)
		{
			var mark = TownPointList[i];
			if (null == mark)
			{
				continue;
			}
			if (!mark.IsActive)
			{
				continue;
			}

            var distance = Vector3.Distance(FirstUnit.myTransform.position, mark.BindTransform.transform.position);
			if (distance <= mark.NearDistance)
			{
				if (IsAirPlaneDisplay)
				{
					continue;
				}
				if (mark.TownSource != null)
				{
					// The building effect is turned on before the IsTownShow check, so a hidden
					// town still shows its effect without its mark's Near.
					_toggleTown(mark.TownSource.MapPosTag, true);
				}
				if (mark.TownSource != null && !MapHelper.IsTownShow(mark.TownSource))
				{
					continue;
				}
				mark.Near();
			}
			else if (distance > mark.LeaveDistance)
			{
				if (IsAirPlaneDisplay)
				{
					continue;
				}
				if (mark.TownSource != null)
				{
					_toggleTown(mark.TownSource.MapPosTag, false);
				}
				mark.Far();
			}
		}

		if (Transport != null)
		{
			// Loads zone ZoneID+1 once, when the unit first comes within 1 unit. TransEnable
			// re-arms only after the unit moves back out, so standing on it doesn't reload every
			// call.
			var offset = FirstUnit.myTransform.position - Transport.position;
			if (offset.magnitude < 1f)
			{
				if (TransEnable)
					LoadManager.LoadZoneMap(LocalCache.Gamer.ZoneID + 1);
				TransEnable = false;
			}
			else
			{
				TransEnable = true;
			}
		}

		// NPCs switch Near below 2 and Far above 3.5; between these distances they keep their
		// state.
		for (var i = 0; i < MapNPCList.Count; i++)
		{
            var distance = (MapNPCList[i].transform.position - FirstUnit.myTransform.position).magnitude;
			if (distance > 3.5f)
			{
				MapNPCList[i].Far();
			}
			else if (distance < 2f)
			{
				MapNPCList[i].Near();
			}
		}
	}
    #endregion

    /// <summary>
    /// Shows or hides the first building effect whose PosTag matches. SetActive is called only when
    /// the state differs; with no match, nothing happens.
    /// </summary>
    void _toggleTown(string posTag, bool isActive)
    {
        var i = 0;
        var count = BuildingEffectList.Count;
        MapBuildingEffect town = null;
        for (; i < count; ++i)
        {
            if (BuildingEffectList[i].PosTag == posTag)
            {
                town = BuildingEffectList[i];
                break;
            }
        }

        if (town != null && NGUITools.GetActive(town.gameObject) != isActive)
        {
            NGUITools.SetActive(town.gameObject, isActive);
        }
    }

    #region Fog

    /// <summary>
    /// Hides each fog whose UnlockCampaign quest is rewarded. Fog that is already hidden is never
    /// shown again here.
    /// </summary>
    public void CheckFogDisplay()
	{
        for (int i = 0, count = ListMapFogs.Count; i < count; i++)
		{
			if (QuestHelper.HasRewardedQuest(ListMapFogs[i].UnlockCampaign))
			{
				ListMapFogs[i].HideFog();
			}
		}
	}

	#endregion
    
    #region Boss
    /// <summary>
    /// Per-zone boss state, stored as "zone-state" pairs joined by "|", e.g. "3-1|4-2" gives {3:1,
    /// 4:2}. It is read from storage on first access and cached. The setter writes the whole map
    /// back, so callers change the cached dictionary and then assign it to itself to save it.
    /// </summary>
    Dictionary<int, int> ZoneBossStateDic
    {
        get {
            if (null == _ZoneBossState)
            {
                var allZoneCacheString = LocalStorage.Load<string>(LocalStorageType.ZoneBoss, LocalCache.Gamer.GamerID) as string;

                var zoneStateList = allZoneCacheString.SplitTrim("|").ToList();

                _ZoneBossState = zoneStateList.Select(delegate(string arg)
                    {
                        return arg.SplitTrim("-");
                    }).ToList().ToDictionary(delegate(string[] arg)
                    {
                        return arg[0].ToInt();
                    }, delegate(string[] arg)
                    {
                        return arg[1].ToInt();
                    });
            }
            return _ZoneBossState;
        }
        set {
            _ZoneBossState = value;

            var zoneStateString = string.Join("|", _ZoneBossState.Select(delegate(KeyValuePair<int, int> arg)
                {
                    return string.Format("{0}-{1}", arg.Key, arg.Value); }
                ).ToArray());

            LocalStorage.Save<string>(LocalStorageType.ZoneBoss, zoneStateString, LocalCache.Gamer.GamerID);
        }
    }

    /// <summary>
    /// States are 0 (not yet shown), 1 (shown) and 2 (hidden). A boss NPC present at 0 plays the
    /// show animation and moves to 1. No boss NPC at 1 plays the hide animation and moves to 2.
    /// State 2 is never changed here.
    /// </summary>
    void RefreshZoneBoss()
    {
        var bossNPC = MapNPCList.Find((e)=> e.NPCData != null && e.NPCData.IsShowAsBoss);

        if(bossNPC == null)
        {
            if(!ZoneBossStateDic.ContainsKey(_controller.ZoneID))
            {
                // A zone seen for the first time starts at 0, and the self-assignment saves the
                // new entry.
                ZoneBossStateDic.Set(_controller.ZoneID, 0);

                ZoneBossStateDic = ZoneBossStateDic;
            }

            if(ZoneBossStateDic[_controller.ZoneID] == 1)
            {
                StartCoroutine( PlayZoneBossAnimate(false));

                ZoneBossStateDic[_controller.ZoneID] = 2;
                ZoneBossStateDic = ZoneBossStateDic;
            }

            return;
        }

        if(!ZoneBossStateDic.ContainsKey(_controller.ZoneID))
        {
            ZoneBossStateDic.Set(_controller.ZoneID, 0);
            ZoneBossStateDic = ZoneBossStateDic;
        }

        if(ZoneBossStateDic[_controller.ZoneID] == 0)
        {
            StartCoroutine( PlayZoneBossAnimate(true));

            ZoneBossStateDic[_controller.ZoneID] = 1;
            ZoneBossStateDic = ZoneBossStateDic;
        }
	}

    /// <summary>
    /// Started by RefreshZoneBoss with true on the 0 to 1 step and false on the 1 to 2 step.
    /// </summary>
    public IEnumerator PlayZoneBossAnimate(bool isShow)
    {
        TownEntrance.TownEntranceAnimationItem item = null;

        switch (_controller.ZoneID)
        {
            default:
                yield break;
        }

        while(item == null)
        {
            yield return null;
        }

        if(isShow)
        {
            item.ShowBoss();
        }
        else
        {
            item.HideBoss();
        }
        yield break;
    }

    #endregion


    /// <summary>
    /// Places the next-zone transport, but only when the zone names a NextZonePos and its missions
    /// are complete. The transport object is created once and only moved on later calls;
    /// CheckUnitNear then watches its distance.
    /// </summary>
    public void RefreshNextZoneTransport()
    {
        var zone = SourceCache<ZoneSource>.GetSource(_controller.ZoneID);
        if(string.IsNullOrEmpty(zone.NextZonePos))
        {
            return;
        }
        if(!MapHelper.HasZoneMissionCompleted(_controller.ZoneID))
        {
            return;
        }
        var zonePos = MapHelper.GetPosByTag(PointPositionList, zone.NextZonePos);
        if(Transport == null)
        {
            Transport = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapTransport", 0.0f, 0.0f, 0.0f).transform;
        }
        Transport.position = zonePos.transform.position;
    }

    /// <summary>
    /// Created on first use and turned 180 degrees about Y. It is hidden elsewhere by moving it far
    /// off to x=1000, not by destroying it.
    /// </summary>
    public Transform NPCSelectEffect
    { get {
        if(_NPCSelectEffect == null)
        {
            _NPCSelectEffect = AssetBundleLoader.getInstance().CreateGameObject("Battle/Common/Effect/npc_choose", 0.0f, 0.0f, 0.0f).transform;
            _NPCSelectEffect.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        return _NPCSelectEffect;
    }
    }

    /// <summary>
    /// When the lead unit stands still, it turns to face the current NPC, or the current mark if
    /// there is no NPC. Nothing turns it while it runs.
    /// </summary>
    void UpdateActionNPCRotation()
    {
        if (FirstUnit == null)
        {
            return;
        }
        if (FirstUnit.IsRunning)
        {
            return;
        }
        if (CurrentActionNPC != null)
        {
            FirstUnit.Turning(CurrentActionNPC.transform.position);
        }
        else if (CurrentActionMark != null)
        {
            FirstUnit.Turning(CurrentActionMark.BindTransform.position);
        }
    }
    #region Battle NPC

    /// <summary>
    /// Rebuilds MapNPCList for the current zone and returns only the MapNPC objects created in this
    /// call. The flow is: filter NPC sources by zone and quest state, reuse existing objects with
    /// the same NPCID, and keep NPCs that dropped out since the last pass so they can play their
    /// end drama. Dramas start at once, and objects no longer needed are destroyed.
    /// </summary>
    public List<MapNPC> RefreshNPCList()
    {
        // For a gamer with an ID who hasn't been created yet, this returns an empty list and
        // leaves MapNPCList as it is.
        if(!LocalCache.Gamer.HasCreated && !string.IsNullOrEmpty(LocalCache.Gamer.GamerID))
        {
            return new List<MapNPC>();
        }
        var newChecked = new List<MapNPC>();

        List<NPCSource> npcList = SourceCache<NPCSource>.GetSourceList().Where(delegate(NPCSource a)
            {
                if (a.TownID > 0)
                {
                    return false;
                }
                if (a.ZoneID != _controller.ZoneID)
                {
                    return false;
                }
                if (a.SourceVersion < 0)
                {
                    return false;
                }
                if (string.IsNullOrEmpty(a.TagName))
                {
                    return false;
                }
                // A hidden-complete quest removes the NPC once it is rewarded, and a hidden-accept
                // quest removes it while held. A visible-accept quest must be held or rewarded.
                if (a.RequireCompleteQuestHidden > 0
                    && QuestHelper.HasRewardedQuest(a.RequireCompleteQuestHidden))
                {
                    return false;
                }
                if (a.RequireAcceptQuestHidden > 0
                    && QuestHelper.HasQuest(a.RequireAcceptQuestHidden))
                {
                    return false;
                }
                if (a.RequireAcceptQuestVisible > 0
                    && !QuestHelper.HasQuest(a.RequireAcceptQuestVisible)
                    && !QuestHelper.HasRewardedQuest(a.RequireAcceptQuestVisible))
                {
                    return false;
                }

                // Format is "quest:group", e.g. "1001:2" means objective group 2 of quest 1001.
                // The NPC disappears once that objective is complete; if the quest isn't held, the
                // NPC stays. Text that isn't in this form makes int.Parse throw.
                if (!string.IsNullOrEmpty(a.RequireCompleteObjectiveHidden))
                {
                    var param = a.RequireCompleteObjectiveHidden.SplitTrim(":");

                    var questHidden = int.Parse(param[0]);
                    var group = int.Parse(param[1]);

                    var quest = QuestHelper.GetQuest(questHidden);

                    if (quest != null)
                    {
                        // Finds the objective definition by group, then the progress entry whose
                        // Code equals that definition's GetCode.
                        var objData = quest.Data.ObjectiveList.Find(delegate (Objective o)
                        {
                            return o.Group == group;
                        });

                        var obj = objData != null ? quest.ObjectiveList.Find(delegate(ProgressObjective o)
                            {
                                return o.Code == objData.GetCode();
                            }) : null;

                        if (obj != null && obj.IsComplete)
                        {
                            return false;
                        }
                    }
                }

                // Same "quest:group" format. The NPC needs the quest to be rewarded or held, and a
                // held quest must have that objective complete. When this field is set,
                // RequireCompleteQuestVisible is not checked.
                if (!string.IsNullOrEmpty(a.RequireCompleteQuestObjectiveShow))
                {
                    var param = a.RequireCompleteQuestObjectiveShow.SplitTrim(":");

                    var questShow = int.Parse(param[0]);
                    var group = int.Parse(param[1]);

                    var completed = QuestHelper.HasRewardedQuest(questShow);
                    var quest = QuestHelper.GetQuest(questShow);

                    if (!completed && quest == null)
                    {
                        return false;
                    }

                    if (quest != null)
                    {
                        var objData = quest.Data.ObjectiveList.Find(delegate (Objective o)
                            {
                                return o.Group == group;
                            });

                        var obj = objData != null ? quest.ObjectiveList.Find(delegate(ProgressObjective o)
                            {
                                return o.Code == objData.GetCode();
                            }) : null;

                        if (obj != null && !obj.IsComplete)
                        {
                            return false;
                        }
                    }
                }
                else if (a.RequireCompleteQuestVisible > 0
                    && !QuestHelper.HasRewardedQuest(a.RequireCompleteQuestVisible))
                {
                    return false;
                }

                return true;
            }).ToList();

        List<NPCSource> LastNPCs = new List<NPCSource>();

        // Keeps only the IDs recorded last time that no longer pass the filter, i.e. the NPCs
        // leaving. IDs whose source can't be found are dropped.
        if(_LastNPCList.ContainsKey(ZoneController.Instance.ZoneID))
        {
            var NPCIDList = _LastNPCList[ZoneController.Instance.ZoneID].ToList();
            NPCIDList.RemoveAll(delegate(int a)
                {
                    return npcList.Has(delegate(NPCSource b)
                        {
                            return b.NPCID == a;
                        });
                });

            LastNPCs = NPCIDList.Select(SourceCache<NPCSource>.GetSource).ToList();

            LastNPCs.RemoveAll(delegate(NPCSource a)
                {
                    return a == null;
                });
        }

        var GuideList = DirectionManager.GetGuideList();//check all the node with quest exclamation mark and droped npc

        var LastMapNPCList = MapNPCList.ToList();//get the current map npc list as old loder

        MapNPCList = new List<MapNPC>();//create a new list to save the new load list

        var totalDrama = new List<AreaNPCDrama>();//to save the dramatee for keeping the correct drama qeue

        //foreach current npc set to maparea loader
        for (var i = 0; i < npcList.Count; i++)
        {
            var npc = npcList[i];

            // Reuses the old object for this NPCID. Only new objects get their start drama and go
            // into the returned list, so staying NPCs don't replay it.
            var mapnpc = LastMapNPCList.Find(delegate (MapNPC a)
            {
                return a.NPCID == npc.NPCID;
            });

            if (mapnpc == null)
            {
                mapnpc = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNPC").GetComponent<MapNPC>();

                newChecked.Add(mapnpc);

                totalDrama.AddRange(npc.StartDramaList);
            }
            else
            {
                LastMapNPCList.Remove(mapnpc);//remove the old ones left for delete the last left ones
            }

            mapnpc.SetData(npc.NPCID);
            mapnpc._ZoneContent = this;

            MapNPCList.Add(mapnpc);

            mapnpc.ToggleGuide(GuideList.Has(delegate(QuestGuide g)
                {
                    return g.NPCID == npc.NPCID;
                }));
        }

        // Recorded before the departing NPCs are added, so they are not treated as leaving again
        // on the next pass.
        _LastNPCList[ZoneController.Instance.ZoneID] = MapNPCList.Select(delegate(MapNPC a)
            {
                return a.NPCID;
            }).ToList();


        // Each departing NPC is kept or recreated with its guide off. It then queues its
        // EndDramaList and a KillUnit drama with its NPCID as Param1, in that order.
        for (var i = 0; i < LastNPCs.Count; i++)
        {
            var npc = LastNPCs[i];

            var mapnpc = LastMapNPCList.Find(delegate (MapNPC a)
            {
                return a.NPCID == npc.NPCID;
            });

            if (mapnpc == null)
            {
                mapnpc = Destiny.Framework.AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Map/MapNPC").GetComponent<MapNPC>();
            }
            else
            {
                LastMapNPCList.Remove(mapnpc);
            }

            mapnpc.SetData(npc.NPCID);
            mapnpc._ZoneContent = this;
            MapNPCList.Add(mapnpc);


            mapnpc.ToggleGuide(false);

            totalDrama.AddRange(npc.EndDramaList);

            totalDrama.Add(new AreaNPCDrama()
                {
                    DramaType = AreaDramaType.KillUnit,
                    Param1 = npc.NPCID.ToString()
                });
        }

        // Start dramas of new NPCs come before the departure dramas, because they were added
        // first.
        TryDoDrama(totalDrama);//start all the drama

        // Whatever is left was neither kept nor departing. If the selected NPC is among these, the
        // selection is cleared and the effect parked out of view before the object is destroyed.
        for (var i = 0; i < LastMapNPCList.Count; i++)
        {
            if (CurrentActionNPC == LastMapNPCList[i])
            {
                CurrentActionNPC = null;
                NPCSelectEffect.position = new Vector3(1000, 0, 0);
            }
            Destroy(LastMapNPCList[i].gameObject);//remove the no need npc
        }

        // Runs after the rebuild because the boss check searches the new MapNPCList.
        RefreshZoneBoss();

        return newChecked;
	}
    #endregion

}
