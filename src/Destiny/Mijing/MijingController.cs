/*
 * Runs the Mijing scene. Start loads config sources into the shared MijingCache singleton and
 * builds the local gamer's current room: map, ornaments, event objects and player units. Update
 * then drives a state machine: LoadResource, then Enter, then Control, while a room change goes
 * Black, then White, then back to Enter. Most data lives in MijingCache: tag-keyed dictionaries of
 * events, unit configs and spawned GameObjects, per-gamer lists of player controllers, and queues
 * that UpdateUnit drains one entry per frame. Observer methods bound through ClientNotifier react
 * to server events and refresh UIContent panels, and the public methods send player actions to the
 * server.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Destiny.Mijing
{
	/// <summary>
	/// The component survives scene loads through DontDestroyOnLoad in CreateMijing and records
	/// itself as MijingCache.MijingPrefab, which becomes the parent of the ornament container.
	/// </summary>
	public class MijingController : MonoBehaviour
	{
		/// <summary>
		/// Neither camera is used directly here; CreateMijing copies both into MijingCache so other
		/// components can reach them.
		/// </summary>
		public Camera uiCamera;
		public Camera nguiCamera;

		/// <summary>
		/// Panel root for every UI reaction in the observers; LoadUI initializes it only when
		/// MijingInfo is present.
		/// </summary>
		public MijingUIContent UIContent;

		/// <summary>
		/// Chooses which handler Update calls each frame; transitions also reset justChangeState so
		/// the next handler runs its one-time entry work.
		/// </summary>
		SecretLandState state;
		/// <summary>
		/// CreateMijing sets this to None and nothing in this class assigns it afterwards;
		/// LoadResource moves on once it holds the enum's zero value.
		/// </summary>
		LoadResourceState loadState;
		/// <summary>
		/// 创建装饰
		/// </summary>
		GameObject ornamentContainer;

		/// <summary>
		/// Ornaments spawned for the current room; CreateOrnament creates the list lazily and
		/// DeleteItem destroys and clears them before a room is rebuilt.
		/// </summary>
		List<GameObject> listOrnament;

		/// <summary>
		/// False means the current state's entry block has not run yet; BlackScreen, WhiteScreen
		/// and GetTouch set it true after their first frame, and every state switch sets it back to
		/// false.
		/// </summary>
		bool justChangeState;
		/// <summary>
		/// Seconds accumulated during the Black phase; BlackScreen resets it on entry and again
		/// when it hands over to White.
		/// </summary>
		private float curTime;

		/// <summary>
		/// Room to build once the fade finishes; OnMiJingEnterRoom and OnMiJingDetailQuery set it,
		/// and NeedChangeMap reads it.
		/// </summary>
		int toRoomID;

		/// <summary>
		/// Set by PickCard right after a request is sent so repeated taps send nothing; pick
		/// success, history renewal or one of the listed failure codes clears it.
		/// </summary>
		private bool cardLock;

		//通用组件方法

		void Start()
		{
			CreateMijing();
		}

		/// <summary>
		/// Setting HasDoneStart stops Update from calling this again; Update re-runs it on any
		/// frame where the flag has been cleared, which re-runs CheckMiJingStatus.
		/// </summary>
		private void Reset()
		{
			MijingCache.Instance.HasDoneStart = true;
			NavMeshAgentExtend.UseNavMesh = true;
			this.CheckMiJingStatus();
		}

		/// <summary>
		/// 创建密境
		/// </summary>
		void CreateMijing()
		{
			// The order below matters: sources must be loaded before GetSource, MSource must be
			// set before init, and LoadInOnStep must run before LoadUI because LoadUI reads the
			// CurRoom that ChangeMap sets.
			LocalCache.BattleMode = BattleModeEnum.Normal;

			SourceLoader.LoadSources(false, false);
			MijingCache.Instance.MSource = SourceCache<MiJingSource>.GetSource(MijingCache.Instance.MijingID);
			MijingCache.Instance.init();

			MijingCache.Instance.MijingPrefab = gameObject;
			GameObject.DontDestroyOnLoad(gameObject);
			MijingUIContainer.Instance.Init();
			// CameraFollow is taken from the main camera's components, so Enter needs that camera
			// to carry a MijingCameraFollow.
			MijingCache.Instance.MainCamera = Camera.main;
			MijingCache.Instance.UICamera = uiCamera;
			MijingCache.Instance.CameraFollow = MijingCache.Instance.MainCamera.GetComponent<MijingCameraFollow>();
			MijingCache.Instance.NGUICamera = nguiCamera;
			MijingUIItemPanel.NeedUpdate = true;
			state = SecretLandState.LoadResource;
			loadState = LoadResourceState.None;
			justChangeState = false;
			// Builds the room and units at once, so the LoadResource and Enter states only have to
			// wait for the local unit to exist.
			LoadInOnStep();

			LoadUI();

			LoadMiniMap();
			// Reset runs after LoadUI because CheckMiJingStatus may open result or card panels on
			// the UIContent that LoadUI initialized.
			Reset();
			LoadManager.SetProgress(100);
			// Registers the Observer-tagged methods below; OnDestroy unbinds them.
			ClientNotifier.GetInstance().Bind(this);

			// A MusicID greater than zero starts that track; zero or a negative value pauses the
			// unique music instead.
			if (MijingCache.Instance.MSource.MusicID > 0)
			{
				SoundManager.Instance.PlayMusicUnique(MijingCache.Instance.MSource.MusicID, true, false);
			}
			else
			{
				SoundManager.Instance.PauseMusicByUnique();
			}
		}

		private void RefreshWholeMijing()
		{
		}

		// Update is called once per frame
		void Update()
		{
			// While leaving, the frame is skipped entirely: no state handling and no queue
			// draining.
			if (MijingCache.Instance.Leaving)
			{
				return;
			}
			// A null hero-HP list acts as a readiness gate; nothing runs, not even the Reset
			// check, until the cache has created it.
			if (MijingCache.Instance.ListGamerHeroHpChange == null)
			{
				return;
			}

			if (!MijingCache.Instance.HasDoneStart)
			{
				Reset();
			}

			// Only the Black state takes several frames; LoadResource, Enter and White normally
			// finish or hand over within a frame or wait on a condition.
			switch (state)
			{
				case SecretLandState.LoadResource:
					LoadResource();
					break;
				case SecretLandState.Enter:
					Enter();
					break;
				case SecretLandState.Control:
					GetTouch();
					break;
				case SecretLandState.Black:
					BlackScreen();
					break;
				case SecretLandState.White:
					WhiteScreen();
					break;
			}

			// Queue draining runs after the state handler on every frame, in every state.
			UpdateUnit();
		}

		/// <summary>
		/// 生成玩家位置
		/// </summary>
		void LoadInOnStep()
		{
			// With no info or no rooms, nothing is built and Enter keeps waiting because no player
			// unit exists.
			if (MijingCache.Instance.MijingInfo == null || MijingCache.Instance.MijingInfo.RoomList.Count == 0)
			{
				return;
			}

			MiJingGamer member = MijingHelper.GetMember(MijingCache.Instance.MijingInfo, LocalCache.Gamer.GamerID.ToString());
			if (member != null)
			{
				int roomid = member.RoomID;
				// ChangeMap must come first: CreateOrnament, CreatePlayer and CreateEvent all read
				// the MMapSource, CurRoom and DictTagToUnitConfig it sets.
				this.ChangeMap(roomid);
				this.CreateOrnament();
				this.CreatePlayer();
				// An empty door tag leaves EnterMapPos at the map's StartPos that ChangeMap
				// assigned.
				this.CreateEvent(string.Empty);
				// ChangeMap left the new map inactive; it is shown only after its contents exist.
				MijingCache.Instance.CurGoMap.SetActive(true);
			}
		}

		/// <summary>
		/// 生成玩家
		/// </summary>
		void CreatePlayer()
		{
			// If the local gamer is flagged as left, Exit is called and the loop stops, so members
			// later in the list get no units; other departed members are just skipped.
			List<MiJingGamer> list_member = MijingCache.Instance.MijingInfo.GamerList;
			for (int i = 0, length = list_member.Count; i < length; i++)
			{
				MiJingGamer member = list_member[i];
				if (member.HasLeft == true)
				{
					if (member.GamerID.ToString() == LocalCache.Gamer.GamerID)
					{
						this.Exit();
						return;
					}
					continue;
				}                
				AddUnit(member);
				MijingUnitHelper.ChangeFormationDest(member.GamerID.ToString());
				if (member.GamerID.ToString() == LocalCache.Gamer.GamerID)
				{
					// The move request carries X and Y after AddUnit has overwritten them with the
					// resolved spawn position, so the server receives where the unit was actually
					// placed.
					ClientHelper.SendRequest(this, GameRequestType.MiJingMove, MijingCache.Instance.MijingInfo.UniqueID, member.X, member.Y);
				}
			}
		}

		/// <summary>
		/// Spawns one unit for a gamer, using only the first hero in HeroList, and files its
		/// controller under the gamer ID.
		/// </summary>
		private void AddUnit(MiJingGamer gamer)
		{
			if (gamer == null)
			{
				return;
			}

			string gamerID = gamer.GamerID.ToString();

			// Position priority: for the local gamer, LastPos when both MonsterTag and LastPos are
			// set; otherwise stored X and Y when both are non-zero; otherwise the map's StartPos.
			// For example X=12, Y=30 gives "12|30|0|1", while X=12, Y=0 falls back to StartPos.
			string pos = MijingCache.Instance.MMapSource.StartPos;
			if (gamer.GamerID.ToString() == LocalCache.Gamer.GamerID)
			{
				if (string.IsNullOrEmpty(MijingCache.Instance.MonsterTag) == false && string.IsNullOrEmpty(MijingCache.Instance.LastPos) == false)
				{
					pos = MijingCache.Instance.LastPos;
				}
				else if ((gamer.X != 0d) && (gamer.Y != 0d))
				{
					pos = string.Format("{0}|{1}|0|1", gamer.X, gamer.Y);
				}
			}
			else if ((gamer.X != 0d) && (gamer.Y != 0d))
			{
				pos = string.Format("{0}|{1}|0|1", gamer.X, gamer.Y);
			}


			TransformData transformData = MijingHelper.GetPosition(pos);

			// The stored coordinates are rewritten from the resolved position, truncated toward
			// zero, with world z going into Y; 12.8 and 30.4 become 12 and 30.
			gamer.X = (int)transformData.Position.x;
			gamer.Y = (int)transformData.Position.z;

			if (gamer.HeroList == null)
			{
				return;
			}
			int heroCount = gamer.HeroList.Count;
			if (heroCount > 0)
			{
				HPHero heroInfo = gamer.HeroList[0];
				if (heroInfo == null)
				{
					return;
				}
				// The fashion ID stays 0 when HeroDisplayList has no entry for the first hero.
				HeroDisplay heroDisplay = gamer.HeroDisplayList.Find(a => a.HeroID == heroInfo.HeroID);
				int fashionID = 0;
				if (heroDisplay != null)
				{
					fashionID = heroDisplay.FashionID;
				}
				HeroSource heroSource = SourceCache<HeroSource>.GetSource(heroInfo.HeroID);
				GameObject playerGameObjcet = MijingUnitFactory.CreateUnit(heroSource.MobID.ToString(), -1, transformData.Position, transformData.EulerAngles, transformData.Scale, fashionID);
				if (playerGameObjcet == null)
				{
					return;
				}
				MijingPlayerController player = playerGameObjcet.GetComponent<MijingPlayerController>();
				if (player == null)
				{
					return;
				}
				player.SetData(gamerID, heroInfo);
				// The per-gamer list is what Enter, NeedChangeMap and the HP handlers read; Enter
				// takes element 0 as the camera target.
				CollectionHelper.Add(MijingCache.Instance.DictGamerIDToListUnits, gamerID, player, false);

				// Units of gamers in other rooms are created but kept inactive, so later room
				// events only need to toggle their visibility.
				if (gamer.RoomID != MijingCache.Instance.CurRoom.RoomID)
				{
					player.gameObject.SetActive(false);
				}
			}
		}

		void ChangeMap(int mapid)
		{
			// Both the map source and the room's event source are looked up by the same ID.
			MijingCache.Instance.MMapSource = SourceCache<MijingMapSource>.GetSource(mapid);//地图资源，searchmode
			MijingCache.Instance.MRoomSource = SourceCache<MiJingRoomSource>.GetSource(mapid); ;//事件配置资源
			if (MijingCache.Instance.CurGoMap != null)
			{
				// The previous map is destroyed before the new one is created, so only one room
				// map exists at a time.
				GameObject.Destroy(MijingCache.Instance.CurGoMap);
			}

			MijingCache.Instance.CurGoMap = MijingMapFactory.CreateMap(MijingCache.Instance.MMapSource.MapPath);
			Vector3 mapPos = MijingHelper.GetVecByString(MijingCache.Instance.MMapSource.MapPos);
			MijingCache.Instance.CurGoMap.transform.position = mapPos;
			MijingCache.Instance.CurGoMap.SetActive(false);
			// CurRoom is null when RoomList has no room with this ID. ToDictionary throws if two
			// units in the map config share a tag.
			MijingCache.Instance.MapBoundary = MijingHelper.ChangeStringToVector4(MijingCache.Instance.MMapSource.Boundary);
			MijingCache.Instance.CurRoom = MijingCache.Instance.MijingInfo.RoomList.Find(a => a.RoomID == mapid);
			MijingCache.Instance.DictTagToUnitConfig = MijingCache.Instance.MMapSource.UnitList.ToDictionary(a => a.Tag, b => b);
			// The default arrival point; CreateDoorByData replaces it when the arrival door's tag
			// matches.
			MijingCache.Instance.EnterMapPos = MijingCache.Instance.MMapSource.StartPos;
		}

		/// <summary>
		/// 生成装饰
		/// </summary>
		void CreateOrnament()
		{
			// The container is created once and reused across rooms; only its children are
			// destroyed by DeleteItem.
			if (ornamentContainer == null)
			{
				ornamentContainer = new GameObject("Ornament");
			}
			ornamentContainer.transform.parent = MijingCache.Instance.MijingPrefab.transform;
			if (listOrnament == null)
			{
				listOrnament = new List<GameObject>();
			}
			for (int i = 0, length = MijingCache.Instance.MMapSource.OrnamentList.Count; i < length; i++)
			{
				MijingOrnamentConfig ctrl = MijingCache.Instance.MMapSource.OrnamentList[i];
				// A positive Percent is a spawn chance out of 100: with Percent 30, a roll of 45.2
				// skips the ornament and a roll of 12 spawns it. A Percent of zero or less
				// bypasses the roll, so the ornament always spawns.
				if (ctrl.Percent > 0f)
				{
					float randam = UnityEngine.Random.Range(0f, 100f);
					if (randam > ctrl.Percent)
					{
						continue;
					}
				}
				Vector3 position = MijingHelper.GetVecByString(ctrl.Position);
				Vector3 rotation = MijingHelper.GetVecByString(ctrl.Rotation);
				Vector3 scale = MijingHelper.GetVecByString(ctrl.Scale);
				GameObject part = MijingUnitFactory.CreateOrnament(ctrl.Path, position, rotation, scale, ornamentContainer.transform);
				// Only ornaments the factory actually created are tracked, so DeleteItem never
				// meets a null from a failed creation.
				if (part != null)
				{
					part.name = ctrl.Name;
					listOrnament.Add(part);
				}
			}
		}

		/// <summary>
		/// 生成触发物
		/// </summary>
		/// <param name="doorTag"></param>
		void CreateEvent(string doorTag)
		{
			// The keys are copied first because CreateMonsterByData can remove entries from
			// DictTagToEvent, and changing a Dictionary while enumerating it throws.
			List<string> keys = MijingCache.Instance.DictTagToEvent.Keys.ToList<string>();
			foreach (string key in keys)
			{
				IMiJingEvent item = MijingCache.Instance.DictTagToEvent[key];
				// Events belonging to other rooms are ignored; they are built when the player
				// enters that room.
				if (item.RoomID != MijingCache.Instance.CurRoom.RoomID)
				{
					continue;
				}
				switch (item.Type)
				{
					case MiJingEventType.Door:
						CreateDoorByData(doorTag, item as MiJingDoor);
						break;
					case MiJingEventType.Monster:
						this.CreateMonsterByData(item as MiJingMonster);
						break;
					case MiJingEventType.Chest:
						this.CreateChestByData(item as MiJingChest);
						break;
					case MiJingEventType.Mine:
						this.CreateMineByData(item as MiJingMine);
						break;
					case MiJingEventType.Gear:
						this.CreateGearByData(item as MiJingGear);
						break;
					case MiJingEventType.SequanceSummon:
						this.CreateSequanceSummonByData(item as MiJingSequanceSummon);
						break;
					case MiJingEventType.NPC:
						CreateNpcByData(item as MiJingNPC);
						break;
					case MiJingEventType.Dialog:
						CreateDialogueByData(item as MiJingDialog);
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Unlike the other creators, a door whose tag has no unit config is skipped, and false is
		/// returned, instead of being created.
		/// </summary>
		bool CreateDoorByData(string tag, MiJingDoor door, bool showEffect = false)
		{
			if (MijingCache.Instance.DictTagToUnitConfig.ContainsKey(door.Tag) == false)
			{
				return false;
			}
			MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[door.Tag];
			TransformData transformData = MijingHelper.GetPosition(unitConfig.Position);
			GameObject doorGameObject = MijingUnitFactory.CreateUnit(unitConfig.Path, (int)unitConfig.Type, transformData.Position, transformData.EulerAngles, transformData.Scale, 0);
			doorGameObject.name = unitConfig.Tag;
			MijingDoorController doorController = doorGameObject.GetComponent<MijingDoorController>();
			doorController.SetData(door, unitConfig);
			// Dictionary.Add throws on a duplicate tag, which is why the queued path in AddUnit
			// checks ContainsKey before calling the creators.
			MijingCache.Instance.DictTagToGameObject.Add(unitConfig.Tag, doorGameObject);
			// When the door is the one the player travelled through, its configured position
			// becomes the local player's arrival point in NeedChangeMap.
			if (tag != string.Empty && tag == door.Tag)
			{
				MijingCache.Instance.EnterMapPos = unitConfig.Position;
			}
			if (showEffect)
			{
				MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", doorGameObject.transform.position, 1.0f);
			}
			return true;
		}

		/// <summary>
		/// A monster flagged as removed is purged from the event dictionary and from the current
		/// room's MonsterList rather than spawned.
		/// </summary>
		void CreateMonsterByData(MiJingMonster monster, bool showEffect = false)
		{
			if (monster.HasRemoved == true)
			{
				if (MijingCache.Instance.DictTagToEvent.ContainsKey(monster.Tag) == true)
				{
					MijingCache.Instance.DictTagToEvent.Remove(monster.Tag);
				}
				if (MijingCache.Instance.CurRoom != null)
				{
					MijingCache.Instance.CurRoom.MonsterList.RemoveAll(c => c.Tag == monster.Tag);
				}
			}
			else
			{
				// Needs a unit config for the tag; the indexer throws KeyNotFoundException when it
				// is missing.
				MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[monster.Tag];
				TransformData transformData = MijingHelper.GetPosition(unitConfig.Position);
				GameObject monsterGameObject = MijingUnitFactory.CreateUnit(unitConfig.Path, (int)unitConfig.Type, transformData.Position, transformData.EulerAngles, transformData.Scale, 0);
				monsterGameObject.name = unitConfig.Tag;
				MijingMonsterController monsterController = monsterGameObject.GetComponent<MijingMonsterController>();
				// SetData is also how ChangeMonsterHP later pushes updated event state into the
				// same controller.
				monsterController.SetData(monster, unitConfig);
				MijingCache.Instance.DictTagToGameObject.Add(unitConfig.Tag, monsterGameObject);
				if (showEffect)
				{
					MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", monsterGameObject.transform.position, 1.0f);
				}
			}
		}

		void CreateChestByData(MiJingChest chest, bool showEffect = false)
		{
			// Follows the same pattern as the monster path: look up the config by tag, spawn it,
			// bind its controller, and register it by tag so RemoveUnit and DeleteItem can find
			// it.
			MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[chest.Tag];
			TransformData transformData = MijingHelper.GetPosition(unitConfig.Position);
			GameObject chestGameObject = MijingUnitFactory.CreateUnit(unitConfig.Path, (int)unitConfig.Type, transformData.Position, transformData.EulerAngles, transformData.Scale, 0);
			chestGameObject.name = unitConfig.Tag;
			MijingChestController chestController = chestGameObject.GetComponent<MijingChestController>();
			chestController.SetData(chest, unitConfig);
			MijingCache.Instance.DictTagToGameObject.Add(unitConfig.Tag, chestGameObject);
			if (showEffect)
			{
				MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", chestGameObject.transform.position, 1.0f);
			}
		}

		void CreateMineByData(MiJingMine mine, bool showEffect = false)
		{
			MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[mine.Tag];
			TransformData transformData = MijingHelper.GetPosition(unitConfig.Position);
			GameObject mineGameObject = MijingUnitFactory.CreateUnit(unitConfig.Path, (int)unitConfig.Type, transformData.Position, transformData.EulerAngles, transformData.Scale, 0);
			mineGameObject.name = unitConfig.Tag;
			MijingMineController mineController = mineGameObject.GetComponent<MijingMineController>();
			mineController.SetData(mine, unitConfig);
			MijingCache.Instance.DictTagToGameObject.Add(unitConfig.Tag, mineGameObject);
			if (showEffect)
			{
				MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", mineGameObject.transform.position, 1.0f);
			}
		}

		void CreateGearByData(MiJingGear gear, bool showEffect = false)
		{
			MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[gear.Tag];
			TransformData transformData = MijingHelper.GetPosition(unitConfig.Position);
			GameObject gearGameObject = MijingUnitFactory.CreateUnit(unitConfig.Path, (int)unitConfig.Type, transformData.Position, transformData.EulerAngles, transformData.Scale, 0);
			gearGameObject.name = unitConfig.Tag;
			MijingGearController gearController = gearGameObject.GetComponent<MijingGearController>();
			gearController.SetData(gear, unitConfig);
			MijingCache.Instance.DictTagToGameObject.Add(unitConfig.Tag, gearGameObject);
			if (showEffect)
			{
				MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", gearGameObject.transform.position, 1.0f);
			}
		}

		void CreateSequanceSummonByData(MiJingSequanceSummon sequanceSummon, bool showEffect = false)
		{
			// The summon unit follows the same pattern as the other creators: its tag is the key
			// in DictTagToGameObject, which RemoveUnit and DeleteItem use.
			MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[sequanceSummon.Tag];
			TransformData transformData = MijingHelper.GetPosition(unitConfig.Position);
			GameObject unitGameObject = MijingUnitFactory.CreateUnit(unitConfig.Path, (int)unitConfig.Type, transformData.Position, transformData.EulerAngles, transformData.Scale, 0);
			unitGameObject.name = unitConfig.Tag;
			MijingSequanceSummonController unitController = unitGameObject.GetComponent<MijingSequanceSummonController>();
			unitController.SetData(sequanceSummon, unitConfig);
			MijingCache.Instance.DictTagToGameObject.Add(unitConfig.Tag, unitGameObject);
			if (showEffect)
			{
				MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", unitGameObject.transform.position, 1.0f);
			}
		}

		void CreateNpcByData(MiJingNPC npc, bool showEffect = false)
		{
			MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[npc.Tag];
			TransformData transformData = MijingHelper.GetPosition(unitConfig.Position);
			GameObject unitGameObject = MijingUnitFactory.CreateUnit(unitConfig.Path, (int)unitConfig.Type, transformData.Position, transformData.EulerAngles, transformData.Scale, 0);
			unitGameObject.name = unitConfig.Tag;
			MijingNpcController unitController = unitGameObject.GetComponent<MijingNpcController>();
			unitController.SetData(npc, unitConfig);
			MijingCache.Instance.DictTagToGameObject.Add(unitConfig.Tag, unitGameObject);
			if (showEffect)
			{
				MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", unitGameObject.transform.position, 1.0f);
			}
		}

		void CreateDialogueByData(MiJingDialog dialogue)
		{
			// A plain GameObject named after the tag carries the controller. Unlike the other
			// creators, it is not filed in DictTagToGameObject, so DeleteItem and RemoveUnit do
			// not reach it.
			GameObject unitGameObject = new GameObject(dialogue.Tag);
			MijingDialogueController unitController = unitGameObject.AddComponent<MijingDialogueController>();
			unitController.SetData(dialogue);
		}

		void LoadResource()
		{
			if (justChangeState == false)
			{
				justChangeState = true;
			}
			// Neither case does any work, so this state only waits for loadState to be zero before
			// moving on.
			switch (loadState)
			{
				case LoadResourceState.LoadMap:
					break;
				case LoadResourceState.CreatePlayer:
					break;
			}
			if (loadState == 0)
			{
				state = SecretLandState.Enter;
				justChangeState = false;
			}
		}

		void Enter()
		{
			if (justChangeState == false)
			{
				// Stays in Enter until the local gamer's unit exists; if the local ID never
				// appears in the dictionary, the state does not advance.
				if (MijingCache.Instance.DictGamerIDToListUnits.Count == 0)
				{
					return;
				}
				if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(LocalCache.Gamer.GamerID) == true)
				{
					Transform player = MijingCache.Instance.DictGamerIDToListUnits[LocalCache.Gamer.GamerID][0].transform;
					// The camera follows the first unit filed for the local gamer.
					MijingCache.Instance.CameraFollow.SetData(player, 10000);
					justChangeState = false;
					state = SecretLandState.Control;
				}
			}
		}

		void GetTouch()
		{
			// Runs once per entry into Control. A dead local gamer does not notify the operation
			// controller, so input is not re-enabled.
			if (!justChangeState)
			{
				justChangeState = true;
				if (MijingCache.Instance.ListGamerIDIsDead.Contains(LocalCache.Gamer.GamerID) == false)
				{
					ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
				}
			}
		}

		void BlackScreen()
		{
			if (justChangeState == false)
			{
				justChangeState = true;
				// The fade starts on the first Black frame only; later frames just accumulate
				// time.
				MijingHelper.BlackScreen(20);
				curTime = 0f;
			}

			curTime += Time.deltaTime;
			// Once 0.7 seconds have accumulated the state moves to White; at 60 frames per second
			// that is about 42 frames.
			if (curTime >= 0.7f)
			{
				state = SecretLandState.White;
				curTime = 0f;
				justChangeState = false;
			}
		}

		void WhiteScreen()
		{
			if (justChangeState == false)
			{
				justChangeState = true;
				MijingHelper.WhiteScreen(20);
				curTime = 0f;
				// NeedChangeMap sets the state to Enter at once, so White lasts one frame and the
				// rebuild happens under the white fade.
				NeedChangeMap();
			}
		}

		void NeedChangeMap()
		{
			// The state switches before the rebuild, so the next frame's Enter waits for the local
			// unit and re-targets the camera.
			this.state = SecretLandState.Enter;
			this.justChangeState = false;
			// Old triggers and ornaments are removed before ChangeMap destroys the old map and
			// before new objects with the same tags are registered.
			this.DeleteItem();
			this.ChangeMap(this.toRoomID);
			this.CreateOrnament();
			// Passing the arrival door tag lets CreateDoorByData move EnterMapPos onto that door;
			// an empty tag, as after battle or a detail query, keeps StartPos.
			this.CreateEvent(MijingCache.Instance.CurrentToTag);
			List<MiJingGamer> list_member = MijingCache.Instance.MijingInfo.GamerList;
			int len = list_member.Count;
			string pos = string.Empty;

			for (int i = 0; i < len; i++)
			{
				if (list_member[i].RoomID == this.toRoomID)//密境中存在与我。在同一房间的人
				{
					if (list_member[i].GamerID.ToString() == LocalCache.Gamer.GamerID) //当前角色
					{
						// RefreshMijingPlayerPos is used once and then cleared. After a detail
						// query it puts the local player back at the server coordinates instead of
						// the entry point.
						if (string.IsNullOrEmpty(MijingCache.Instance.RefreshMijingPlayerPos) == true)
						{
							pos = MijingCache.Instance.EnterMapPos;
						}
						else
						{
							pos = MijingCache.Instance.RefreshMijingPlayerPos;
							MijingCache.Instance.RefreshMijingPlayerPos = string.Empty;
						}

					}
					else
					{
						pos = string.Format("{0}|{1}|0|1", list_member[i].X, list_member[i].Y);
					}
					// Other gamers in the target room are placed at their stored X and Y, for
					// example "40|15|0|1".
					MijingUnitHelper.ChangeHeroPosition(list_member[i].GamerID.ToString(), pos);
				}
				else//不是同一个房间的的人，只隐藏角色否则角色会看到光
				{
					if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(list_member[i].GamerID.ToString()) == true)
					{
						List<MijingPlayerController> players = MijingCache.Instance.DictGamerIDToListUnits[list_member[i].GamerID.ToString()];
						players.ForEach(a =>
						{
							a.ShowPlayer(false);
						});
					}
				}
			}

			// Only the local gamer's formation destination is refreshed here; other gamers' units
			// were moved by ChangeHeroPosition.
			MijingUnitHelper.ChangeFormationDest(LocalCache.Gamer.GamerID);
			// Clears any pending trigger type so an event from the old room does not carry into
			// the new one.
			MijingCache.Instance.TriggerEventType = MiJingEventType.None;
			MijingCache.Instance.CurGoMap.SetActive(true);
		}

		/// <summary>
		/// 结束密境
		/// </summary>
		void Exit()
		{
			// Chat is cleared before the cache's Exit runs.
			ChatCache.Instance.CleanMijingChatMsg();
			MijingCache.Instance.Exit();
		}

		/// <summary>
		/// 清除触发物
		/// </summary>
		void DeleteItem()
		{
			// DestroyImmediate removes the objects within this call, before new objects with the
			// same tags and names are created in the same frame; null entries are skipped.
			foreach (var item in MijingCache.Instance.DictTagToGameObject)
			{
				if (item.Value != null)
				{
					GameObject.DestroyImmediate(item.Value);
				}
			}
			MijingCache.Instance.DictTagToGameObject.Clear();

			// Assumes CreateOrnament has already run once, because this list is only created
			// there.
			listOrnament.ForEach(a =>
			{
				GameObject.DestroyImmediate(a);
			});
			listOrnament.Clear();
		}
		#region 运行时更新

		/// <summary>
		/// Only one kind of work runs per frame, in fixed priority: hero HP, then queued additions,
		/// then removals, then monster HP. Each handler consumes a single entry, so three pending
		/// hero HP changes delay any addition by three frames.
		/// </summary>
		void UpdateUnit()
		{
			if (MijingCache.Instance.MijingID == 0)
			{
				return;
			}

			if (MijingCache.Instance.ListGamerHeroHpChange != null && MijingCache.Instance.ListGamerHeroHpChange.Count > 0)
			{
				ChangeHeroHP();
			}
			else if (MijingCache.Instance.NeedAdd == true)
			{
				//此处优先加载非角色
				AddUnit();
			}
			else if (MijingCache.Instance.ListRemoveUnit != null && MijingCache.Instance.ListRemoveUnit.Count > 0)
			{
				//逻辑更新
				RemoveUnit();
			}
			else if (MijingCache.Instance.ListMonsterHPChange != null && MijingCache.Instance.ListMonsterHPChange.Count > 0)
			{
				ChangeMonsterHP();
			}
		}

		void AddUnit()
		{
			// One queued item is handled per call, checking the kinds in a fixed order from doors
			// through dialogues. An item for another room, or whose tag already has an object, is
			// dropped without spawning. NeedAdd is cleared only on a call where all eight lists
			// are empty.
			if (MijingCache.Instance.ListAddDoor.Count > 0)
			{
				if (MijingCache.Instance.ListAddDoor[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddDoor[0].Tag) == false)
				{
					// The queued path passes true, so units added while the room is open appear
					// with the spawn effect.
					CreateDoorByData(string.Empty, MijingCache.Instance.ListAddDoor[0], true);
				}
				MijingCache.Instance.ListAddDoor.RemoveAt(0);
			}
			else if (MijingCache.Instance.ListAddMonster.Count > 0)
			{
				if (MijingCache.Instance.ListAddMonster[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddMonster[0].Tag) == false)
				{
					CreateMonsterByData(MijingCache.Instance.ListAddMonster[0], true);
				}
				MijingCache.Instance.ListAddMonster.RemoveAt(0);
			}
			else if (MijingCache.Instance.ListAddChest.Count > 0)
			{
				if (MijingCache.Instance.ListAddChest[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddChest[0].Tag) == false)
				{
					CreateChestByData(MijingCache.Instance.ListAddChest[0], true);
				}
				MijingCache.Instance.ListAddChest.RemoveAt(0);
			}
			else if (MijingCache.Instance.ListAddMine.Count > 0)
			{
				if (MijingCache.Instance.ListAddMine[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddMine[0].Tag) == false)
				{
					CreateMineByData(MijingCache.Instance.ListAddMine[0], true);
				}
				MijingCache.Instance.ListAddMine.RemoveAt(0);
			}
			else if (MijingCache.Instance.ListAddGear.Count > 0)
			{
				if (MijingCache.Instance.ListAddGear[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddGear[0].Tag) == false)
				{
					CreateGearByData(MijingCache.Instance.ListAddGear[0], true);
				}
				MijingCache.Instance.ListAddGear.RemoveAt(0);
			}
			else if (MijingCache.Instance.ListAddSequanceSummon.Count > 0)
			{
				if (MijingCache.Instance.ListAddSequanceSummon[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddSequanceSummon[0].Tag) == false)
				{
					CreateSequanceSummonByData(MijingCache.Instance.ListAddSequanceSummon[0], true);
				}
				MijingCache.Instance.ListAddSequanceSummon.RemoveAt(0);
			}
			else if (MijingCache.Instance.ListAddNPC.Count > 0)
			{
				if (MijingCache.Instance.ListAddNPC[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddNPC[0].Tag) == false)
				{
					CreateNpcByData(MijingCache.Instance.ListAddNPC[0], true);
				}
				MijingCache.Instance.ListAddNPC.RemoveAt(0);
			}
			else if (MijingCache.Instance.ListAddDialogue.Count > 0)
			{
				if (MijingCache.Instance.ListAddDialogue[0].RoomID == MijingCache.Instance.CurRoom.RoomID && MijingCache.Instance.DictTagToGameObject.ContainsKey(MijingCache.Instance.ListAddDialogue[0].Tag) == false)
				{
					CreateDialogueByData(MijingCache.Instance.ListAddDialogue[0]);
				}
				MijingCache.Instance.ListAddDialogue.RemoveAt(0);
			}
			else
			{
				MijingCache.Instance.NeedAdd = false;
			}
		}

		void RemoveUnit()
		{
			// The entry is consumed whether or not the tag has an object. Destroy is deferred to
			// the end of the frame, but the dictionary entry goes at once.
			string tag = MijingCache.Instance.ListRemoveUnit[0];
			if (MijingCache.Instance.DictTagToGameObject.ContainsKey(tag))
			{
				GameObject.Destroy(MijingCache.Instance.DictTagToGameObject[tag]);
				MijingCache.Instance.DictTagToGameObject.Remove(tag);
			}

			MijingCache.Instance.ListRemoveUnit.RemoveAt(0);
		}

		void ChangeMonsterHP()
		{
			// The controller is refreshed from the event stored in DictTagToEvent, which carries
			// the new HP. The queue entry is consumed even when the tag has no object or the
			// object has no monster controller.
			string tag = MijingCache.Instance.ListMonsterHPChange[0];
			if (MijingCache.Instance.DictTagToGameObject.ContainsKey(tag) == true)
			{
				GameObject monsterGameObject = MijingCache.Instance.DictTagToGameObject[tag];
				MijingMonsterController monsterController = monsterGameObject.GetComponent<MijingMonsterController>();
				if (monsterController != null)
				{
					MiJingMonster monster = MijingCache.Instance.DictTagToEvent[tag] as MiJingMonster;
					MijingUnitConfig unitConfig = MijingCache.Instance.DictTagToUnitConfig[monster.Tag];
					monsterController.SetData(monster, unitConfig);
				}
			}
			MijingCache.Instance.ListMonsterHPChange.RemoveAt(0);
		}

		void ChangeHeroHP()
		{
			// A gamer with no data entry is dropped from the queue. In either path the hero panel
			// refreshes only when the queue becomes empty, so a burst of changes causes one
			// RenewHero.
			string gamerID = MijingCache.Instance.ListGamerHeroHpChange[0];
			if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID) == false)
			{
				MijingCache.Instance.ListGamerHeroHpChange.RemoveAt(0);
				if (MijingCache.Instance.ListGamerHeroHpChange.Count == 0)
				{
					UIContent.RenewHero();
				}
				return;
			}
			MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[gamerID];
			if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(gamerID) == true)
			{
				List<MijingPlayerController> players = MijingCache.Instance.DictGamerIDToListUnits[gamerID];
				players.ForEach(a =>
				{
					// Each controller's Hero is replaced by the entry with the same HeroID from
					// the gamer data; it becomes null if the gamer's HeroList no longer holds that
					// hero.
					a.Hero = gamer.HeroList.Find(b => b.HeroID == a.Hero.HeroID);
				});
			}
			MijingCache.Instance.ListGamerHeroHpChange.RemoveAt(0);
			if (MijingCache.Instance.ListGamerHeroHpChange.Count == 0)
			{
				UIContent.RenewHero();
			}
		}

		void SelfRevive()
		{
			// Sends the same notification as GetTouch, but without the dead-gamer check.
			ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
		}

		void PlayerDie(MijingPlayerController player, MiJingGamer gamer)
		{
			// The tomb is placed at the player's position and stored on the controller so that
			// PlayerRevive can destroy it.
			GameObject tomb = MijingUnitFactory.CreateTomb(player.transform.position);
			MijingTombController tombCtrl = tomb.GetComponent<MijingTombController>();
			tombCtrl.Init(gamer.GamerID.ToString());
			player.Tomb = tomb;
			// Visibility follows the room: the player is shown only when it is in the local
			// gamer's current room.
			if (gamer.RoomID == MijingCache.Instance.CurRoom.RoomID)
			{
				player.ShowPlayer(true);
			}
			else
			{
				player.ShowPlayer(false);
			}
		}

		void PlayerRevive(MijingPlayerController player, MiJingGamer gamer)
		{
			// Clearing the reference after Destroy stops a later death from reusing a destroyed
			// tomb.
			GameObject.Destroy(player.Tomb);
			player.Tomb = null;
			if (gamer.RoomID == MijingCache.Instance.CurRoom.RoomID)
			{
				player.ShowPlayer(true);
			}
			else
			{
				player.ShowPlayer(false);
			}
		}

		[Observer(GameLogType.MijingOtherPlayerChangeMap)]
		public void OnMijingOtherPlayerChangeMap(GameEvent evt)
		{
			string gamerid = evt.GetString(0);
			// The gamer's unit list is indexed directly, so the ID must already have units. Only
			// inactive units are moved to the stored X and Y at ground height, given the spawn
			// effect and shown.
			List<MijingPlayerController> players = MijingCache.Instance.DictGamerIDToListUnits[gamerid];
			players.ForEach(a =>
			{
				if (a.gameObject.activeSelf == false && MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerid))
				{
					MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[gamerid];
					a.transform.position = new Vector3((float)gamer.X, 0, (float)gamer.Y);
					MijingEffectFactory.CreateEffect("Region1/Battle/Effect/new/C_M_61_1", a.transform.position, 1.0f);
					a.ShowPlayer(true);
				}
			});
			// The pending-entry mark set in OnMiJingEnterRoom is cleared once the arrival has been
			// shown.
			MijingCache.Instance.DictGamerIDToHasEnterRoom.Remove(gamerid);
		}

		[Observer(GameLogType.MiJingGamerEnter)]
		public void OnMiJingGamerEnter(GameEvent evt)
		{
			MiJingGamer member = (MiJingGamer)evt.getArgs()[0];
			// Units left from an earlier entry of the same gamer are destroyed and the list
			// cleared first, so a re-entering gamer does not end up with two units.
			if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(member.GamerID.ToString()) == true)
			{
				List<MijingPlayerController> players = MijingCache.Instance.DictGamerIDToListUnits[member.GamerID.ToString()];
				players.ForEach(a => GameObject.Destroy(a.gameObject));
				players.Clear();
			}

			// A gamer flagged as left only gets the cleanup above.
			if (member.HasLeft == true)
			{
				return;
			}

			AddUnit(member);
			MijingUnitHelper.ChangeFormationDest(member.GamerID.ToString());
		}

		#region 系统功能

		/// <summary>
		/// 进入地图
		/// </summary>
		[Observer(GameLogType.LoadingFinished)]
		public void OnLoadingFinished(GameEvent evt)
		{
			MiJing mijing = MijingCache.Instance.MijingInfo;
			// A missing Mijing record, or the local gamer not being a member, ends the scene.
			var member = mijing != null ? MijingHelper.GetMember(mijing, LocalCache.Gamer.GamerID) : null;

			if (mijing == null || member == null)
			{
				this.Exit();
			}
		}

		/// <summary>
		/// 进入密境返回数据
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MiJingDetailQuery)]
		public void OnMiJingDetailQuery(GameEvent evt)
		{
			// Updates arriving outside Control, for example mid-fade, are ignored.
			if (state != SecretLandState.Control)
			{
				return;
			}

			MijingCache.Instance.IsTriggeringItemEvent = false;

			var mijing = evt.GetObj<MiJing>(0);
			for (int i = 0, length = mijing.GamerList.Count; i < length; i++)
			{
				// Index records each gamer's position in the server's list.
				mijing.GamerList[i].Index = i;
			}
			MijingCache.Instance.MijingInfo = mijing;
			MijingCache.Instance.MijingID = mijing.MiJingID;
			MijingCache.Instance.fromFirstLoad = true;
			MijingCache.Instance.CurrentToTag = string.Empty;
			// The target is the current room's ID, so the same room is rebuilt from the new data.
			// ChangeMap then finds CurRoom again in the new RoomList.
			toRoomID = MijingCache.Instance.CurRoom.RoomID;

			state = SecretLandState.Black;
			justChangeState = false;

			List<MiJingGamer> list_member = MijingCache.Instance.MijingInfo.GamerList;
			int len = list_member.Count;
			for (int i = 0; i < len; i++)
			{
				if (list_member[i].GamerID.ToString() == LocalCache.Gamer.GamerID) //当前角色
				{
					// The local gamer's server coordinates are kept so NeedChangeMap places the
					// player there instead of at a door or the start point.
					MijingCache.Instance.RefreshMijingPlayerPos = string.Format("{0}|{1}|0|1", list_member[i].X, list_member[i].Y);
					break;
				}
			}
		}

		/// <summary>
		/// 更换房间
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MiJingEnterRoom)]
		public void OnMiJingEnterRoom(GameEvent evt)
		{
			string gamerID = evt.GetString(0);
			int roomID = evt.GetInt(1);

			// Other gamers only affect visibility. A gamer entering our room is hidden and marked
			// as pending, and OnMijingOtherPlayerChangeMap later shows them. A gamer leaving it
			// has its visible units set to wait at the door.
			if (gamerID != LocalCache.Gamer.GamerID)
			{
				if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(gamerID))
				{
					List<MijingPlayerController> playerControllerList = MijingCache.Instance.DictGamerIDToListUnits[gamerID];
					if (roomID == MijingCache.Instance.CurRoom.RoomID)
					{
						CollectionHelper.Add(MijingCache.Instance.DictGamerIDToHasEnterRoom, gamerID, false);

						MijingCache.Instance.ListGamerIDGetToOtherRoom.Add(gamerID);
						if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID) == true)
						{
							MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[gamerID];
							playerControllerList.ForEach(a =>
							{
								a.ShowPlayer(false);
							});
						}
					}
					else
					{
						CollectionHelper.TryRemove(MijingCache.Instance.DictGamerIDToHasEnterRoom, gamerID);

						MijingCache.Instance.ListGamerIDGetToOtherRoom.Add(gamerID);
						if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID) == true)
						{
							MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[gamerID];
							playerControllerList.ForEach(a =>
							{
								if (a.gameObject.activeSelf == true)
								{
									a.SetWaitToDoor(true);
								}
							});
						}
					}
				}
				return;
			}

			// The trigger flag is cleared even when the room change itself is ignored because the
			// state is not Control.
			MijingCache.Instance.IsTriggeringItemEvent = false;

			if (state != SecretLandState.Control)
			{
				return;
			}
			// CurRoom is switched before the fade, so UI and room checks during the fade already
			// see the new room.
			MijingCache.Instance.CurRoom = MijingCache.Instance.MijingInfo.RoomList.Find(a => a.RoomID == roomID);
			bool fromBattle = evt.GetBool(2);
			// After a battle no door is used, so clearing CurrentToTag makes the player arrive at
			// the map's StartPos.
			if (fromBattle)
			{
				MijingCache.Instance.CurrentToTag = string.Empty;
			}
			this.toRoomID = roomID;
			state = SecretLandState.Black;
			justChangeState = false;
			UIContent.RenewMiJingRoom(MijingCache.Instance.CurRoom);
		}

		/// <summary>
		/// 有人离开秘境
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MiJingLeave)]
		public void OnMiJingMemberLeave(GameEvent evt)
		{
			// Departures are not handled while the active scene is the battle scene.
			if (SceneManager.GetActiveScene().name == SceneType.Battle.ToString())
			{
				return;
			}
			string gamerID = (string)evt.getArgs()[0];
			if (gamerID == LocalCache.Gamer.GamerID)
			{
				Exit();
			}
		}

		[Observer(GameLogType.GamerHasNoMiJing)]
		public void OnMiJingLeaveToTown(GameEvent evt)
		{
			Exit();
		}

		[Observer(GameLogType.MiJingMonsterAllDown)]
		public void OnFinalBossKilled(GameEvent evt)
		{
		}

		[Observer(GameLogType.MiJingGamerItemChange)]
		public void OnMiJingItemChange(GameEvent evt)
		{
			List<Destiny.Game.Item> itemList = evt.GetObj<List<Destiny.Game.Item>>(0);
			bool currentGamer = evt.GetBool(1);
			// Only the current gamer's item changes open the reward list.
			if (currentGamer)
			{
				this.UIContent.GetRewardUI.ShowItemList(itemList);
			}
		}

		[Observer(GameLogType.MiJingBattleMemberChange)]
		public void OnMiJingBattleMemberChange(GameEvent evt)
		{
			// Argument layout: 0 is join or leave, 1 is the event tag, 2 is the hero formation,
			// and 3 is the joining challenger or the ID of the gamer who left.
			bool join = evt.GetBool(0);
			string tag = evt.GetString(1);
			List<MiJingChallengeHero> heroList = evt.GetObj<List<MiJingChallengeHero>>(2);

			var m_IMiJingEvent = CollectionHelper.Get(MijingCache.Instance.DictTagToEvent, tag, default(IMiJingEvent));
			if (m_IMiJingEvent == null)
			{
				return;
			}

			MiJingMonster miJingMonster = (MiJingMonster)m_IMiJingEvent;
			if (join)
			{
				MiJingChallangeGamer newGamer = evt.GetObj<MiJingChallangeGamer>(3);
				if (newGamer != null && newGamer.GamerID.ToString() != LocalCache.Gamer.GamerID)
				{
					if (UIContent.MyMijingTeamContent.isActiveAndEnabled)
					{
						// Another gamer's join goes into the slot after the existing challengers,
						// for example index 2 when ChallengeList holds three; this happens only
						// while the team panel is active.
						UIContent.MyMijingTeamContent.Join(tag, newGamer, miJingMonster.ChallengeList.Count - 1);
						UIContent.MyMijingTeamContent.RenewFormation(tag, heroList);
					}
				}
				else
				{
					// When the joiner is the local gamer, or no joiner is given, the whole
					// challenger list and formation are refreshed whether or not the panel is
					// active.
					UIContent.MyMijingTeamContent.RenewChallengeGamer(miJingMonster);
					UIContent.MyMijingTeamContent.RenewFormation(tag, heroList);
				}
			}
			else
			{
				string gamerid = evt.GetString(3);
				if (UIContent.MyMijingTeamContent.isActiveAndEnabled)
				{

					// On leave the refresh only happens while the team panel is active; the
					// leaving gamer's ID is read but not used further here.
					UIContent.MyMijingTeamContent.RenewChallengeGamer(miJingMonster);
					UIContent.MyMijingTeamContent.RenewFormation(tag, heroList);
				}
			}
		}
		/// <summary>
		/// 密境怪阵形刷新
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MiJingMonsterFormationRenew)]
		public void OnMiJingMonsterFormationRenew(GameEvent evt)
		{
			string miJingEventTag = evt.GetString(0);

			// The tag lookup only checks that the monster event exists; the formation data comes
			// from the event itself.
			var m_IMiJingEvent = CollectionHelper.Get<string, IMiJingEvent>(MijingCache.Instance.DictTagToEvent, miJingEventTag, default(IMiJingEvent));
			if (m_IMiJingEvent == null)
			{
				return;
			}
			MiJingMonster miJingMonster = (MiJingMonster)m_IMiJingEvent;
			List<MiJingChallengeHero> heroList = evt.GetObj<List<MiJingChallengeHero>>(1);

			if (heroList == null)
			{
				return;
			}

			if (UIContent.MyMijingTeamContent.isActiveAndEnabled)
				UIContent.MyMijingTeamContent.RenewFormation(miJingEventTag, heroList);
		}
		/// <summary>
		/// 密境离开确认
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MijingLeaveConfirm)]
		public void OnMiJingLeaveConfirm(GameEvent evt)
		{
			UIContent.OpenLeaveResult(true);
		}
		/// <summary>
		/// 密境商店购买道具
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MiJingNPCBuyItem)]
		public void OnMijingShopBuy(GameEvent evt)
		{
			string noneTag = evt.GetString(0);
			// The refresh applies only when the open shop belongs to the same NPC tag and the shop
			// panel is active.
			if (UIContent.MijingShopContent.NPCTag != noneTag)
			{
				return;
			}
			//关闭状态下返回
			if (!NGUITools.GetActive(UIContent.MijingShopContent))
			{
				return;
			}

			if (MijingCache.Instance.DictTagToEvent.ContainsKey(noneTag))
			{
				MiJingNPC npc = MijingCache.Instance.DictTagToEvent[noneTag] as MiJingNPC;
				this.UIContent.MijingShopContent.RefreshItemSale(noneTag, npc.ShopItemList);
			}
		}
		/// <summary>
		/// 密境商店开启
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MijingShopOpen)]
		public void OnMijingShopOpen(GameEvent evt)
		{
			string npcTag = evt.GetString(0);
			string messageID = evt.GetString(1);
			string argument = evt.GetString(2);
			// Tags that are not NPC events make the cast yield null, and no shop opens.
			if (MijingCache.Instance.DictTagToEvent.ContainsKey(npcTag))
			{
				MiJingNPC npc = MijingCache.Instance.DictTagToEvent[npcTag] as MiJingNPC;
				if (npc != null)
				{
					UIContent.OpenShop(true, npc.RoomID, npcTag, messageID, argument, npc.ShopItemList);
				}
			}
		}

		[Observer(GameLogType.ReloginSuccess)]
		public void OnRelogin(GameEvent evt)
		{
			// After a relogin the full Mijing state is requested again; the reply goes through
			// OnMiJingDetailQuery, which rebuilds the current room.
			ClientHelper.SendRequest(this, GameRequestType.MiJingDetailQuery);
		}

		/// <summary>
		/// 密境剩余时间 
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MiJingTimeChange)]
		public void OnMiJingTimeChange(GameEvent evt)
		{
			string gamerID = (string)evt.getArgs()[0];
			int time = (int)evt.getArgs()[1];

			MiJing pMiJing = MijingCache.Instance.MijingInfo;
			var member = pMiJing != null ? MijingHelper.GetMember(pMiJing, gamerID) : null;

			// Only the local gamer's time is tracked, and only while it is a member of the cached
			// Mijing.
			if (gamerID != LocalCache.Gamer.GamerID || pMiJing == null || member == null)
			{
				return;
			}

			member.TotalTime = time;
			// remainTime starts as MaxTime minus TotalTime; when MaxTime is not positive it is replaced by
			// the time left until EndDate, and auto is set.
			double remainTime = member.MaxTime - member.TotalTime;
			bool auto = false;
			if (member.MaxTime <= 0)
			{
				remainTime = TimeHelper.GetRemainTime(pMiJing.EndDate);
				auto = true;
			}

			// For MaxTime 600 and a reported time of 450 the panel gets 150 with auto false; a
			// fractional time remaining until EndDate is truncated by the int cast.
			UIContent.RenewMiJingRemainTime((int)remainTime, auto);

		}
		[Observer(GameLogType.Fail)]
		public void OnPickCardRelock(GameEvent e)//卡片翻牌 失败
		{
			int errorID = e.GetInt(0);
			// Error IDs that are not defined in GameExceptionType are ignored. Only the listed
			// card and Mijing errors release the lock; other failures keep it.
			if (Enum.IsDefined(typeof(GameExceptionType), errorID))
			{
				GameExceptionType error = (GameExceptionType)errorID;
				if (
					error == GameExceptionType.MiJingNotFound ||
					error == GameExceptionType.InvalidParameter ||
					error == GameExceptionType.MiJingMemberNotFound ||
					error == GameExceptionType.MiJingCardNotFound ||
					error == GameExceptionType.MiJingCannotPickCard ||
					error == GameExceptionType.MiJingMemberNotCalculated ||
					error == GameExceptionType.MiJingCardHasOpened ||
					error == GameExceptionType.MiJingMemberHasPickedRMBCard ||
					error == GameExceptionType.MiJingScoreNotEnough
					)
				{
					cardLock = false;
				}
			}
		}

		[Observer(GameLogType.MiJingMemberPickCard)]
		[Observer(GameLogType.MiJingRenewHistory)]
		public void OnOnPickCardRelock(GameEvent e)//翻牌成功，秘境历史
		{
			// Both a successful pick and a history renewal release the card lock.
			cardLock = false;
		}

		[Observer(GameLogType.MiJingMemberPickCard)]//翻牌成功
		public void OnMiJingMemberPickCard(GameEvent evt)
		{
			// The card is taken from the second event argument.
			MiJingCard card = (MiJingCard)evt.getArgs()[1];

			UIContent.PickCardContent.RenewCard(card, false);
		}
		[Observer(GameLogType.MiJingCardRenewCost)]
		public void OnMiJingCardRenewCost(GameEvent evt)
		{
			// Each pushed card is renewed with the flag set to true, while OnMiJingCardRedrop
			// passes false for the same call.
			List<MiJingCard> cardList = (List<MiJingCard>)evt.getArgs()[0];
			for (int i = 0, len = cardList.Count; i < len; i++)
			{
				UIContent.PickCardContent.RenewCard(cardList[i], true);
			}
		}//推送卡片变化
		[Observer(GameLogType.MiJingCardRedrop)]
		public void OnMiJingCardRedrop(GameEvent evt)
		{
			List<MiJingCard> cardList = (List<MiJingCard>)evt.getArgs()[0];
			for (int i = 0, len = cardList.Count; i < len; i++)
			{
				UIContent.PickCardContent.RenewCard(cardList[i], false);
			}
		}

		[Observer(GameLogType.MiJingMemberCalculated)]
		public void OnMiJingMemberCalculate(GameEvent evt)
		{
			var args = evt.getArgs();

			var memberId = (string)args[0];
			// Only the local gamer's result is shown. The argument indices are not in display
			// order: isFristPass is read from 8, itemCount from 9 and sourceChest from 10.
			if (memberId == LocalCache.Gamer.GamerID)
			{
				int score = evt.GetInt(1);
				int addScore = evt.GetInt(2);
				int totalScore = evt.GetInt(3);
				int scoreTime = evt.GetInt(4);
				int scoreMonster = evt.GetInt(5);
				int sourceChest = evt.GetInt(10);
				bool isFristPass = evt.GetBool(8);
				int cardNum = evt.GetInt(6);
				int chestCount = evt.GetInt(7);
				int itemCount = evt.GetInt(9);

				this.UIContent.ResultContent.SetScoreData(score, addScore, totalScore, scoreTime, scoreMonster, sourceChest, isFristPass, cardNum, chestCount, itemCount);
			}
		}

		[Observer(GameLogType.MiJingTryAgain)]
		public void OnMiJingTryAgain(GameEvent evt)
		{
			// A server confirmation of the retry request ends the scene.
			this.Exit();
		}

		[Observer(GameLogType.MiJingPickCardOpen)]
		public void _OnMiJingPickCardOpen(GameEvent evt)
		{
			UIContent.OpenPickCardContent(true);
		}

		[Observer(GameLogType.MiJingCalculateOpen)]
		public void _OnMiJingCalculateOpen(GameEvent evt)
		{
			UIContent.OpenLeaveResult(true);
		}

		[Observer(GameLogType.MiJingBossDown)]
		public void OnMiJingBossDown(GameEvent evt)
		{
			int roomID = (int)evt.getArgs()[0];
			string monsterTag = (string)evt.getArgs()[1];

			string bossName = string.Empty;

			// The boss name comes from the event config of that room and tag, and is empty when
			// either lookup fails.
			MiJingRoomSource roomSource = SourceCache<MiJingRoomSource>.GetSource(roomID);
			MiJingEventConfig config = roomSource != null ? roomSource.EventList.Find(e => e.Tag == monsterTag) : null;

			bossName = config != null ? config.Name : string.Empty;

			bool isOpenDataContent = UIContent.PickCardContent.isActiveAndEnabled;

			// The kill banner is suppressed while the card-pick panel is showing.
			if (!isOpenDataContent)
			{
				NGUITools.SetActive(UIContent.BossKillContent.gameObject, true);
				UIContent.BossKillContent.SetBossName(bossName);
			}
		}
		[Observer(GameLogType.MiJingMonsterAllDown)]
		public void OnMiJingMonsterAllDown(GameEvent evt)
		{
			bool isOpenDataContent = UIContent.PickCardContent.isActiveAndEnabled;
			if (!isOpenDataContent)
			{
				NGUITools.SetActive(UIContent.NoticeContent.gameObject, true);
				UIContent.NoticeContent.SetAllDown();
			}
			// The completion display is shown even when the notice is suppressed.
			UIContent.ShowComplete();
		}

		/// <summary>
		/// 英雄血量变化
		/// </summary>
		/// <param name="evt"></param>
		[Observer(GameLogType.MiJingMemberHeroHPChange)]
		public void OnMiJingMemberHeroHPChagne(GameEvent evt)
		{
			string memberId = evt.GetString(0);
			// Other gamers need a data entry; the local gamer is looked up directly, so its entry
			// must exist.
			if (memberId != LocalCache.Gamer.GamerID)
			{
				if (MijingCache.Instance.DictGamerIDToData == null
					|| !MijingCache.Instance.DictGamerIDToData.ContainsKey(memberId)
					)
				{
					return;
				}
			}
			bool isDead = evt.GetBool(1);
			MiJingGamer member = MijingCache.Instance.DictGamerIDToData[memberId];
			if (member != null)
			{
				if (memberId == LocalCache.Gamer.GamerID)
				{
					UIContent.MyHeroContent.RenewHero(member.HeroList, member.HeroDisplayList);
				}

				// On death, the first unit switches to the model of the first hero in HeroList,
				// with that hero's fashion when a display entry exists and 0 otherwise.
				if (isDead)
				{
					List<MijingPlayerController> players = MijingCache.Instance.DictGamerIDToListUnits[memberId];
					HeroDisplay hd = member.HeroDisplayList.Find(a => a.HeroID == CollectionHelper.Get(member.HeroList, 0).HeroID);
					int fashionid = 0;
					if (hd != null)
					{
						fashionid = hd.FashionID;
					}
					players[0].SwitchModel(CollectionHelper.Get(member.HeroList, 0).Data.MobID, fashionid);
				}
			}
		}
		#endregion;

		#endregion

		/// <summary>
		/// 加载UI
		/// </summary>
		void LoadUI()
		{
			// Without Mijing info, the UI is left uninitialized; CurRoom comes from ChangeMap in
			// LoadInOnStep.
			var mijingInfo = MijingCache.Instance.MijingInfo;
			if (mijingInfo != null)
			{
				UIContent.Initialize(mijingInfo,this);
				var curRoom = MijingCache.Instance.CurRoom;
				UIContent.RenewMiJingRoom(curRoom);
			}
		}

		/// <summary>
		/// 加载小地图
		/// </summary>
		void LoadMiniMap()
		{
		}

		private void CheckMiJingStatus()
		{
			// Restores the end-of-run UI on start or restart. A gamer already calculated reopens
			// the card panel if a card was picked, or the result panel if not.
			MiJing mijing = MijingCache.Instance.MijingInfo;
			MiJingGamer member = mijing != null ? MijingHelper.GetMember(mijing, LocalCache.Gamer.GamerID) : null;
			if (mijing == null || member == null)
			{
				return;
			}
			if (member.HasCalculated)
			{
				if (member.HasPickedCard)
				{
					this.UIContent.OpenPickCardContent(true);
				}
				else
				{
					this.UIContent.OpenLeaveResult(true);
				}
			}
			else
			{
				//断线重连后 以之前的时间判断
				MijingHelper.TriggerNextEvent();

				//时间以TotalTime来计算
				if (member.MaxTime > 0)
				{
					if (member.TotalTime >= member.MaxTime)
					{
						if (member.HasPickedCard)
						{
							MiJingMessage message = new MiJingMessage();
							message.msg = new Message(GameLogType.MiJingPickCardOpen, 0);
							MijingHelper.AddEventQueue(message, true);
						}
						else
						{
							MiJingMessage message = new MiJingMessage();
							message.msg = new Message(GameLogType.MiJingCalculateOpen, 0);
							MijingHelper.AddEventQueue(message, true);
						}
					}
				}
				else
				{
					// A run without MaxTime is bounded by EndDate; once the remaining time is
					// negative, a leave request is sent.
					double remainTime = (TimeHelper.GetRemainTime(mijing.EndDate));
					//时间倒数的秘境
					if (remainTime < 0)
					{
						//没有挑战结算界面
						this.LeaveMiJing();
					}
				}
			}
		}

		private void OnDestroy()
		{
			// Unbinding stops the notifier from calling the observers after this component is
			// gone.
			ClientNotifier.GetInstance().Unbind(this);
			MijingUIContainer.Instance.Dispose();
		}

		public void TryAgain()
		{
			// The server's MiJingTryAgain reply is handled by OnMiJingTryAgain, which exits.
			ClientHelper.SendRequest(this, GameRequestType.MiJingTryAgain, MijingCache.Instance.MijingInfo.UniqueID.ToString());
		}

		public void PickCard(int cardIndex)
		{
			// While a pick is pending, further picks are ignored; the lock is set only after the
			// request has been sent.
			if (this.cardLock)
			{
				return;
			}
			ClientHelper.SendRequest(this, GameRequestType.MiJingPickCard, MijingCache.Instance.MijingInfo.UniqueID.ToString(), cardIndex);
			this.cardLock = true;
		}

		public void LeaveMiJing()
		{
			// Also sent by CheckMiJingStatus when a run bounded by EndDate has run out of time.
			ClientHelper.SendRequest(this, GameRequestType.MiJingLeave, MijingCache.Instance.MijingInfo.UniqueID.ToString());
		}

		public void ChangeLeaderHero(int heroID)
		{
			// Sends the chosen hero ID together with the Mijing's unique ID.
			ClientHelper.SendRequest(this, GameRequestType.MiJingChangeLeaderHero, MijingCache.Instance.MijingInfo.UniqueID.ToString(), heroID);
		}
	}
}
