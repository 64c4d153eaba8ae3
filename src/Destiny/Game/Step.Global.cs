/*
 * Story step handlers for global effects. Each static Do reads its parameters by position from
 * story.curStep.ListData through LinqHelper, with per-field defaults. It then acts on shared
 * singletons such as UnitContainer, BattleCache, UIContainer and the factories, and reports
 * completion through story.StepFinish(story.curIndex). Most steps finish synchronously. The
 * expression step can instead hand StepFinish to the spawned bubble and may call story.Next. The
 * big-dialogue step hands the story to the dialogue UI without finishing it, and the teleporter
 * and interface-item steps skip their work but still finish when the map differs from the current
 * one.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game  {
	// 全局
	internal class Global_AutoOpenChest {
		
		/// <summary>
		/// Turns on automatic pickup of dropped items, then finishes at once.
		/// </summary>
		public static void Do(StoryControl story) {	
			DropItemManager.SetAutoGetDropItem();
			
			story.StepFinish(story.curIndex);
		}
	}
	
    internal class Global_BossWarning {

        public static void Do(StoryControl story) {

            var battleUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIBossWarning, Vector3.zero);
            // The warning UI is destroyed three seconds after creation, but the step finishes
            // immediately without waiting for it.
            UnityEngine.Object.Destroy(battleUI.gameObject, 3);
            
            story.StepFinish(story.curIndex);
        }
    }
		
	internal class Global_ChangeCategory {
		
		public static void Do(StoryControl story) {	
            // Entries: 0 mob ID, 1 mob tag, 2 category to search, 3 new category, 4 maximum number
            // of units to change (default 1).
            var listData = story.curStep.ListData;
			var curMobID = LinqHelper.GetInt(listData,0);
			var curMobIDTag = LinqHelper.GetString(listData,1);
            var curCategory = LinqHelper.GetEnum<FacadeCategoryEnum>(listData,2);
            var newCategory = LinqHelper.GetEnum<FacadeCategoryEnum>(listData,3);
            var num = LinqHelper.GetInt(listData,4,1);

			List<MobController> listMobs = null;
			// An ID of 0 with an empty tag means no specific unit was named, so every controller
			// in the searched category is taken instead, each converted with as MobController.
			if(curMobID == 0 && curMobIDTag == string.Empty)
			{
				//表格里没有填
				List<BaseController> sourceList = UnitContainer.Instance.GetControllerFromCategory(curCategory);
				if(sourceList != null && sourceList.Count > 0)
				{
					listMobs = new List<MobController>();
					sourceList.ForEach( controller => listMobs.Add(controller as MobController));
				}
			}else
			{
				listMobs = UnitContainer.Instance.GetControllerByMobIDTag(curMobID, curMobIDTag);
			}
				
			if(listMobs != null)
			{				
				int count = listMobs.Count;
				// Only the first num units are changed. With five matches and num 2, indices 0 and
				// 1 change and the loop breaks at i = 2; num 0 changes none. The gamer ID from
				// LocalCache is passed along with the new category.
				for(int i=0;i<count;i++)
				{
					if(i>=num)
					{
						break;
					}
					listMobs[i].ChangeCategory (newCategory, LocalCache.Gamer.GamerID);
				}
			}
			
			story.StepFinish(story.curIndex);
		}
	}
	
	public class Global_ChangeTimeScale {
		
		public static void Do(StoryControl story) {	
			var listStr = story.curStep.ListData;
			
			// Entry 0 is the factor (default 1). It is stored in BattleCache and also multiplied
			// into Time.timeScale, so it compounds with the active scale: a current scale of 0.5
			// and a factor of 0.5 leave 0.25.
			BattleCache.GetInstance().StoryTimeScale = LinqHelper.GetFloat(listStr,0,1);
			Time.timeScale *= BattleCache.GetInstance().StoryTimeScale;
			
			story.StepFinish(story.curIndex);
		}
	}
	
	internal class Global_ClearCheckPointUI {
		
		public static void Do(StoryControl story) {	
			List<Transform> listDST = new List<Transform>();
			// Only the quest table's first child is collected and destroyed; Unity's Destroy takes
			// effect at the end of the frame.
			listDST.Add(UIContainer.Instance.UIQuestTable.transform.GetChild(0));
			
			
			var listDestroyTransform = listDST;
			int count = listDestroyTransform.Count;
			for(int i=0;i<count;i++)
			{
				UnityEngine.Object.Destroy(listDestroyTransform[i].gameObject);
			}
			
			story.StepFinish(story.curIndex);
		}
	}
		
	public class Global_CreateItem
	{		
		public static void Do(StoryControl story) {
            // Entries: 0 asset name, 1 named position, 2 item tag, 3 interface, 4 interface
            // over-type; the last two go straight to SetParams.
            var listStr = story.curStep.ListData;
			
			var resourceName = LinqHelper.GetString(listStr,0);
			var TransformName = LinqHelper.GetString(listStr,1);
			var itemTag = LinqHelper.GetString(listStr,2);
			var itemInterface = LinqHelper.GetString(listStr,3);
			var interfaceOverType = LinqHelper.GetString(listStr,4);
			
			GameObject itemObj = AssetBundleLoader.getInstance().CreateGameObject(resourceName, 0,0,0);
			// A failed asset load still finishes the step, so the story does not stall on a
			// missing resource.
			if(itemObj == null)
			{
				story.StepFinish(story.curIndex);
				return;
			}
			
			// The item takes position, rotation and scale from the named transform record held by
			// UnitContainer.
			var transformData = UnitContainer.Instance.GetPosition(TransformName);
			
			itemObj.transform.position = transformData.Position;
			itemObj.transform.eulerAngles = transformData.EulerAngles;
			itemObj.transform.localScale = transformData.Scale;
			
			BattleItemController itemController = itemObj.GetComponent<BattleItemController>();
			itemController.SetParams(itemInterface, interfaceOverType);
			itemController.ItemTag = itemTag;
			
			// The item is registered in three places: the core executor for per-frame updates, the
			// battle facade's Item observers, and UnitContainer's Item category under its tag.
			// This lets later steps such as the explore step find it by tag.
			GameControl.Instance.CoreExecutor.AddExecutable(itemController);
			BattleFacade.GetInstance().AddObserverToCategory(itemController, FacadeCategoryEnum.Item);
			UnitContainer.Instance.AddControllerToCategory (itemController, FacadeCategoryEnum.Item, 0, itemTag, "Item");
			
			story.StepFinish(story.curIndex);    
		}
	}
	
	internal class Global_CreateTeleporter {
		
		public static void Do(StoryControl story) {
			var listStr = story.curStep.ListData;
			
			var mobID = LinqHelper.GetInt(listStr,0);
			var mobTag = LinqHelper.GetString(listStr,1);
			// Entry 4 is the teleporter's map. Entries 2, 3, 5 and 6 are read only after the map
			// check passes.
			var mapIndex = LinqHelper.GetInt(listStr,4);
			// For another map, the unit is created only if StoryPreManager reports it is needed
			// for the current map, keyed as "mobID|tag"; for example, mob 101 with tag "A" gives
			// "101|A". Otherwise the step just finishes.
			if(mapIndex != BattleCache.GetInstance().curMapIndex)
			{
				var unitKey = mobID + "|" + mobTag;
				if(!StoryPreManager.NeedCreateUnitInMainStory(BattleCache.GetInstance().curMapIndex, unitKey))
				{
					story.StepFinish(story.curIndex);
					return;
				}
			}
			
			var transformName = LinqHelper.GetString(listStr,2);
			var aiState = LinqHelper.GetEnum<AIEnum>(listStr,3);
			var teleportTarget = LinqHelper.GetString(listStr,5);
			var unitParam = LinqHelper.GetInt(listStr,6);
			
			// The position is looked up for the teleporter's own map index, with the extra flag
			// set to true.
			var transformData = UnitContainer.Instance.GetPosition(transformName, mapIndex, true);
			var position = transformData.Position;
			var eulerAngles = transformData.EulerAngles;
			var scale = transformData.Scale;
			
			// The unit is created neutral. Only if it is an NPCExploreController does it get
			// explore type 20, with entry 5 as its single target.
			BaseController unit = MobFactory.CreateUnit(mobID, mobTag, position, eulerAngles, 1, 1, aiState, FacadeCategoryEnum.Neutral, scale, mapIndex, unitParam, 0);
			NPCExploreController explore = unit as NPCExploreController;
			if(explore != null)
			{
				explore.SetExplore(20, new string[] { teleportTarget });
			}
			
			story.StepFinish(story.curIndex);
		}
	}
	
	internal class Global_CreateUI {
		
		public static void Do(StoryControl story) {
			var listStr = story.curStep.ListData;
			
			var resourceName = LinqHelper.GetString(listStr,0);
			// Position and scale arrive as "x|y" strings defaulting to "0|0" and "1|1". They
			// become local position (x, y, 0) and local scale (x, y, 1) through float.Parse, so a
			// malformed string throws.
			var positionStr = LinqHelper.GetString(listStr,1,"0|0");
			var scaleStr = LinqHelper.GetString(listStr,2,"1|1");
			var moveTimeStr = LinqHelper.GetString(listStr,3,"0");
			var moveTargetStr = LinqHelper.GetString(listStr,4,"0|0");
			
			var positionArr = positionStr.Split('|');
			var position = new Vector3(float.Parse(positionArr[0]), float.Parse(positionArr[1]), 0);
			var scaleArr = scaleStr.Split('|');
			var scale = new Vector3(float.Parse(scaleArr[0]), float.Parse(scaleArr[1]), 1);
			
			var battleUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.CreateInStory, Vector3.zero, resourceName);
			battleUI.localScale = scale;
			battleUI.localPosition = position;
			
			// Movement is set up only when the time string is not exactly "0" and the created UI
			// has a BattleUIMove. For example, time "1.5" with target "100|-50" passes (100, -50,
			// 0) and 1.5 to SetData.
			if(moveTimeStr != "0")
			{
				BattleUIMove uiMove = battleUI.GetComponent<BattleUIMove>();
				if(uiMove != null)
				{
					var targetArr = moveTargetStr.Split('|');
					var target = new Vector3(float.Parse(targetArr[0]), float.Parse(targetArr[1]), 0);
					var moveTime = float.Parse(moveTimeStr);
					uiMove.SetData(target, moveTime);
				}
			}
			
			story.StepFinish(story.curIndex);
		}
	}
    
	public class Global_CreateWanted {
		
		public static void Do(StoryControl story) {
			// Finishes at once with no other effect.
			story.StepFinish(story.curIndex);
		}
	}
	
	public class Global_CreateWaveUnit {
		
		public static void Do(StoryControl story) {	
			var listStr = story.curStep.ListData;
			
			var TransformName = LinqHelper.GetString(listStr,0);
			var aiState = LinqHelper.GetEnum<AIEnum>(listStr,1);
			
			// The wave is spawned at the named transform's position, with the AI state from entry
			// 1.
			var transformData = UnitContainer.Instance.GetPosition (TransformName);
			BattleWaveManager.CreateWave (transformData.Position, aiState);
			
			story.StepFinish(story.curIndex);	
		}
	}
	
	public class Global_Drop {
		
		public static void Do(StoryControl story) {	
            var listStr = story.curStep.ListData;
			
			var dropType = LinqHelper.GetInt(listStr, 0);
			var ItemNumStr = LinqHelper.GetString(listStr, 1, "0");
			var ItemIDStr = LinqHelper.GetString(listStr, 2, "1");
			var mobID = LinqHelper.GetInt(listStr, 3);
			var mobIDTag = LinqHelper.GetString(listStr, 4);
			var resourceType = LinqHelper.GetBool(listStr, 5);
			
			var transformName = LinqHelper.GetString(listStr, 6);
			
			List<Item> dropItems = new List<Item>();
			int gold = 0;
			int hp = 0;
			int energy = 0;
			int combo = 0;
			
			// Entry 1 is a comma list of kind codes and entry 2 the matching comma list of values,
			// paired by position. For example, "0,1" with "2001,50" drops one item with ID 2001
			// and sets gold to 50. Entry 2 needs at least as many elements as entry 1, or the
			// indexing throws.
			var itemIDs = ItemNumStr.Split(',');
			var itemNums = ItemIDStr.Split(',');
            var jCount = itemIDs.Length;
            for(int j = 0; j < jCount; j++)
			{
                var str = itemIDs[j];
				// Code 0 adds one item per occurrence, each with Number 1. Codes 1 to 4 overwrite
				// rather than add, so "1,1" with "10,20" leaves gold at 20. Any other code is
				// ignored.
				switch(str)
				{
					case "0":
						var item = new Item()
                            {
                                ItemID = int.Parse(itemNums[j]), Number = 1
                            };
						dropItems.Add(item);
						break;
					case "1":
						gold = int.Parse(itemNums[j]);
						break;
					case "2":
						hp = int.Parse(itemNums[j]);
						break;
					case "3":
						energy = int.Parse(itemNums[j]);
						break;
					case "4":
						combo = int.Parse(itemNums[j]);
						break;
				}
			}
			
			var dropPosition = UnitContainer.Instance.GetPosition(transformName);		
			var controllerList = UnitContainer.Instance.GetControllerByMobIDTag(mobID, mobIDTag);
            if(controllerList == null)
            {
                controllerList = new List<MobController>();
            }

			// With mob ID 0 or no matching unit, the first Hero controller becomes the drop source
			// instead. The list is cleared first so only that hero remains.
			if(mobID == 0 || controllerList.Count == 0)
			{
			    controllerList.Clear();
				var heroListMobs = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
                controllerList.Add(heroListMobs[0] as MobController);
			}
			
		    // Only the first source unit's position is used, and it is passed alongside the target
		    // position to DropItemManager.
		    var mobTransform = controllerList[0].transform.position;    
            // Drop type 0 spawns a chest through DropChestMulty; any other value uses DropMulty
            // with the same arguments.
            if (dropType == 0){
			//箱子
                DropItemManager.DropChestMulty(dropPosition.Position, resourceType, mobTransform, dropItems, gold, hp, energy, combo);
            }else{
                DropItemManager.DropMulty(dropPosition.Position, resourceType, mobTransform, dropItems, gold, hp, energy, combo);
			}
			story.StepFinish(story.curIndex);	
		} 
	}
	
	internal class Global_EnterBattle {
		
		public static void Do(StoryControl story) {	
            var listStr = story.curStep.ListData;
			
			var stageIndex = LinqHelper.GetInt(listStr,0 );			
			// Entry 0 is the stage index handed to BattleEnter, and the step is still finished
			// afterwards.
			GameControl.Instance.BattleEnter (stageIndex);
			
			story.StepFinish(story.curIndex);
		}
	}
	
	internal class Global_Exit {
		
		public static void Do(StoryControl story) {	
            var listStr = story.curStep.ListData;
			
			// ExitGame runs before StepFinish is called.
			GameControl.Instance.ExitGame();

			story.StepFinish(story.curIndex);
		}
	}
	    
	internal class Global_Explore {
		
		public static void Do(StoryControl story) {	
			var listStr = story.curStep.ListData;
			
			// Entry 1 serves as both the mob tag and the item tag; entry 2 is the explore type
			// (default 1).
			var mobID = LinqHelper.GetInt(listStr,0 );
			var itemTag = LinqHelper.GetString(listStr,1);
			var exploreType = LinqHelper.GetInt(listStr, 2, 1);
			
			List<MobController> listmobs = UnitContainer.Instance.GetControllerByMobIDTag(mobID, itemTag);	
			if(listmobs != null)
			{
				int count = listmobs.Count;
				NPCExploreController explore = null;
				for(int i=0;i<count; i++)
				{
					// Only matched units that are NPCExploreController are switched, each with an
					// empty target list.
					explore = listmobs[i] as NPCExploreController;
					if(explore != null)
					{
						explore.SetExplore(exploreType,new string[] {});
					}
				}
			}
			
			List<BaseController> listitems = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item);
			if(listitems != null)
			{
				int jCount = listitems.Count;
				ItemExploreController explore = null;			
				for(int j=0; j<jCount; j++) {
					// Items are matched by ItemTag across the whole Item category. Each matching
					// ItemExploreController also gets a DirectionTagControl, added if missing and
					// set to the item's own map index.
					if(listitems[j].ItemTag == itemTag) {
						explore = listitems[j] as ItemExploreController;
						if(explore != null) {
							explore.SetExplore(exploreType);
							DirectionTagControl dircTag =explore.GetComponent<DirectionTagControl>();
							if(dircTag == null)
							{
								dircTag = explore.gameObject.AddComponent<DirectionTagControl>();
							}
							dircTag.SetMapIndex(explore.MapIndex);
						}
					}
				}
			}

			story.StepFinish(story.curIndex);
		}
	}
	
	public class Global_Expression {
		
		public static void Do(StoryControl story) {
            var listData = story.curStep.ListData;
			// Entries: 0 mob ID, 1 expression ID, 2 display time, 3 target type, 4 hide flag.
			var type = LinqHelper.GetInt(listData, 3);
            //隐藏表情
            var hide = LinqHelper.GetBool(listData, 4);
			
			// Type 0 targets units by mob ID; types 1, 2 and 3 target every Hero, Enemy or Neutral
			// unit.
			switch(type)
			{
			case 0:
				var mobs = UnitContainer.Instance.GetControllerByMobID(int.Parse(listData[0]));
				if(mobs != null && mobs.Count > 0)
				{
					int count = mobs.Count;
					for(int i=0;i<count;i++)
					{
						var fixTime = float.Parse(listData[2]);

						var eff = DialogueFactory.CreateDialogue(DialogType.Expression, mobs[i], String.Empty, int.Parse(listData[1]), new Vector3(0,0,0), fixTime);
						// Only the first bubble receives StepFinish and the step index, so that
						// bubble carries the step's completion callback. When hide is set, no
						// bubble receives it.
						if(i == 0)
						{
							var controller = eff.GetComponent<BubbleExpressionControl>();
                            if (!hide)
                            {
                                controller.StepFinishFun = story.StepFinish;
                                controller.StepIndex = story.curIndex;
                            }
						}
					}

                    // With hide set the step finishes right away. Otherwise, with WithNext set,
                    // story.Next is called without waiting for the bubble.
                    if (hide)
                    {
                        story.StepFinish(story.curIndex);
                    }else if(story.curStep.WithNext)
                    {
                        story.Next();
                    }
				}
				else
				{
					// When no mob matches, the step finishes immediately.
					story.StepFinish(story.curIndex);
				}
				break;
				
			case 1:
			case 2:
			case 3:
				FacadeCategoryEnum category = FacadeCategoryEnum.Hero;
				if(type == 2)
				{
					category = FacadeCategoryEnum.Enemy;
				}else if(type == 3)
				{
					category = FacadeCategoryEnum.Neutral;
				}
				List<BaseController> heros = UnitContainer.Instance.GetControllerFromCategory(category);
					
				// A null category list counts as empty and null entries are skipped, so registered
				// marks the first bubble actually created.
				int jCount = heros != null ? heros.Count : 0;
				bool registered = false;
				for(int j=0;j<jCount;j++)
				{
					if(heros[j] == null)
					{
						continue;
					}
					    var fixTime = float.Parse(listData[2]);

					    var eff = DialogueFactory.CreateDialogue(DialogType.Expression, heros[j] as MobController, String.Empty, int.Parse(listData[1]), new Vector3(0,0,0), fixTime);
					    if(!registered)
					    {
						    var controller = eff.GetComponent<BubbleExpressionControl>();
						    if (!hide)
						    {
						        controller.StepFinishFun = story.StepFinish;
						        controller.StepIndex = story.curIndex;
						        registered = true;
						    }
					    }
				}

			    // The step finishes here when hide is set or no bubble took the callback, such as
			    // with an empty category, so it never waits on a bubble that does not exist.
			    if (hide || !registered)
			    {
			        story.StepFinish(story.curIndex);
			    }else if(story.curStep.WithNext)
			    {
			        story.Next();
			    }
				break;
			}
		}
	}
	
	internal class Global_HPProgress
	{
		/// <summary>
		/// Acts only for boss spawns: it hides the quest background, clears the quest table with
		/// RemoveAllChildren, and builds a boss HP bar bound to the mob.
		/// </summary>
		public static void CreateBossHP(MonsterSpawn monsterSpawn, BaseController control)
		{
			if(monsterSpawn.EliteType == EliteType.Boss)
			{
				if(UIContainer.Instance.UIQuestBG.gameObject.activeSelf)
				{
					UIContainer.Instance.UIQuestBG.gameObject.SetActive(false);
				}
			
				UnityHelper.RemoveAllChildren(UIContainer.Instance.UIQuestTable.transform,UIContainer.Instance.UIQuestBG);
								
				MobController mob = control as MobController;
					
				int hpAmount = monsterSpawn.BossHPAmount;
				// A BossHPAmount of 0 falls back to 5, which is passed to SetData together with
				// the mob.
				if(hpAmount == 0)
				{
					hpAmount = 5;
				}
				var battleUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.BossHP, Vector3.zero);
				battleUI.GetComponent<BattleBossHPUI>().SetData(mob, hpAmount);
			}
		}
	
		public static void Do(StoryControl story) {	
            var listStr = story.curStep.ListData;
			
			var mobID = LinqHelper.GetInt(listStr,0);
			var mobTag = LinqHelper.GetString(listStr,1);
			var showOrHide = LinqHelper.GetInt(listStr,2);		
			// Entry 2 is passed to the HP UI factory; a zero value creates nothing and only
			// finishes the step.
			if(showOrHide != 0)
			{
				//创建血量条
				if(!UIContainer.Instance.UIQuestBG.gameObject.activeSelf)
				{
					UIContainer.Instance.UIQuestBG.gameObject.SetActive(true);
				}
			
				List<MobController> mobs = UnitContainer.Instance.GetControllerByMobIDTag(mobID,mobTag);
				if(mobs != null && mobs.Count > 0)
				{
					int count = mobs.Count;
					// One HP bar is created for each matching mob and bound to it with SetData.
					for(int i=0;i<count;i++)
					{
						var battleUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.HP, Vector3.zero , String.Empty, showOrHide);
						battleUI.GetComponent<BattleHPUI>().SetData(mobs[i]);
					}
				}
			}
			
			story.StepFinish(story.curIndex);	
		}
	}
	
	public class Global_HeroMoveUp {
		
		public static void Do(StoryControl story) {	
			var listStr = story.curStep.ListData;
			
			// Entry 0 is the speed (default 8) and entry 2 the flag (default true). Entry 1
			// chooses whether BattleCache's enemy move-down pair or hero move-up pair is written.
			var speed = LinqHelper.GetInt(listStr,0,8 );		
			var isEnemyMove = LinqHelper.GetBool(listStr,1 );	
			var type = LinqHelper.GetBool(listStr,2 ,true);
			
			if(isEnemyMove) {
			    BattleCache.GetInstance().EnemyMoveDown = type;
				BattleCache.GetInstance().EnemyMoveSpeed = speed;
			}
			else {
			    BattleCache.GetInstance().HeroMoveUp = type;
				BattleCache.GetInstance().HeroMoveSpeed = speed;
			}
			
			story.StepFinish(story.curIndex);
		}
	}
	
	public class Global_InterfaceItem {
		
		public static void Do(StoryControl story) {	
			var listStr = story.curStep.ListData;			
			var interfaceItemID = LinqHelper.GetString(listStr,0);		
			var transformName = LinqHelper.GetString(listStr,1);			
			var mapIndex = LinqHelper.GetInt(listStr,2);
			// A map index of -1 is treated as map 0. The item is created only when that map is the
			// current one; otherwise the step just finishes.
			if(mapIndex == -1)
			{
				mapIndex = 0;
			}
			
			if(mapIndex != BattleCache.GetInstance().curMapIndex)
			{
				story.StepFinish(story.curIndex);
				return;
			}
		
		    var dataIndex = LinqHelper.GetInt(listStr,3);	
			var mobID = LinqHelper.GetString(listStr,4);	
			
			// Entry 4 is read as a string and passed to both ItemFactory and SetData; entry 3 is
			// the data index.
			BaseController item = ItemFactory.CreateItem(BattleItemType.InterfaceItem,mobID,interfaceItemID, mapIndex);
			GameObject itemGo = item.gameObject;
			var itemData = UnitContainer.Instance.GetPosition(transformName, mapIndex);
			item.transform.position = itemData.Position;
			item.transform.eulerAngles = itemData.EulerAngles;
			// The prefab scale is multiplied uniformly by the record's x scale alone, so x 2 on a
			// prefab scale of (1,1,1) gives (2,2,2).
			item.transform.localScale =  itemData.Scale.x * item.transform.localScale;
			
			itemGo.layer = Layer.ItemObstacle;
			
			ItemInterfaceController interfaceController = item as ItemInterfaceController;
			
			//加碰撞体之前确定是否已经被操作过
			float HeadHeight = 0.0f;
			float newScale = 1.0f;
			var boxCollider = itemGo.GetComponent<BoxCollider>();
			// A trigger box is built only when the item has none, sized from the child mesh with
			// the largest x extent.
			if(boxCollider == null)
			{
				boxCollider = itemGo.AddComponent<BoxCollider>();
				boxCollider.isTrigger = true;
				MeshFilter[] mfs = itemGo.GetComponentsInChildren<MeshFilter>();
				if(mfs != null && mfs.Length > 0)
				{
					int maxSizeIndex = 0;
					float maxSize = 0.0f;
					int mfsLenth = mfs.Length;
					for(int i=0; i<mfsLenth; ++i) {
						if(maxSize < mfs[i].mesh.bounds.extents.x){
							maxSize  = mfs[i].mesh.bounds.extents.x;
							maxSizeIndex = i;}
					}
							// The box is a cube whose edge equals that mesh's x size, raised by
							// half its height so it rests on the origin. A size of 2 gives center
							// y 1, HeadHeight 2, newScale 4.5 and Radius 5.
							boxCollider.size = Vector3.one * mfs[maxSizeIndex].mesh.bounds.size.x;
							Vector3 pos = boxCollider.center;
							pos.y = boxCollider.size.y * 0.5f;
							boxCollider.center = pos;
							HeadHeight = boxCollider.size.y;
							newScale = boxCollider.size.x * 2 + 0.5f;
							interfaceController.Radius = newScale + 0.5f;
							interfaceController.CreateFocusEffect();
				}
			}
			
			// A "Head" marker is added only if none exists, placed at HeadHeight. When the box
			// already existed, HeadHeight is still 0, so the marker sits at the item's origin.
			if(ModelHelper.FindChindTransformByName(itemGo.transform, "Head") == null)
			{
				GameObject headTag = new GameObject("Head");
				headTag.transform.parent = itemGo.transform;
				headTag.transform.localPosition = new Vector3(0,HeadHeight,0);
				headTag.transform.localRotation = Quaternion.identity;
				headTag.transform.localScale = Vector3.one;
				interfaceController.Head = headTag.transform;
			}
			//加地形方位经遮挡
			
			var directionTagControl = itemGo.GetComponent<DirectionTagControl>();
			// DirectionTagControl and ShowHideUnitControl are each added only if missing, and the
			// direction tag is given the item's map index.
			if(directionTagControl == null)
				directionTagControl = itemGo.AddComponent<DirectionTagControl>();
			
			directionTagControl.SetMapIndex(mapIndex);
			
			
			if(itemGo.GetComponent<ShowHideUnitControl>() == null)
			{
				itemGo.AddComponent<ShowHideUnitControl>();
			}
			                           
			interfaceController.SetData(dataIndex, mobID);
			    
			story.StepFinish(story.curIndex);	
		}
	}
	
	
	
	public class Global_JumpStory {
		
		public static void Do(StoryControl story) {	
			var listStr = story.curStep.ListData;
			// Defaults: entry 0 true, entry 1 true, entry 2 false.
			var isCanJump = LinqHelper.GetBool(listStr, 0, true);
			var autoJump = LinqHelper.GetBool(listStr, 1, true);
			
			var isFirstCanJump = LinqHelper.GetBool(listStr, 2, false);
			// Entry 0 false sets CanJump to true; entry 0 true sets it to false.
			if(!isCanJump)
			{
				//可跳过
				story.CanJump = true;
			}
			else
			{
				story.CanJump = false;
				//不能跳过第一次判断
				if(!story.JumpJustnow)
				{
					// When the story has not just jumped and entry 2 is set, the step finishes and
					// JumpToNextStep runs immediately, returning before the common tail.
					if(isFirstCanJump)
					{
					//并且这次也再第一次执行是跳过
						story.AutoJump = autoJump;
						story.StepFinish(story.curIndex);
						story.JumpToNextStep();
						return;
					}
				}			
				
			}
             // Every other path sets AutoJump from entry 1 and finishes normally.
             story.AutoJump = autoJump;
			story.StepFinish(story.curIndex);
		}
	}
	
	internal class Global_NewBigDialogue {
		
		public static void Do(StoryControl story) {
			var listData = story.curStep.ListData;	
			// skipAble stays true unless the very next step is another big dialogue, so two
			// consecutive big dialogues give false for the first one.
			bool skipAble = true;
			
			var next = story.curIndex + 1;
			if(next < story.listDialogue.Count)
			{
				var step = story.listDialogue[next];
				if(step.Type == StepType.Global_NewBigDialogue)
				{
					//如果下一步是大对话需要显示变黑
					skipAble = false;
				}
			}
			// The step is not finished here; the story is handed to DialogueContinue along with
			// skipAble.
			UIContainer.Instance.DialogueContinue.SetData(story, skipAble);
			// In battle mode 1, the NGUI layer is hidden as well.
			if (BattleCache.GetInstance().BattleMode == 1)
			{
				BattleHelper.HideNGUI();
			}
		}
	}
}
