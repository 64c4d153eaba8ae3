/*
 * Handles server messages for the MiJing feature on the client, one static handler per message
 * type. Each handler reads the message's typed slots (Int, Str, Bool, Dbl, and Obj byte arrays
 * turned into objects by SerializationHelper). It then updates shared client state in
 * MijingCache.Instance or LocalCache.Gamer and usually publishes a GameEvent through
 * MessageHelper.NotifyAll. Some handlers instead queue a MiJingMessage with
 * MijingHelper.AddEventQueue or talk to ClientNotifier directly. Most in-instance handlers drop
 * their message while MijingCache.Instance.Leaving is set, and MiJingEnter clears that flag.
 * Shared keys tie the handlers together: event tags index DictTagToEvent, and gamer IDs in
 * Guid.ToString form index DictGamerIDToData, which mirror the lists inside MijingInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Mijing;
using UnityEngine;

namespace Destiny.Game
{
    public static class MiJingDispatcher
    {
        /// <summary>
        /// Obj slot 0 holds the activity list and slot 1 the gamer's MiJing data. Both replace the
        /// LocalCache values outright instead of being merged, and listeners get a null event, so
        /// they have to read LocalCache.Gamer after being notified.
        /// </summary>
        public static void MiJingQuery(Message msg)
        {
            List<MiJingActivity> activityList = SerializationHelper.Deserialize<List<MiJingActivity>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            GamerMiJingData data = SerializationHelper.Deserialize<GamerMiJingData>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

            // The cache is written before NotifyAll so that any listener reacting to the message
            // already sees the new lists.
            LocalCache.Gamer.MiJingList = activityList;
            LocalCache.Gamer.MiJingData = data;
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// Clears Leaving before doing anything else. Every handler below that tests Leaving
        /// discards its message while the flag is set, so this is the point where processing
        /// resumes. The MiJing object from Obj slot 0 is only forwarded in the event; this handler
        /// does not store it in MijingCache.
        /// </summary>
        public static void MiJingEnter(Message msg)
        {
            MijingCache.Instance.Leaving = false;
            MiJing info = SerializationHelper.Deserialize<MiJing>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            GameEvent evt = new GameEvent();
            evt.addArgs(info);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Upserts the gamer from Obj slot 0 into MijingInfo.GamerList by GamerID and registers it
        /// in DictGamerIDToData. For example, with the list [A, B] an incoming B replaces index 1
        /// and nothing is appended, while an incoming C is appended and the list grows to three.
        /// </summary>
        public static void MiJingGamerEnter(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            MiJingGamer gamer = SerializationHelper.Deserialize<MiJingGamer>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            // When MijingInfo is null, only the list update is skipped; the dictionary
            // registration and the notification below still run.
            if (MijingCache.Instance.MijingInfo != null)
            {
                bool found = false;
                int i = 0;
                // The count is read once. The loop only replaces elements and never adds or
                // removes any, so the length stays fixed. The loop also does not stop at the first
                // match, so every entry carrying the same GamerID is overwritten.
                int count = MijingCache.Instance.MijingInfo.GamerList.Count;
                while (i < count)
                {
                    if (MijingCache.Instance.MijingInfo.GamerList[i].GamerID == gamer.GamerID)
                    {
                        MijingCache.Instance.MijingInfo.GamerList[i] = gamer;
                        found = true;
                    }
                    i++;
                }
                if (!found)
                {
                    MijingCache.Instance.MijingInfo.GamerList.Add(gamer);
                }
            }
            if (MijingCache.Instance.DictGamerIDToData != null)
            {
                // Keyed by the Guid's ToString form, the same string key that the other handlers
                // use for their DictGamerIDToData lookups.
                CollectionHelper.Add<string, MiJingGamer>(MijingCache.Instance.DictGamerIDToData, gamer.GamerID.ToString(), gamer);
            }
            var by = new GameEvent();
            by.addArgs(gamer);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Int slot 0 is the room, Str slot 0 the door's tag and Bool slot 0 the new open state.
        /// The cached door is updated only when the tag is known, but the notification goes out
        /// either way.
        /// </summary>
        public static void MiJingDoorOpen(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            int roomID = CollectionHelper.Get<int>(msg.Int, 0);
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            bool isOpen = CollectionHelper.Get<bool>(msg.Bool, 0);
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                // The tag is expected to map to a MiJingDoor here. The as cast gives null for any
                // other event type, and the next line dereferences the result.
                MiJingDoor v = MijingCache.Instance.DictTagToEvent[tag] as MiJingDoor;
                v.IsOpen = isOpen;
            }
            // Listeners read the arguments by position: tag, isOpen, roomID.
            var by = new GameEvent();
            by.addArgs(tag);
            by.addArgs(isOpen);
            by.addArgs(roomID);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Obj slot 0 holds the picked items and slot 1 the game values. The message carries no
        /// gamer ID, so the local gamer's ID is the one recorded on the chest.
        /// </summary>
        public static void MiJingPickChest(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            int roomID = CollectionHelper.Get<int>(msg.Int, 0);
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            List<Item> itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<GameValue> valueList = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MiJingChest v = MijingCache.Instance.DictTagToEvent[tag] as MiJingChest;
                // LocalCache.Gamer.GamerID is a string here and is parsed into a Guid with new
                // Guid. It therefore has to be in a format the Guid constructor accepts. List.Add
                // does not check for duplicates, so a repeated message adds the ID again.
                v.PickedGamerList.Add(new Guid(LocalCache.Gamer.GamerID));
            }
            // Argument order for listeners: tag, item list, value list, roomID.
            var by = new GameEvent();
            by.addArgs(tag);
            by.addArgs(itemList);
            by.addArgs(valueList);
            by.addArgs(roomID);
            MessageHelper.NotifyAll(msg, by);
        }
        
        /// <summary>
        /// Same pattern as MiJingPickChest but for a mine, with only an item list in Obj slot 0. It
        /// records the local gamer in the mine's PickedGamerList when the tag is known.
        /// </summary>
        public static void MiJingDigMine(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            int roomID = CollectionHelper.Get<int>(msg.Int, 0);
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            List<Item> itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MiJingMine v = MijingCache.Instance.DictTagToEvent[tag] as MiJingMine;
                v.PickedGamerList.Add(new Guid(LocalCache.Gamer.GamerID));
            }
            // Argument order for listeners: tag, item list, roomID.
            var by = new GameEvent();
            by.addArgs(tag);
            by.addArgs(itemList);
            by.addArgs(roomID);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// The trigger count from Int slot 0 overwrites TriggerTimes instead of being added to it.
        /// For example, a stored 2 and an incoming 3 leave 3.
        /// </summary>
        public static void MiJingGearTrigger(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            int triggerTimes = CollectionHelper.Get<int>(msg.Int, 0);
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MiJingGear v = MijingCache.Instance.DictTagToEvent[tag] as MiJingGear;
                v.TriggerTimes = triggerTimes;
            }
            GameEvent evt = new GameEvent();
            evt.addArgs(tag);
            evt.addArgs(triggerTimes);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Obj slot 0 holds the battle info. When GlobalVar.EnableEncrypt is set, it is
        /// AES-decrypted with two key values held in LocalCache before being deserialized;
        /// otherwise the bytes are used as they are. This handler publishes no event. Requesting
        /// the scene load is its visible effect.
        /// </summary>
        public static void MiJingBattleEnter(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            byte[] data = CollectionHelper.Get<byte[]>(msg.Obj, 0);
            byte[] plainData = GlobalVar.EnableEncrypt ? EncryptHelper.AESDecrypt(data, LocalCache.EIXU_wno, LocalCache.MOE_howyCT) : data;
            BattleInfo info = SerializationHelper.Deserialize<BattleInfo>(plainData);
            // Both LocalCache battle IDs are set to the same UniqueID. Any earlier battle record
            // list is dropped, and BattleCache's CurrentBattleID is reset to -1 so that no earlier
            // battle ID carries over.
            LocalCache.CurrentBattleID = info.UniqueID;
            LocalCache.BattleUniqueID = info.UniqueID;
            BattleCache.GetInstance().BattleInfo = info;
            LocalCache.BattleRecordList = null;
            BattleCache.GetInstance().CurrentBattleID = -1;
            // Exactly one group selects Normal mode. Any other count, including zero, selects
            // Multiple, so two groups give Multiple.
            if (info.GroupList.Count == 1)
            {
                LocalCache.BattleMode = BattleModeEnum.Normal;
            }
            else
            {
                LocalCache.BattleMode = BattleModeEnum.Multiple;
            }
            // The BattleSource looked up by info.BattleID decides how the scene loads. The literal
            // scene name "Battle" goes through the SceneType.Battle path, and any other name is
            // loaded by that name.
            BattleSource bs = SourceCache<BattleSource>.GetSource(info.BattleID);
            if (bs.BattleScene == "Battle")
            {
                LoadManager.LoadScene(SceneType.Battle, WindowType.None, new object[0]);
            }
            else
            {
                LoadManager.LoadSceneByName(bs.BattleScene, WindowType.None, new object[0]);
            }
            MijingCache.Instance.HasDoneStart = false;
        }
        
        /// <summary>
        /// Obj slot 0 is the moving gamer's Guid, and Dbl slots 0 and 1 are the x and y
        /// coordinates. Gamers not present in DictGamerIDToData are ignored.
        /// </summary>
        public static void MiJingMemberMove(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            Guid gamerID = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            string gid = gamerID.ToString();
            if (MijingCache.Instance.DictGamerIDToData == null || !MijingCache.Instance.DictGamerIDToData.ContainsKey(gid))
            {
                return;
            }
            // The doubles are narrowed to float. The cached X and Y then truncate toward zero
            // while the Vector3 keeps the fraction. For example, 12.7 and -3.4 store X 12 and Y -3
            // but move to (12.7, 0, -3.4).
            float x = (float)CollectionHelper.Get<double>(msg.Dbl, 0);
            float y = (float)CollectionHelper.Get<double>(msg.Dbl, 1);
            MiJingGamer mjg = MijingCache.Instance.DictGamerIDToData[gid];
            mjg.X = (int)x;
            mjg.Y = (int)y;
            // While the gamer has a key in DictGamerIDToHasEnterRoom, every move sets it to true
            // and sends MijingController a MijingOtherPlayerChangeMap notice. This happens on each
            // move, not only on the first one.
            if (MijingCache.Instance.DictGamerIDToHasEnterRoom.ContainsKey(gid))
            {
                MijingCache.Instance.DictGamerIDToHasEnterRoom[gid] = true;
                GameEvent enterEvt = new GameEvent();
                enterEvt.addArgs(gid);
                ClientNotifier.GetInstance().Notify<MijingController>(GameLogType.MijingOtherPlayerChangeMap, enterEvt);
            }
            // List.Remove drops only the first occurrence of gid. The Contains check just avoids a
            // search whose result would be discarded.
            if (MijingCache.Instance.ListGamerIDGetToOtherRoom.Contains(gid))
            {
                MijingCache.Instance.ListGamerIDGetToOtherRoom.Remove(gid);
            }
            // y goes on the Z axis because the ground plane is X-Z, and height is 0.
            Vector3 newPos = new Vector3(x, 0f, y);
            // The arguments are positional for MijingPlayerController: position, 0, empty string,
            // gamer ID, false. This event goes to ClientNotifier rather than
            // MessageHelper.NotifyAll, so no message listeners are notified for a move.
            GameEvent moveEvt = new GameEvent();
            moveEvt.addArgs(newPos);
            moveEvt.addArgs(0);
            moveEvt.addArgs(string.Empty);
            moveEvt.addArgs(gid);
            moveEvt.addArgs(false);
            ClientNotifier.GetInstance().Notify<MijingPlayerController>(GameLogType.MijingMyMove, moveEvt);
        }

        /// <summary>
        /// Obj slots 0 through 6 carry lists of chests, doors, mines, gears, monsters, sequence
        /// summons and NPCs, all expected to belong to one room. Each list is appended to the
        /// matching pending ListAdd* list, registered by tag in DictTagToEvent and appended to its
        /// room. NeedAdd is raised along the way, and a notification with the room and tags goes
        /// out only when that room exists.
        /// </summary>
        public static void MiJingEventAdd(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            // ListAddMonster is the only pending list tested for null. The other ListAdd* lists
            // are appended to without a check, so they are expected to exist whenever it does.
            if (MijingCache.Instance.ListAddMonster == null)
            {
                return;
            }
            List<MiJingChest> chestList = SerializationHelper.Deserialize<List<MiJingChest>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<MiJingDoor> doorList = SerializationHelper.Deserialize<List<MiJingDoor>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            List<MiJingMine> mineList = SerializationHelper.Deserialize<List<MiJingMine>>(CollectionHelper.Get<byte[]>(msg.Obj, 2));
            List<MiJingGear> gearList = SerializationHelper.Deserialize<List<MiJingGear>>(CollectionHelper.Get<byte[]>(msg.Obj, 3));
            List<MiJingMonster> monsterList = SerializationHelper.Deserialize<List<MiJingMonster>>(CollectionHelper.Get<byte[]>(msg.Obj, 4));
            List<MiJingSequanceSummon> sequanceSummonList = SerializationHelper.Deserialize<List<MiJingSequanceSummon>>(CollectionHelper.Get<byte[]>(msg.Obj, 5));
            List<MiJingNPC> npcList = SerializationHelper.Deserialize<List<MiJingNPC>>(CollectionHelper.Get<byte[]>(msg.Obj, 6));
            List<MiJingDialog> dialogList = SerializationHelper.Deserialize<List<MiJingDialog>>(CollectionHelper.Get<byte[]>(msg.Obj, 6));
            MijingCache.Instance.ListAddChest.AddRange(chestList);
            MijingCache.Instance.ListAddDoor.AddRange(doorList);
            MijingCache.Instance.ListAddMine.AddRange(mineList);
            MijingCache.Instance.ListAddGear.AddRange(gearList);
            MijingCache.Instance.ListAddMonster.AddRange(monsterList);
            MijingCache.Instance.ListAddSequanceSummon.AddRange(sequanceSummonList);
            MijingCache.Instance.ListAddNPC.AddRange(npcList);
            MijingCache.Instance.ListAddDialogue.AddRange(dialogList);
            // A tag that is already registered keeps its existing object, so the first object seen
            // for a tag wins. The new object is still in the pending list and in the room list,
            // just not in DictTagToEvent.
            chestList.ForEach(delegate(MiJingChest a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            doorList.ForEach(delegate(MiJingDoor a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            mineList.ForEach(delegate(MiJingMine a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            gearList.ForEach(delegate(MiJingGear a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            monsterList.ForEach(delegate(MiJingMonster a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            sequanceSummonList.ForEach(delegate(MiJingSequanceSummon a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            npcList.ForEach(delegate(MiJingNPC a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            dialogList.ForEach(delegate(MiJingDialog a)
            {
                if (!MijingCache.Instance.DictTagToEvent.ContainsKey(a.Tag))
                {
                    MijingCache.Instance.DictTagToEvent.Add(a.Tag, a);
                }
            });
            // The flag is raised only after both the pending lists and the tag map are filled, so
            // both are complete by the time it reads true.
            MijingCache.Instance.NeedAdd = true;
            // The room comes from the first element of the first non-empty list, checked in this
            // order: chest, door, mine, gear, monster, sequence summon, NPC. Only that one list's
            // tags go into eventTagList. For example, no chests, two doors in room 5 and a mine
            // give roomID 5 and the two door tags only. If every list is empty, roomID stays 0 and
            // the tag list stays empty.
            int roomID = 0;
            List<string> eventTagList = new List<string>();
            if (chestList.Count > 0)
            {
                roomID = chestList[0].RoomID;
                eventTagList.AddRange(from c in chestList
                                      select c.Tag);
            }
            else
            {
                if (doorList.Count > 0)
                {
                    roomID = doorList[0].RoomID;
                    eventTagList.AddRange(from c in doorList
                                          select c.Tag);
                }
                else
                {
                    if (mineList.Count > 0)
                    {
                        roomID = mineList[0].RoomID;
                        eventTagList.AddRange(from c in mineList
                                              select c.Tag);
                    }
                    else
                    {
                        if (gearList.Count > 0)
                        {
                            roomID = gearList[0].RoomID;
                            eventTagList.AddRange(from c in gearList
                                                  select c.Tag);
                        }
                        else
                        {
                            if (monsterList.Count > 0)
                            {
                                roomID = monsterList[0].RoomID;
                                eventTagList.AddRange(from c in monsterList
                                                      select c.Tag);
                            }
                            else
                            {
                                if (sequanceSummonList.Count > 0)
                                {
                                    roomID = sequanceSummonList[0].RoomID;
                                    eventTagList.AddRange(from c in sequanceSummonList
                                                          select c.Tag);
                                }
                                else
                                {
                                    if (npcList.Count > 0)
                                    {
                                        roomID = npcList[0].RoomID;
                                        eventTagList.AddRange(from c in npcList
                                                              select c.Tag);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // MijingInfo must be set here. If no room has the chosen ID, nothing is added to any
            // room and no notification is sent, even though the pending lists and the tag map were
            // already updated above.
            MiJingRoom room = MijingCache.Instance.MijingInfo.RoomList.Find((MiJingRoom r) => r.RoomID == roomID);
            if (room != null)
            {
                room.ChestList.AddRange(chestList);
                room.DoorList.AddRange(doorList);
                room.MineList.AddRange(mineList);
                room.GearList.AddRange(gearList);
                room.MonsterList.AddRange(monsterList);
                room.SequanceSummonList.AddRange(sequanceSummonList);
                room.NPCList.AddRange(npcList);
                var by = new GameEvent();
                by.addArgs(roomID);
                by.addArgs(eventTagList);
                MessageHelper.NotifyAll(msg, by);
            }
        }
        
        /// <summary>
        /// Int slot 0 is the room, Int slot 1 the event type as an int, and Str slot 0 the tag. The
        /// tag is dropped from DictTagToEvent and queued in ListRemoveUnit only if it was
        /// registered, so a repeated removal does not queue it twice.
        /// </summary>
        public static void MiJingEventRemove(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            int roomID = CollectionHelper.Get<int>(msg.Int, 0);
            MiJingEventType type = (MiJingEventType)CollectionHelper.Get<int>(msg.Int, 1);
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MijingCache.Instance.DictTagToEvent.Remove(tag);
                MijingCache.Instance.ListRemoveUnit.Add(tag);
            }
            // MijingInfo must be non-null. A missing room skips the list cleanup, but the
            // notification below still goes out.
            MiJingRoom room = MijingCache.Instance.MijingInfo.RoomList.Find((MiJingRoom r) => r.RoomID == roomID);
            if (room != null)
            {
                // Only the six listed types have a room list to clean. Any other type value, such
                // as an NPC, leaves the room lists unchanged. RemoveAll removes every entry
                // carrying the tag, not just the first one.
                switch (type)
                {
                    case MiJingEventType.Chest:
                        room.ChestList.RemoveAll((MiJingChest c) => c.Tag == tag);
                        break;

                    case MiJingEventType.Door:
                        room.DoorList.RemoveAll((MiJingDoor c) => c.Tag == tag);
                        break;

                    case MiJingEventType.Mine:
                        room.MineList.RemoveAll((MiJingMine c) => c.Tag == tag);
                        break;

                    case MiJingEventType.Gear:
                        room.GearList.RemoveAll((MiJingGear c) => c.Tag == tag);
                        break;

                    case MiJingEventType.Monster:
                        room.MonsterList.RemoveAll((MiJingMonster c) => c.Tag == tag);
                        break;

                    case MiJingEventType.SequanceSummon:
                        room.SequanceSummonList.RemoveAll((MiJingSequanceSummon c) => c.Tag == tag);
                        break;
                }
            }
            // The type is sent back as its int value, in the order roomID, type, tag.
            var by = new GameEvent();
            by.addArgs(roomID);
            by.addArgs((int)type);
            by.addArgs(tag);
            MessageHelper.NotifyAll(msg, by);
        }
        
        /// <summary>
        /// Str slot 0 is the monster's tag and Obj slot 0 its new state. A known monster is
        /// replaced in DictTagToEvent and its tag is queued in ListMonsterHPChange; an unknown tag
        /// is not added. The monster is then removed completely if HasRemoved is set.
        /// </summary>
        public static void MiJingMonsterChange(Message msg)
        {
            if (MijingCache.Instance.Leaving || MijingCache.Instance.DictTagToEvent == null)
            {
                return;
            }
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            double garmerID = CollectionHelper.Get<double>(msg.Dbl, 0);
            MiJingMonster m = SerializationHelper.Deserialize<MiJingMonster>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MijingCache.Instance.ListMonsterHPChange.Add(tag);
                MijingCache.Instance.DictTagToEvent[tag] = m;
            }
            // Removal drops the tag from the map, queues it in ListRemoveUnit and strips it from
            // the MonsterList of every room, since this message carries no room ID to narrow the
            // search.
            if (m.HasRemoved)
            {
                if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
                {
                    MijingCache.Instance.DictTagToEvent.Remove(tag);
                    MijingCache.Instance.ListRemoveUnit.Add(tag);
                }
                int j = 0;
                int count = MijingCache.Instance.MijingInfo.RoomList.Count;
                while (j < count)
                {
                    MiJingRoom roon = MijingCache.Instance.MijingInfo.RoomList[j];
                    if (roon != null)
                    {
                        roon.MonsterList.RemoveAll((MiJingMonster c) => c.Tag == tag);
                    }
                    j++;
                }
            }
            var by = new GameEvent();
            by.addArgs(tag);
            by.addArgs(m);
            MessageHelper.NotifyAll(msg, by);
            // IsTriggeringItemEvent is cleared only after NotifyAll returns, so listeners running
            // during the notification still see it set.
            MijingCache.Instance.IsTriggeringItemEvent = false;
        }
        
        /// <summary>
        /// Str slot 0 is the NPC's tag and Bool slot 0 its triggered state. The tag must map to a
        /// MiJingNPC, because the as cast result is dereferenced. Like MiJingMonsterChange, this
        /// handler clears IsTriggeringItemEvent after notifying.
        /// </summary>
        public static void MiJingNPCTrigger(Message msg)
        {
            if (MijingCache.Instance.Leaving || MijingCache.Instance.DictTagToEvent == null)
            {
                return;
            }
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            bool hasTriggered = CollectionHelper.Get<bool>(msg.Bool, 0);
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MiJingNPC npc = MijingCache.Instance.DictTagToEvent[tag] as MiJingNPC;
                npc.HasTriggered = hasTriggered;
            }
            var by = new GameEvent();
            by.addArgs(tag);
            by.addArgs(hasTriggered);
            MessageHelper.NotifyAll(msg, by);
            MijingCache.Instance.IsTriggeringItemEvent = false;
        }

        /// <summary>
        /// Marks the tagged NPC as hidden. The flag is only ever set to true here, so this message
        /// cannot unhide an NPC. Listeners receive just the tag.
        /// </summary>
        public static void MiJingEventHide(Message msg)
        {
            if (MijingCache.Instance.Leaving || MijingCache.Instance.DictTagToEvent == null)
            {
                return;
            }
            int roomID = CollectionHelper.Get<int>(msg.Int, 0);
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MiJingNPC npc = MijingCache.Instance.DictTagToEvent[tag] as MiJingNPC;
                npc.IsHidden = true;
            }
            var by = new GameEvent();
            by.addArgs(tag);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Obj slot 0 is the gamer's Guid and slot 1 the new hero HP list, which replaces the
        /// gamer's HeroList. The gid is appended to ListGamerHeroHpChange each time, so repeated
        /// messages can list the same gamer more than once.
        /// </summary>
        public static void MiJingMemberHeroHPChange(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            Guid gamerID = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<HPHero> hpHeroList = SerializationHelper.Deserialize<List<HPHero>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            string gid = gamerID.ToString();
            if (MijingCache.Instance.DictGamerIDToData == null || !MijingCache.Instance.DictGamerIDToData.ContainsKey(gid))
            {
                return;
            }
            MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[gid];
            // The flag is true when the gamer had no heroes before, or when the first hero's MobID
            // differs from the first new hero's. For example, stored 101 and incoming 102 give
            // true, while 101 and 101 give false. When the gamer already has heroes, the incoming
            // list has to contain at least one entry.
            bool hasMonsterKnowEnvy = false;
            if (gamer.HeroList == null || gamer.HeroList.Count == 0)
            {
                hasMonsterKnowEnvy = true;
            }
            else
            {
                if (gamer.HeroList[0].Data.MobID != hpHeroList[0].Data.MobID)
                {
                    hasMonsterKnowEnvy = true;
                }
            }
            gamer.HeroList = hpHeroList;
            MijingCache.Instance.ListGamerHeroHpChange.Add(gid);
            var by = new GameEvent();
            by.addArgs(gid);
            by.addArgs(hasMonsterKnowEnvy);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Appends the history string from Str slot 0 to the gamer's EventHistoryList. Unknown
        /// gamers and null dictionary values are skipped. No notification is sent.
        /// </summary>
        public static void MiJingEventHistory(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            Guid gamerID = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            string eventHistory = CollectionHelper.Get<string>(msg.Str, 0);
            string gid = gamerID.ToString();
            if (MijingCache.Instance.DictGamerIDToData == null || !MijingCache.Instance.DictGamerIDToData.ContainsKey(gid))
            {
                return;
            }
            if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gid))
            {
                MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[gid];
                if (gamer != null)
                {
                    gamer.EventHistoryList.Add(eventHistory);
                }
            }
        }
        
        /// <summary>
        /// Obj slot 0 is the gamer's Guid, Int slot 0 the room and Bool slot 0 isMember. The room
        /// is unlocked and the gamer is placed in it at position (0, 0). MonsterTag is then
        /// cleared, and the event carries the gamer ID, room and isMember in that order.
        /// </summary>
        public static void MiJingEnterRoom(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            Guid gamerID = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.DictGamerIDToData == null || !MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID.ToString()))
            {
                return;
            }
            int roomID = CollectionHelper.Get<int>(msg.Int, 0);
            bool isMember = CollectionHelper.Get<bool>(msg.Bool, 0);
            // The room lookup result is not null-checked, so the room ID has to exist in
            // MijingInfo.RoomList. The same holds for the member returned by
            // MijingHelper.GetMember.
            MiJingRoom room = MijingCache.Instance.MijingInfo.RoomList.Find((MiJingRoom r) => r.RoomID == roomID);
            room.IsUnlock = true;
            MiJingGamer gamer = MijingHelper.GetMember(MijingCache.Instance.MijingInfo, gamerID.ToString());
            gamer.RoomID = roomID;
            gamer.X = 0;
            gamer.Y = 0;
            // For a dead gamer, the cached current room, the map source (looked up by roomID as a
            // MijingMapSource ID) and LastPos are moved to the new room's start position.
            if (gamer.IsDead)
            {
                MijingCache.Instance.CurRoom = room;
                MijingCache.Instance.MMapSource = SourceCache<MijingMapSource>.GetSource(roomID);
                MijingCache.Instance.LastPos = MijingCache.Instance.MMapSource.StartPos;
            }
            // The dictionary entry's RoomID is set as well, so lookups by gamer ID see the new
            // room whether or not it is the same object GetMember returned.
            if (MijingCache.Instance.DictGamerIDToData != null)
            {
                if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID.ToString()))
                {
                    MijingCache.Instance.DictGamerIDToData[gamerID.ToString()].RoomID = roomID;
                }
            }
            MijingCache.Instance.MonsterTag = string.Empty;
            var by = new GameEvent();
            by.addArgs(gamerID.ToString());
            by.addArgs(roomID);
            by.addArgs(isMember);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Runs even while Leaving is set, needing only DictGamerIDToData. Obj slot 0 is the
        /// leaving gamer's Guid, and Bool slot 0 decides whether the gamer is removed from
        /// GamerList or just marked as having left.
        /// </summary>
        public static void MijingLeave(Message msg)
        {
            if (MijingCache.Instance.DictGamerIDToData == null)
            {
                return;
            }
            Guid gamerID = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            bool isMember = CollectionHelper.Get<bool>(msg.Bool, 0);
            string gid = gamerID.ToString();
            if (MijingCache.Instance.DictGamerIDToHasEnterRoom.ContainsKey(gid))
            {
                MijingCache.Instance.DictGamerIDToHasEnterRoom.Remove(gid);
            }
            if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gid))
            {
                 MijingCache.Instance.DictGamerIDToData.Remove(gid);
            }
            // Each of the gamer's player controllers is destroyed together with its Tomb object.
            // The list is then cleared and the key removed, so no later lookup returns controllers
            // whose GameObjects are gone.
            if (MijingCache.Instance.DictGamerIDToListUnits.ContainsKey(gid))
            {
                List<MijingPlayerController> listUnits = MijingCache.Instance.DictGamerIDToListUnits[gid];
                listUnits.ForEach(delegate(MijingPlayerController a)
                {
                    if (a != null)
                    {
                        if (a.Tomb != null)
                        {
                            UnityEngine.Object.DestroyImmediate(a.Tomb);
                            a.Tomb = null;
                        }
                        UnityEngine.Object.DestroyImmediate(a.gameObject);
                        a = null;
                    }
                });
                listUnits.Clear();
                listUnits = null;
                MijingCache.Instance.DictGamerIDToListUnits.Remove(gid);
            }
            List<MiJingGamer> gamerList = MijingCache.Instance.MijingInfo.GamerList;
            int i = 0;
            int count = gamerList.Count;
            while (i < count)
            {
                // Members are removed from GamerList, while non-members stay with HasLeft set. The
                // break after the first match keeps RemoveAt from shifting elements under the
                // running loop, so the cached count is never read past the new end.
                if (gamerList[i].GamerID == gamerID)
                {
                    if (isMember)
                    {
                        MijingCache.Instance.MijingInfo.GamerList.RemoveAt(i);
                    }
                    else
                    {
                        gamerList[i].HasLeft = true;
                    }
                    break;
                }
                i++;
            }
            var by = new GameEvent();
            by.addArgs(gid);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Obj slot 0 is the reward item list and slot 1 the newly gained items; Bool slot 0 marks
        /// a pick. The local gamer's entry is read without a ContainsKey check, so it has to be
        /// present. A non-pick change only updates the rewards and the panel flag and produces no
        /// event.
        /// </summary>
        public static void MiJingGamerItemChange(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            List<Item> rewardItemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<Item> newItemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            bool isPick = CollectionHelper.Get<bool>(msg.Bool, 0);
            MiJingGamer member = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
            member.RewardItemList = rewardItemList;
            // New items are added to ListAddItem only on a pick, but the item panel is flagged for
            // an update for any non-empty change.
            if (newItemList.Count > 0)
            {
                if (isPick)
                {
                    ItemHelper.AddItemList(MijingCache.Instance.ListAddItem, newItemList, null);
                }
                MijingUIItemPanel.NeedUpdate = true;
            }
            // Picks are not notified directly. The event, carrying the new items and then isPick,
            // is wrapped with the message and queued through MijingHelper.AddEventQueue.
            if (isPick)
            {
                GameEvent evt = new GameEvent();
                evt.addArgs(newItemList);
                evt.addArgs(isPick);
                MiJingMessage msgTemp = new MiJingMessage();
                msgTemp.msg = msg;
                msgTemp.evt = evt;
                MijingHelper.AddEventQueue(msgTemp, true);
            }
        }

        /// <summary>
        /// Replaces the local gamer's RewardValueList with the list from Obj slot 0. The dictionary
        /// is indexed without a check, so the local gamer has to be present. No notification is
        /// sent.
        /// </summary>
        public static void MiJingGameValueChange(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            List<GameValue> rewardValueList = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            MiJingGamer member = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
            member.RewardValueList = rewardValueList;
        }

        /// <summary>
        /// Obj slot 0 is the full monster state. A known tag gets its cached object replaced, and a
        /// non-null GameObject stored under the same tag gets the state pushed into its
        /// MijingMonsterController. That object has to carry the component, because GetComponent's
        /// result is used without a check. This handler sends no notification.
        /// </summary>
        public static void MiJingMonsterTrigger(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            MiJingMonster monster = SerializationHelper.Deserialize<MiJingMonster>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(monster.Tag))
            {
                MijingCache.Instance.DictTagToEvent[monster.Tag] = monster;
            }
            if (MijingCache.Instance.DictTagToGameObject.ContainsKey(monster.Tag))
            {
                if (MijingCache.Instance.DictTagToGameObject[monster.Tag] != null)
                {
                    MijingMonsterController mmc = MijingCache.Instance.DictTagToGameObject[monster.Tag].GetComponent<MijingMonsterController>();
                    mmc.SetMijingMonster(monster);
                }
            }
        }

        /// <summary>
        /// Str slot 0 is the monster's tag, Int slot 0 the new status, Bool slot 0 isAdd and Obj
        /// slot 1 the hero list. Obj slot 0 holds either a MiJingChallangeGamer when adding or a
        /// Guid when removing, so its type depends on isAdd.
        /// </summary>
        public static void MiJingBattleMemberChange(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            int status = CollectionHelper.Get<int>(msg.Int, 0);
            bool isAdd = CollectionHelper.Get<bool>(msg.Bool, 0);
            List<MiJingChallengeHero> heroList = SerializationHelper.Deserialize<List<MiJingChallengeHero>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
           
            // The event is built before the tag check, but an unknown tag returns without
            // notifying. The fourth argument is added below: the challenger object when adding, or
            // the Guid when removing.
            GameEvent evt = new GameEvent();
            evt.addArgs(isAdd);
            evt.addArgs(tag);
            evt.addArgs(heroList);
            if (MijingCache.Instance.DictTagToEvent == null || !MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                return;
            }
            MiJingMonster m = (MijingCache.Instance.DictTagToEvent[tag] as MiJingMonster);
            
            // The int from the message is cast straight to MiJingMonsterStatus, so it has to match
            // the enum's values.
            m.Status = (MiJingMonsterStatus)status;
            m.HeroList = heroList;
            if (isAdd)
            {
                MiJingChallangeGamer gamer = SerializationHelper.Deserialize<MiJingChallangeGamer>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
                m.ChallengeList.Add(gamer);
                evt.addArgs(gamer);
            }
            else
            {
                Guid gamerid = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
                // RemoveAll drops every challenger entry with this ID, including any duplicates
                // left by repeated adds.
                m.ChallengeList.RemoveAll((MiJingChallangeGamer mm) => mm.GamerID == gamerid);
                evt.addArgs(gamerid);
            }
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Runs regardless of Leaving. Int slot 0 selects the Single, Multiple or GuildBoss history
        /// list. Any other mode, or a null list, returns without a notification.
        /// </summary>
        public static void MiJingRenewHistory(Message msg)
        {
            MiJingMode mode = (MiJingMode)CollectionHelper.Get<int>(msg.Int, 0);
            MiJingHistory history = SerializationHelper.Deserialize<MiJingHistory>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<MiJingHistory> listHistory = null;
            if (mode == MiJingMode.Single)
            {
                listHistory = LocalCache.Gamer.MiJingData.SingleHistoryList;
            }
            else
            {
                if (mode == MiJingMode.Multiple)
                {
                    listHistory = LocalCache.Gamer.MiJingData.MultipleHistoryList;
                }
                else
                {
                    if (mode == MiJingMode.GuildBoss)
                    {
                        listHistory = LocalCache.Gamer.MiJingData.GuildHistoryList;
                    }
                }
            }
            if (listHistory == null)
            {
                return;
            }
            // Entries match only when both MiJingID and UniqueID are equal. A match gets just
            // DailyTimes copied, and its other fields stay as they were. For example, stored (7,
            // U1, 1) and incoming (7, U1, 2) leave DailyTimes 2, while incoming (7, U2) is
            // appended as a new entry.
            MiJingHistory cur = listHistory.Find((MiJingHistory h) => h.MiJingID == history.MiJingID && h.UniqueID == history.UniqueID);
            if (cur == null)
            {
                listHistory.Add(history);
            }
            else
            {
                cur.DailyTimes = history.DailyTimes;
            }
            GameEvent evt = new GameEvent();
            evt.addArgs(history);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Str slot 0 is the text and Obj slot 0 the speaker's Guid. Speakers not present in
        /// DictGamerIDToData are dropped. The event, carrying the gamer ID and then the text, is
        /// queued through AddEventQueue instead of being notified directly.
        /// </summary>
        public static void MiJingTalkToSelf(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            string content = CollectionHelper.Get<string>(msg.Str, 0);
            Guid gamerid = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.DictGamerIDToData == null || !MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerid.ToString()))
            {
                return;
            }
            GameEvent evt = new GameEvent();
            evt.addArgs(gamerid.ToString());
            evt.addArgs(content);
            MiJingMessage msgTemp = new MiJingMessage();
            msgTemp.msg = msg;
            msgTemp.evt = evt;
            MijingHelper.AddEventQueue(msgTemp, true);
        }

        /// <summary>
        /// Obj slot 0 is the consumed item list and slot 1 the forged item. Both are queued as an
        /// event through AddEventQueue rather than notified directly.
        /// </summary>
        public static void MiJingItemForge(Message msg)
        {
            if(MijingCache.Instance.Leaving)
            {
                return;
            }
            List<Item> items = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            Item targetItem = SerializationHelper.Deserialize<Item>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            GameEvent evt = new GameEvent();
            evt.addArgs(items);
            evt.addArgs(targetItem);
            MiJingMessage msgTemp = new MiJingMessage();
            msgTemp.msg = msg;
            msgTemp.evt = evt;
            MijingHelper.AddEventQueue(msgTemp, true);
        }

        /// <summary>
        /// Replaces the tagged monster's HeroList with the list from Obj slot 0. The tag must map
        /// to a MiJingMonster if it is known. The notification, carrying the tag and hero list,
        /// goes out whether or not the tag was found.
        /// </summary>
        public static void MijingMonsterFormationRenew(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            List<MiJingChallengeHero> heroList = SerializationHelper.Deserialize<List<MiJingChallengeHero>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            GameEvent evt = new GameEvent();
            evt.addArgs(tag);
            evt.addArgs(heroList);
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MiJingMonster monster = MijingCache.Instance.DictTagToEvent[tag] as MiJingMonster;
                monster.HeroList = heroList;
            }
            MessageHelper.NotifyAll(msg, evt);
        }
        
        public static void MiJingGamerRevive(Message msg)
        {
            Guid gamerid = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            Guid supportedid = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        }

        /// <summary>
        /// Replaces the shop entry with the same ItemID by removing every match and appending the
        /// new entry, which moves it to the end. For example, [A, B, C] with B updated becomes [A,
        /// C, B'].
        /// </summary>
        public static void MiJingNPCBuyItem(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            int roomID = CollectionHelper.Get<int>(msg.Int, 0);
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            MiJingShopItem itemSale = SerializationHelper.Deserialize<MiJingShopItem>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.DictTagToEvent.ContainsKey(tag))
            {
                MiJingNPC npc = MijingCache.Instance.DictTagToEvent[tag] as MiJingNPC;
                npc.ShopItemList.RemoveAll((MiJingShopItem s) => s.ItemID == itemSale.ItemID);
                npc.ShopItemList.Add(itemSale);
            }
            var by = new GameEvent();
            by.addArgs(tag);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Score is set to the total from Int slot 0 rather than being increased by it. The event
        /// carries the gamer ID and then the total.
        /// </summary>
        public static void MiJingScoreRenew(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            Guid gamerID = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            int totalScore = CollectionHelper.Get<int>(msg.Int, 0);
            string gid = gamerID.ToString();
            if (MijingCache.Instance.DictGamerIDToData == null || !MijingCache.Instance.DictGamerIDToData.ContainsKey(gid))
            {
                return;
            }
            MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[gid];
            gamer.Score = totalScore;
            GameEvent evt = new GameEvent();
            evt.addArgs(gid);
            evt.addArgs(totalScore);
            MessageHelper.NotifyAll(msg, evt);
        }

        public static void MiJingLeaveReward(Message msg)
        {
            List<Item> itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<GameValue> valueList = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
        }

        /// <summary>
        /// Int slot 0 is the quest group, Obj slot 0 the gamer's Guid and slot 1 the quest. Each
        /// group holds one quest per member: all quests of that group are removed before the new
        /// one is appended. DictGamerIDToData must be non-null, and only known gamers trigger a
        /// notification.
        /// </summary>
        public static void MiJingQuestRenew(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            int group = CollectionHelper.Get<int>(msg.Int, 0);
            string gid = SerializationHelper.Deserialize<Guid>(CollectionHelper.Get<byte[]>(msg.Obj, 0)).ToString();
            MiJingQuest quest = SerializationHelper.Deserialize<MiJingQuest>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gid))
            {
                MiJingGamer member = MijingCache.Instance.DictGamerIDToData[gid];
                member.QuestList.RemoveAll((MiJingQuest q) => q.Group == group);
                member.QuestList.Add(quest);
                MessageHelper.NotifyAll(msg, null);
            }
        }

        /// <summary>
        /// VarTable holds one entry per Type. Every entry of the incoming Type is removed and the
        /// new one is appended. For example, two entries of a Type collapse to the single incoming
        /// one. MijingInfo must be set.
        /// </summary>
        public static void MiJingVarRenew(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            MiJingVar var = SerializationHelper.Deserialize<MiJingVar>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            MiJing info = MijingCache.Instance.MijingInfo;
            info.VarTable.RemoveAll((MiJingVar v) => v.Type == var.Type);
            info.VarTable.Add(var);
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// Forwards the battle result from Obj slot 0 without storing it.
        /// </summary>
        public static void MiJingBattleResult(Message msg)
        {
            if (MijingCache.Instance.Leaving)
            {
                return;
            }
            MiJingBattleResult result = SerializationHelper.Deserialize<MiJingBattleResult>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            GameEvent evt = new GameEvent();
            evt.addArgs(result);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Runs regardless of Leaving. Only the gamer data from Obj slot 1 is cached; the MiJing
        /// info from slot 0 is only forwarded in the event and is not put into MijingCache.
        /// </summary>
        public static void MiJingDetailQuery(Message msg)
        {
            MiJing info = SerializationHelper.Deserialize<MiJing>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            GamerMiJingData data = SerializationHelper.Deserialize<GamerMiJingData>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

            LocalCache.Gamer.MiJingData = data;
            GameEvent evt = new GameEvent();
            evt.addArgs(info);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Unlike the handlers that read a Guid from Obj, the gamer ID here comes from Str slot 0
        /// as a string. TotalTime is set to the value from Int slot 0, and listeners are notified
        /// only when MijingHelper.GetMember finds the gamer.
        /// </summary>
        public static void MiJingTimeChange(Message msg)
        {
            string GamerID = CollectionHelper.Get<string>(msg.Str, 0);
            int totalTime = CollectionHelper.Get<int>(msg.Int, 0);
            if (MijingCache.Instance.MijingInfo == null)
            {
                return;
            }
            MiJing info = MijingCache.Instance.MijingInfo;
            MiJingGamer member = MijingHelper.GetMember(info, GamerID);
            if (member != null)
            {
                member.TotalTime = totalTime;
                GameEvent evt = new GameEvent();
                evt.addArgs(GamerID);
                evt.addArgs(totalTime);
                MessageHelper.NotifyAll(msg, evt);
            }
        }

        /// <summary>
        /// The slot list from Obj slot 0 replaces LocalCache's list outright.
        /// </summary>
        public static void MiJingSlotDataRenew(Message msg)
        {
            List<MiJingSlotInfo> slotList = SerializationHelper.Deserialize<List<MiJingSlotInfo>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            LocalCache.Gamer.MiJingData.SlotList = slotList;
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// The card lands at CardList[card.Index], so that index has to be within the existing
        /// list. UseScore is set to the absolute value from Int slot 0, and the event carries that
        /// value followed by the card.
        /// </summary>
        public static void MiJingMemberPickCard(Message msg)
        {
            string gamerID = CollectionHelper.Get<string>(msg.Str, 0);
            int useScore = CollectionHelper.Get<int>(msg.Int, 0);
            MiJingCard card = SerializationHelper.Deserialize<MiJingCard>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            bool useRMB = CollectionHelper.Get<bool>(msg.Bool, 0);
            MiJing info = MijingCache.Instance.MijingInfo;
            MiJingGamer member = ((info != null) ? MijingHelper.GetMember(info, gamerID) : null);
            if (member != null)
            {
                member.UseScore = useScore;
                member.HasPickedCard = true;
                member.HasPickedRMBCard = useRMB;
                member.CardList[card.Index] = card;
                GameEvent evt = new GameEvent();
                evt.addArgs(member.UseScore);
                evt.addArgs(card);
                MessageHelper.NotifyAll(msg, evt);
            }
        }

        /// <summary>
        /// Runs during leave as well, needing only DictGamerIDToData. Int slots 0 to 8 are kill,
        /// pick, trigger, total and used score, kill times, exp, ladder score and used time. Only
        /// the total score, the calculated flag and the record list from Obj slot 0 are stored; the
        /// rest are just forwarded.
        /// </summary>
        public static void MiJingMemberCalculated(Message msg)
        {
            if(MijingCache.Instance == null)
            {
                return;
            }
            if (MijingCache.Instance.DictGamerIDToData == null)
            {
                return;
            }
            string gamerID = CollectionHelper.Get<string>(msg.Str, 0);
            int killScore = CollectionHelper.Get<int>(msg.Int, 0);
            int pickScore = CollectionHelper.Get<int>(msg.Int, 1);
            int triggerScore = CollectionHelper.Get<int>(msg.Int, 2);
            int totalScore = CollectionHelper.Get<int>(msg.Int, 3);
            int useScore = CollectionHelper.Get<int>(msg.Int, 4);
            int killTimes = CollectionHelper.Get<int>(msg.Int, 5);
            int exp = CollectionHelper.Get<int>(msg.Int, 6);
            int ladderScore = CollectionHelper.Get<int>(msg.Int, 7);
            int usedTime = CollectionHelper.Get<int>(msg.Int, 8);
            bool isRecord = CollectionHelper.Get<bool>(msg.Bool, 0);
            List<MiJingMemberScoreRecord> record = SerializationHelper.Deserialize<List<MiJingMemberScoreRecord>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.DictGamerIDToData.ContainsKey(gamerID) == false) return;
            MiJingGamer member = MijingCache.Instance.DictGamerIDToData[gamerID];
            if (member == null)
            {
                return;
            }
            member.FinalScore = totalScore;
            member.HasCalculated = true;
            member.ScoreRecordList = record;
            // The argument order differs from the slot order: isRecord comes after exp and before
            // ladderScore and usedTime, so listeners index it at position 8.
            var by = new GameEvent();
            by.addArgs(gamerID);
            by.addArgs(killScore);
            by.addArgs(pickScore);
            by.addArgs(triggerScore);
            by.addArgs(totalScore);
            by.addArgs(useScore);
            by.addArgs(killTimes);
            by.addArgs(exp);
            by.addArgs(isRecord);
            by.addArgs(ladderScore);
            by.addArgs(usedTime);
            MessageHelper.NotifyAll(msg, by);
        }

        /// <summary>
        /// Finds the slot whose activity UniqueID, as a string, equals Str slot 0; slots without an
        /// activity are skipped. The daily records and try count are replaced only when a slot
        /// matches, but the notification goes out either way.
        /// </summary>
        public static void MiJingTryAgain(Message msg)
        {
            string uniqueID = CollectionHelper.Get<string>(msg.Str, 0);
            int dailyTryTimes = CollectionHelper.Get<int>(msg.Int, 0);
            List<MiJingMemberScoreRecord> dailyRecord = SerializationHelper.Deserialize<List<MiJingMemberScoreRecord>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            MiJingSlotInfo mm = LocalCache.Gamer.MiJingData.SlotList.Find((MiJingSlotInfo s) => s.MiJingActivity != null && s.MiJingActivity.UniqueID.ToString() == uniqueID);
            if (mm != null)
            {
                mm.DailyRecordList = dailyRecord;
                mm.TryTimes = dailyTryTimes;
            }
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// Only the single-mode history is reset to an empty list. Multiple and guild histories are
        /// kept, and no notification is sent.
        /// </summary>
        public static void MiJingHistoryReset(Message msg)
        {
            LocalCache.Gamer.MiJingData.SingleHistoryList = new List<MiJingHistory>();
        }

        /// <summary>
        /// The drop item ID and tag are queued as an event. The second AddEventQueue argument is
        /// true only when the loaded level is named "MijingScene", and false otherwise.
        /// </summary>
        public static void MiJingBossDown(Message msg)
        {
            int dropItemID = CollectionHelper.Get<int>(msg.Int, 0);
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            GameEvent evt = new GameEvent();
            evt.addArgs(dropItemID);
            evt.addArgs(tag);
            MiJingMessage msgTemp = new MiJingMessage();
            msgTemp.msg = msg;
            msgTemp.evt = evt;
            if (LoadManager.loadedLevelName == "MijingScene")
            {
                MijingHelper.AddEventQueue(msgTemp, true);
            }
            else
            {
                MijingHelper.AddEventQueue(msgTemp, false);
            }
        }

        /// <summary>
        /// Queues the bare message without setting an event on the MiJingMessage, using the same
        /// scene-name test as MiJingBossDown for the second argument.
        /// </summary>
        public static void MiJingMonsterAllDown(Message msg)
        {
            MiJingMessage msgTemp = new MiJingMessage();
            msgTemp.msg = msg;
            if (LoadManager.loadedLevelName == "MijingScene")
            {
                MijingHelper.AddEventQueue(msgTemp, true);
            }
            else
            {
                MijingHelper.AddEventQueue(msgTemp, false);
            }
        }

        public static void MiJingUseKey(Message msg)
        {
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// Each card from Obj slot 0 replaces the whole entry at its Index in the member's
        /// CardList, so every index has to be in range. Listeners are notified only when MijingInfo
        /// is set and the member exists.
        /// </summary>
        public static void MiJingCardRenewCost(Message msg)
        {
            string gamerID = CollectionHelper.Get<string>(msg.Str, 0);
            List<MiJingCard> cardList = SerializationHelper.Deserialize<List<MiJingCard>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            MiJing info = MijingCache.Instance.MijingInfo;
            MiJingGamer member = ((info != null) ? MijingHelper.GetMember(info, gamerID) : null);
            if (member != null)
            {
                for (int i = 0, c = cardList.Count; i < c; i++)
                {
                    MiJingCard card = cardList[i];
                    member.CardList[card.Index] = card;
                }
                GameEvent evt = new GameEvent();
                evt.addArgs(cardList);
                MessageHelper.NotifyAll(msg, evt);
            }
        }

        /// <summary>
        /// Keeps one best record per MiJingID by removing every match and appending the new one. It
        /// also removes that ID's entry from MiJingQueryLadderTimeTable.
        /// </summary>
        public static void MiJingBestRecordRenew(Message msg)
        {
            MiJingBestRecord his = SerializationHelper.Deserialize<MiJingBestRecord>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            LocalCache.Gamer.MiJingData.BestRecordList.RemoveAll((MiJingBestRecord h) => h.MiJingID == his.MiJingID);
            LocalCache.Gamer.MiJingData.BestRecordList.Add(his);
            if (LocalCache.MiJingQueryLadderTimeTable.ContainsKey(his.MiJingID))
            {
                LocalCache.MiJingQueryLadderTimeTable.Remove(his.MiJingID);
            }
            MessageHelper.NotifyAll(msg, null);
        }
        
        /// <summary>
        /// Both lists replace the member's CardList and ScoreRecordList whole, unlike
        /// MiJingCardRenewCost, which patches single indices.
        /// </summary>
        public static void MiJingMemberCardList(Message msg)
        {
            string gamerID = CollectionHelper.Get<string>(msg.Str, 0);
            List<MiJingCard> cardList = SerializationHelper.Deserialize<List<MiJingCard>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<MiJingMemberScoreRecord> recordList = SerializationHelper.Deserialize<List<MiJingMemberScoreRecord>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            MiJing info = MijingCache.Instance.MijingInfo;
            MiJingGamer member = ((info != null) ? MijingHelper.GetMember(info, gamerID) : null);
            if (member != null)
            {
                member.CardList = cardList;
                member.ScoreRecordList = recordList;
                MessageHelper.NotifyAll(msg, null);
            }
        }
        
        /// <summary>
        /// The daily forge count from Int slot 0 is stored as an absolute value. The forged item is
        /// only forwarded.
        /// </summary>
        public static void MiJingKeyForge(Message msg)
        {
            Item item = SerializationHelper.Deserialize<Item>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            int forgeTimes = CollectionHelper.Get<int>(msg.Int, 0);
            LocalCache.Gamer.MiJingData.DailyForgeTreasureKeyTimes = forgeTimes;
            GameEvent evt = new GameEvent();
            evt.addArgs(item);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// The top-ladder list replaces LocalCache's list outright, and the same list object is
        /// passed to listeners.
        /// </summary>
        public static void MiJingTopLadderList(Message msg)
        {
            List<MiJingLadderTopDisplay> displayList = SerializationHelper.Deserialize<List<MiJingLadderTopDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            LocalCache.MijingLadderListTop5 = displayList;
            GameEvent evt = new GameEvent();
            evt.addArgs(displayList);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// No cache is updated. Listeners receive maxHp and then damage; the tag and hp are read
        /// but not passed on.
        /// </summary>
        public static void MiJingMonsterHPChange(Message msg)
        {
            string tag = CollectionHelper.Get<string>(msg.Str, 0);
            int hp = CollectionHelper.Get<int>(msg.Int, 0);
            int maxHp = CollectionHelper.Get<int>(msg.Int, 1);
            double damage = CollectionHelper.Get<double>(msg.Dbl, 0);
            GameEvent evt = new GameEvent();
            evt.addArgs(maxHp);
            evt.addArgs(damage);
            MessageHelper.NotifyAll(msg, evt);
        }

        public static void MiJingBossDamageRenew(Message msg)
        {
            BossDamageTable table = SerializationHelper.Deserialize<BossDamageTable>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        }

        /// <summary>
        /// The invite is appended only when the current MijingInfo's UniqueID, as a string, equals
        /// Str slot 0, and duplicates are not checked. The notification goes out either way.
        /// </summary>
        public static void MiJingInviteRenew(Message msg)
        {
            string uniqueID = CollectionHelper.Get<string>(msg.Str, 0);
            MiJingInvite invite = SerializationHelper.Deserialize<MiJingInvite>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (MijingCache.Instance.MijingInfo != null && MijingCache.Instance.MijingInfo.UniqueID.ToString() == uniqueID)
            {
                MijingCache.Instance.MijingInfo.InviteList.Add(invite);
            }
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// HasMiJingInvite is set before the source lookup, so it stays set even when the MiJing ID
        /// has no source and the handler returns early.
        /// </summary>
        public static void MiJingInvite(Message msg)
        {
            int mijingID = CollectionHelper.Get<int>(msg.Int, 0);
            string uniqueID = CollectionHelper.Get<string>(msg.Str, 0);
            string gamerName = CollectionHelper.Get<string>(msg.Str, 1);
            LocalCache.Gamer.HasMiJingInvite = true;
            MiJingSource mSource = SourceCache<MiJingSource>.GetSource(mijingID);
            if (mSource == null)
            {
                return;
            }
            GameEvent nevt = new GameEvent();
            // The translated text is formatted with the inviter's name as {0} and the MiJing
            // source's name as {1}, and it is broadcast as a client message notice.
            nevt.addArgs(string.Format(TranslationHelper.Translate("Msg_XYQNYQTZDRMJX"), gamerName, mSource.Name));
            ClientNotifier.GetInstance().NotifyAll(GameLogType.ClientMessageNotify_Client, nevt);
            GameEvent evt = new GameEvent();
            evt.addArgs(uniqueID);
            evt.addArgs(gamerName);
            evt.addArgs(mijingID);
            MessageHelper.NotifyAll(msg, null);
        }

        public static void MiJingGuildOpen(Message msg)
        {
            int mijingID = CollectionHelper.Get<int>(msg.Int, 0);
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// Shows a translated notice and then sends a QueryMultipleMiJingList request instead of
        /// updating any state. The ID and name from the message are read but not used here.
        /// </summary>
        public static void MiJingNewMultipleFound(Message msg)
        {
            int mijingID = CollectionHelper.Get<int>(msg.Int, 0);
            string name = CollectionHelper.Get<string>(msg.Str, 0);
            GameEvent nevt = new GameEvent();
            nevt.addArgs(TranslationHelper.Translate("Msg_NFXLYSDMJ"));
            ClientNotifier.GetInstance().NotifyAll(GameLogType.ClientMessageNotify_Client, nevt);
            ClientHelper.SendRequest(ClientListener.getInstance(), GameRequestType.QueryMultipleMiJingList);
        }

        /// <summary>
        /// Obj slot 0 is the present list and slot 1 the reservation list. Only present entries get
        /// IsMine set, by comparing the creator's name with the local gamer's name.
        /// </summary>
        public static void MiJingMultipleQuery(Message msg)
        {
            List<MiJingDisplay> presentList = SerializationHelper.Deserialize<List<MiJingDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<MiJingDisplay> reservationList = SerializationHelper.Deserialize<List<MiJingDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            presentList.ForEach(delegate(MiJingDisplay t)
            {
                t.IsMine = (t.CreateGamerName == LocalCache.Gamer.GamerName);
            });
            // The display list is rebuilt with present entries first, then reservations. For
            // example, two present entries and one reservation give three entries, with the
            // reservation last.
            LocalCache.Gamer.MiJingDisplayList.Clear();
            LocalCache.Gamer.MiJingDisplayList.AddRange(presentList);
            LocalCache.Gamer.MiJingDisplayList.AddRange(reservationList);
            MessageHelper.NotifyAll(msg, null);
        }

        public static void MiJingGuildBattleResult(Message msg)
        {
            MiJingGuildBattleResult result = SerializationHelper.Deserialize<MiJingGuildBattleResult>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            GameEvent evt = new GameEvent();
            evt.addArgs(result);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Int slot 0 is cast to GameExceptionType and forwarded as the enum value.
        /// </summary>
        public static void MiJingException(Message msg)
        {
            GameExceptionType exp = (GameExceptionType)CollectionHelper.Get<int>(msg.Int, 0);
            GameEvent evt = new GameEvent();
            evt.addArgs(exp);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Keeps one top-ladder display per MiJingID. Find and Remove drop only the first match,
        /// and the new display is appended at the end, so list order shifts on every update.
        /// Listeners get an empty event.
        /// </summary>
        public static void MiJingTopLadder(Message msg)
        {
            MiJingLadderTopDisplay display = SerializationHelper.Deserialize<MiJingLadderTopDisplay>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            MiJingLadderTopDisplay ldtd = LocalCache.MijingLadderListTop5.Find((MiJingLadderTopDisplay t) => t.MiJingID == display.MiJingID);
            if (ldtd != null)
            {
                LocalCache.MijingLadderListTop5.Remove(ldtd);
            }
            LocalCache.MijingLadderListTop5.Add(display);
            GameEvent evt = new GameEvent();
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Forwards the MiJing ID, unique ID and creator name in that order, with no state change.
        /// </summary>
        public static void MiJingMultipleOpen(Message msg)
        {
            int mijingID = CollectionHelper.Get<int>(msg.Int, 0);
            string uniqueID = CollectionHelper.Get<string>(msg.Str, 0);
            string createName = CollectionHelper.Get<string>(msg.Str, 1);
            GameEvent evt = new GameEvent();
            evt.addArgs(mijingID);
            evt.addArgs(uniqueID);
            evt.addArgs(createName);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Replaces a display in place at the index whose UniqueID matches. A display that is not
        /// already in the list is ignored rather than appended, unlike the other upserts here.
        /// </summary>
        public static void MiJingGuildDisplayRenew(Message msg)
        {
            MiJingDisplay display = SerializationHelper.Deserialize<MiJingDisplay>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<MiJingDisplay> list = LocalCache.Gamer.MiJingDisplayList;
            int index = list.FindIndex((MiJingDisplay t) => t.UniqueID == display.UniqueID);
            if (index > -1)
            {
                list[index] = display;
            }
            GameEvent evt = new GameEvent();
            MessageHelper.NotifyAll(msg, evt);
        }

        public static void MiJingInviteQuery(Message msg)
        {
            List<GamerMiJingInviteDisplay> presentList = SerializationHelper.Deserialize<List<GamerMiJingInviteDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<GamerMiJingInviteDisplay> presentFriendship = SerializationHelper.Deserialize<List<GamerMiJingInviteDisplay>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            GameEvent evt = new GameEvent();
            evt.addArgs(presentList);
            evt.addArgs(presentFriendship);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Merges records by MiJingID into the cached best records: matches are overwritten through
        /// CollectionHelper.Set and new IDs are appended. A null list returns without a
        /// notification, and null entries are skipped.
        /// </summary>
        public static void MiJingBestRecordQuery(Message msg)
        {
            List<MiJingBestRecord> bestRecordList = SerializationHelper.Deserialize<List<MiJingBestRecord>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            if (bestRecordList == null)
            {
                return;
            }
            for (int i = 0; i < bestRecordList.Count; i++)
            {
                MiJingBestRecord bestRecord = CollectionHelper.Get<MiJingBestRecord>(bestRecordList, i);
                if (bestRecord == null)
                {
                    continue;
                }
                // bestRecord is declared inside the loop body, so each lambda captures that
                // iteration's record.
                int index = LocalCache.Gamer.MiJingData.BestRecordList.FindIndex((MiJingBestRecord t) => t.MiJingID == bestRecord.MiJingID);
                if (index >= 0)
                {
                    CollectionHelper.Set<MiJingBestRecord>(LocalCache.Gamer.MiJingData.BestRecordList, index, bestRecord, null, true);
                }
                else
                {
                    LocalCache.Gamer.MiJingData.BestRecordList.Add(bestRecord);
                }
            }
            GameEvent evt = new GameEvent();
            evt.addArgs(bestRecordList);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// Only the Item of the local gamer's card with the same Index is replaced; the card's
        /// other fields are kept, and indices with no match are ignored. RedropCardTimes is set to
        /// the absolute count from Int slot 0. Listeners are notified even when the member is
        /// missing.
        /// </summary>
        public static void MiJingCardRedrop(Message msg)
        {
            List<MiJingCard> dropCard = SerializationHelper.Deserialize<List<MiJingCard>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            int DropTimes = CollectionHelper.Get<int>(msg.Int, 0);
            MiJing info = MijingCache.Instance.MijingInfo;
            MiJingGamer member = ((info != null) ? MijingHelper.GetMember(info, LocalCache.Gamer.GamerID) : null);
            if (member != null)
            {
                for (int i = 0; i < dropCard.Count; i++)
                {
                    MiJingCard mijingCard = CollectionHelper.Get<MiJingCard>(dropCard, i);
                    MiJingCard mm = member.CardList.Find((MiJingCard c) => c.Index == mijingCard.Index);
                    if (mm != null)
                    {
                        mm.Item = mijingCard.Item;
                    }
                }
                member.RedropCardTimes = DropTimes;
                Logger.Log("秘境的玩家RedropCardTimes次数" + DropTimes);
            }
            else
            {
                Logger.Log("秘境的玩家Member空了");
            }
            GameEvent evt = new GameEvent();
            evt.addArgs(dropCard);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// For each unpicked card, copies just the cost type and cost value into the auto card with
        /// the same Index; its Item stays untouched. The inner braces only scope the loop.
        /// </summary>
        public static void MiJingAutoCardRenew(Message msg)
        {
            List<MiJingCard> unpickdList = SerializationHelper.Deserialize<List<MiJingCard>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            {
                for (int i = 0; i < unpickdList.Count; i++)
                {
                    MiJingCard unpickedCard = CollectionHelper.Get<MiJingCard>(unpickdList, i);
                    MiJingCard mm = LocalCache.Gamer.MiJingData.AutoMiJingData.CardList.Find((MiJingCard c) => c.Index == unpickedCard.Index);
                    if (mm != null)
                    {
                        mm.CostType = unpickedCard.CostType;
                        mm.CostValue = unpickedCard.CostValue;
                    }
                }
            }
            MessageHelper.NotifyAll(msg, null);
        }

        /// <summary>
        /// The auto data from Obj slot 0 replaces the cached AutoMiJingData outright.
        /// </summary>
        public static void MiJingAutoResult(Message msg)
        {
            AutoMiJingData data = SerializationHelper.Deserialize<AutoMiJingData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            LocalCache.Gamer.MiJingData.AutoMiJingData = data;
            MessageHelper.NotifyAll(msg, null);
        }
        
        /// <summary>
        /// Same per-index Item patch as MiJingCardRedrop, but applied to AutoMiJingData's cards.
        /// The redrop count is stored first as an absolute value.
        /// </summary>
        public static void MiJingAutoCardRedrop(Message msg)
        {
            List<MiJingCard> dropCard = SerializationHelper.Deserialize<List<MiJingCard>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            int dropTimes = CollectionHelper.Get<int>(msg.Int, 0);
            LocalCache.Gamer.MiJingData.AutoMiJingData.RedropTimes = dropTimes;
            for (int i = 0; i < dropCard.Count; i++)
            {
                MiJingCard mijingCard = CollectionHelper.Get<MiJingCard>(dropCard, i);
                MiJingCard mm = LocalCache.Gamer.MiJingData.AutoMiJingData.CardList.Find((MiJingCard c) => c.Index == mijingCard.Index);
                if (mm != null)
                {
                    mm.Item = mijingCard.Item;
                }
            }
            GameEvent evt = new GameEvent();
            evt.addArgs(dropCard);
            MessageHelper.NotifyAll(msg, evt);
        }
        
        /// <summary>
        /// A null card returns without a notification. The matching auto card takes the new Item,
        /// and UsedScore grows by CostValue unless the cost type is RMB. For example, UsedScore 30
        /// and a non-RMB cost of 20 give 50, while an RMB cost leaves 30.
        /// </summary>
        public static void MiJingMemberPickCardAuto(Message msg)
        {
            MiJingCard card = SerializationHelper.Deserialize<MiJingCard>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            bool useRMB = CollectionHelper.Get<bool>(msg.Bool, 0);
            if (card == null)
            {
                return;
            }
            LocalCache.Gamer.MiJingData.AutoMiJingData.HasPickedRMBCard = useRMB;
            MiJingCard mm = LocalCache.Gamer.MiJingData.AutoMiJingData.CardList.Find((MiJingCard c) => c.Index == card.Index);
            if (mm != null)
            {
                mm.Item = card.Item;
                if (card.CostType != GameValueType.RMB)
                {
                    LocalCache.Gamer.MiJingData.AutoMiJingData.UsedScore += card.CostValue;
                }
            }
            // mm is null in the event when no auto card has the same Index.
            GameEvent evt = new GameEvent();
            evt.addArgs(mm);
            evt.addArgs(useRMB);
            MessageHelper.NotifyAll(msg, evt);
        }

        /// <summary>
        /// The AutoMiJingData from Obj slot 2 replaces the cached one, and listeners get a null
        /// event, so they read the result from LocalCache.
        /// </summary>
        public static void MiJingAutoReward(Message msg)
        {
            List<Item> itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
            List<GameValue> valueList = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
            AutoMiJingData data = SerializationHelper.Deserialize<AutoMiJingData>(CollectionHelper.Get<byte[]>(msg.Obj, 2));
            LocalCache.Gamer.MiJingData.AutoMiJingData = data;
            MessageHelper.NotifyAll(msg, null);
        }
    }
}
