/*
 * Builds battle-screen UI elements on demand and disposes of them. CreateBattleUI maps each
 * BattleUIEnum value to a prefab path, takes an instance from AssetFactory's cache (or, for two
 * cases, from PreLoadControl). It then attaches the instance under a node held by the UIContainer
 * singleton or under the caller's parent, and resets its scale and position. The talk panel is the
 * one element kept in shared state: it is stored on UIContainer and reused on later calls. Dispose
 * is the counterpart for created transforms: it hands them back to the "BattleSpawn" pool when
 * that pool spawned them and destroys them otherwise.
 */
using System;
using UnityEngine;

namespace Destiny.Game
{
	/// <summary>
	/// Stateless factory: both members are static and all shared UI state lives on
	/// UIContainer.Instance.
	/// </summary>
	public class BattleUIFactory
	{
		
		/// <summary>
		/// The meaning of pos depends on the case. It can be a world point converted to UI space
		/// (AnchorPoint, NPC tags), a local position (panel and result items), a raw world position
		/// (UIClickHere), or an argument to the asset factory (ScreenCount). title is an asset path
		/// for CreateInStory and teammate data for UITeammate. type picks a prefab variant for HP,
		/// UIAbilityName and UIUseDestinyInfo. parent is honoured only by the cases that read it.
		/// </summary>
		public static Transform CreateBattleUI(BattleUIEnum battleUIType,Vector3 pos = default(Vector3),string title="",int type = 0,int value=0,MobController mob=null,Transform parent = null)
		{
			UnityEngine.Object obj;
			// Stays null for any enum value without a case below, so callers get null back for
			// those.
			Transform T = null;
			switch(battleUIType)
			{
			case BattleUIEnum.AnchorPoint:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/AnchorPoint");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				// Set after parenting so the world point converted to UI space lands correctly
				// regardless of the root's own transform.
				T.position = BattleUIHelper.GetUIPosByWorld(pos);
				break;
			case BattleUIEnum.UIQuest:
				// The quest container is lifted out of the quest table before the new bar is
				// added. Reparenting it back afterwards makes it the last sibling again, so it
				// stays after every bar. The same bracketing repeats in UITrack, HP, BossHP and
				// ScreenCount.
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform.parent;
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/LabelBar");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIQuestTable.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform;
				break;
			case BattleUIEnum.UITrack:
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform.parent;
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/TrackBar");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIQuestTable.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform;
				break;
			case BattleUIEnum.HP:
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform.parent;
				// type 0 gives BossBar, the same prefab BossHP uses; any other value gives
				// ProtectBar.
				if( type==0 )
					obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BossBar");
				else
					obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/ProtectBar");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIQuestTable.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform;
				break;
			case BattleUIEnum.BossHP:
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform.parent;
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BossBar");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIQuestTable.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform;
				break;
			case BattleUIEnum.ScreenCount:
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform.parent;
				// pos goes to the asset factory here, but the local position is reset to zero
				// under the table two lines later.
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/CheckpointBar",pos);
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIQuestTable.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				UIContainer.Instance.UIQuestContainer.parent = UIContainer.Instance.UIQuestTable.transform;
				// Deactivating and then reactivating the table makes Unity run the OnDisable and
				// OnEnable callbacks of the table and its children again after the new bar has
				// been added.
				UIContainer.Instance.UIQuestTable.SetActive( false );
				UIContainer.Instance.UIQuestTable.SetActive( true );
				break;
			case BattleUIEnum.Victory_title:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/PausePanel/VictoryLabel");
				T = (obj as GameObject).transform;
				// For the result and pause panel pieces the parent is optional. With null the
				// instance keeps whatever parent the factory gave it, and pos is applied relative
				// to that.
				if( parent != null )
				{
					T.parent = parent;
				}
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.Victory_completed:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/PausePanel/CompletedCondition");
				T = (obj as GameObject).transform;
				if( parent != null )
				{
					T.parent = parent;
				}				
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.Victory_nocompleted:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/PausePanel/NoCompletedCondition");
				T = (obj as GameObject).transform;
				if( parent != null )
				{
					T.parent = parent;
				}
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.Lose_title:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/PausePanel/LoseLabel");
				T = (obj as GameObject).transform;
				if( parent != null )
				{
					T.parent = parent;
				}
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.Lose_condition:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/PausePanel/LoseContainer");
				T = (obj as GameObject).transform;
				if( parent != null )
				{
					T.parent = parent;
				}
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.ItemTable:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Result/ItemTable");
				T = (obj as GameObject).transform;
				if( parent != null )
				{
					T.parent = parent;
				}
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.ItemIcon:
				// Same pattern as the panel pieces above, but the icon prefab comes from the
				// general UI folder rather than the battle folder.
				obj = AssetFactory.CreateUIFromCache("UI/Components/ItemIcon");
				T = (obj as GameObject).transform;
				if( parent != null )
				{
					T.parent = parent;
				}
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.PagePoint:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Result/PagePoint");
				T = (obj as GameObject).transform;
				if( parent != null )
				{
					T.parent = parent;
				}
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.NPCIconTag_GiveQuest:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/NpcBubbleIcon");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				// Like AnchorPoint, the bubble tracks a world point, so pos is converted to a UI
				// position before being applied.
				T.position = BattleUIHelper.GetUIPosByWorld(pos);
				break;
			case BattleUIEnum.NPCIconTag_Quest:
				obj = AssetFactory.CreateUIFromCache("UI/Components/Map/OfferBoard");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.position = BattleUIHelper.GetUIPosByWorld(pos);
				break;
			case BattleUIEnum.Direction:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/DirectionPoint");
				T = (obj as GameObject).transform;
				// No position is set; the caller must place the direction marker itself.
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				break;
			case BattleUIEnum.GamerInfoContent:
				// These two elements come from PreLoadControl instead of the asset cache, so they
				// are instances prepared ahead of time rather than spawned here.
				T = PreLoadControl.Instance.GetUI("UI/Components/Common/GamerInfoContent").transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localPosition = Vector3.zero;
				T.localScale = Vector3.one;
				break;
			case BattleUIEnum.SystemButtonContent:
				T = PreLoadControl.Instance.GetUI("UI/Components/Common/SystemButtonContent").transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localPosition = Vector3.zero;
				T.localScale = Vector3.one;
				break;
			case BattleUIEnum.UIInfo:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/BattleUIInfo");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.TransInfoContainer;
				T.localScale = Vector3.one;
				// Fixed slot 350 units above the centre of the info container; pos is ignored.
				T.localPosition = new Vector3(0,350,0);
				break;	
			case BattleUIEnum.UIChooseDialogue:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/ChooseDialogue");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.UIChooseItem:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/ChooseItem");
				// Returned without parent, scale or position; the caller must attach it. The same
				// holds for UITalkItem, UITalkDesc and UIBattleDialogueHistoryItem.
				T = (obj as GameObject).transform;
				break;
			case BattleUIEnum.UIBossWarning:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/BossTips");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.UIRectangle:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/ExitDoor");
				T = (obj as GameObject).transform;
				// Scale and position are set but the parent is not, so pos is relative to whatever
				// parent the factory assigned.
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.UIClickHere:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/C_Z_1");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				// Unlike AnchorPoint, pos is written as a world position directly, with no
				// conversion.
				T.position = pos;
				break;
			case BattleUIEnum.UIItemShow:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattlePrompt");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.UIAbilityName:
				// type 0 selects the normal skill name banner; any other value selects the summon
				// variant.
				if(type==0)
					obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattleSkillName");
				else
					obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattleSkillNameSummon");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.UIRewardInfo:
				obj = AssetFactory.CreateUIFromCache ( "Battle/Common/UI/Components/RewardLabelItem" );
				T = (obj as GameObject).transform;
				// The caller's parent is used as given; a null parent leaves the banner at the
				// scene root.
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.UIUseDestinyInfo:
				if(type==0)
				{
					obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattleSkillSelf");
					parent = UIContainer.Instance.DestinyUseFriend;
				}
				else
				{
					obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattleSkillEnemy");
					parent = UIContainer.Instance.DestinyUseEnemy;
				}
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.UITeammate:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/TeammateItem");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.TeamContainer.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				BattleTeammateItemUI UI_TMI = T.GetComponent<BattleTeammateItemUI>();
				// title is passed as the teammate's data. Reposition then lays the team
				// container's children out again so the new item takes its place in the list.
				UI_TMI.SetData(title);
				UIContainer.Instance.TeamContainer.Reposition();
				break;
			case BattleUIEnum.UIRangeControl:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/RangeControl");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = pos;
				break;
			case BattleUIEnum.UITalkPanel:
				// The talk panel is a single shared instance. The first call creates it under the
				// UI root, places it at pos and stores it on UIContainer. Later calls return the
				// stored transform, reactivating it if hidden and ignoring pos.
				if(UIContainer.Instance.TransTalkPanelUI == null)
				{
					Transform trans = UIContainer.Instance.UIRoot.transform;
					// This overload takes the position and parent directly, so no cast from Object
					// is needed here.
					GameObject goTalkPanel = AssetFactory.CreateUIFromCache("Battle/Common/UI/BattleTalkContent",Vector3.zero,trans);
					T = goTalkPanel.transform;
					T.localScale = Vector3.one;
					T.localPosition = pos;
					UIContainer.Instance.TransTalkPanelUI = T;
				}
				else
				{
					T = UIContainer.Instance.TransTalkPanelUI;
					if(!T.gameObject.activeSelf)
					{
						T.gameObject.SetActive(true);
					}
				}
				
				break;
			case BattleUIEnum.UITalkItem:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattleTalkItem");
				T = (obj as GameObject).transform;
				break;
			case BattleUIEnum.UITalkDesc:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattleTalkDesc");
				T = (obj as GameObject).transform;
				break;		
			case BattleUIEnum.UIProgressBar:
				obj = AssetFactory.CreateUIFromCache("UI/Components/Map/MapProgressBar");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				// Fixed slot 390 units below the centre of the UI root; pos is ignored.
				T.localPosition = new Vector3(0,-390,0);
				break;
			case BattleUIEnum.CreateInStory:
				// title is the prefab path itself, so story scripts can spawn any cached UI asset.
				// Scale and position are left as the factory produced them.
				obj = AssetFactory.CreateUIFromCache(title);
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				break;			
			case BattleUIEnum.UIBattleSceneBuffPanel:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/BattleHelpPanel");
				T = (obj as GameObject).transform;
				T.parent = UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;	
			case BattleUIEnum.UIBattleDialogueHistoryItem:
				obj = AssetFactory.CreateUIFromCache("UI/Components/Dialogue/DialogueHistoryItem");
				T = (obj as GameObject).transform;
				break;
			case BattleUIEnum.Signal:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/UIMessageSignal");
				T = (obj as GameObject).transform;
				T.parent =UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.StatisticDetailItem:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/StatisticDetailItem");
				T = (obj as GameObject).transform;
				// The statistics item and every Tip_ case below attach to the caller's parent and
				// reset to zero local position. They rely on parent being supplied, since a null
				// would place them at the scene root.
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.Tip_LabelAbility:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Tips/Components/Tip_LabelAbility");
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.Tip_Damage:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Tips/TipPanel_StatisticDamage");
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.Tip_ItemAbility:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Tips/TipPanel_StatisticItem");
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.Tip_Heal:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Tips/TipPanel_StatisticHeal");
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.Tip_BeHurt:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Tips/TipPanel_StatisticBeHurt");
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.Tip_Destiny:
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Tips/TipPanel_Destiny");
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.TempDestinyItem:
				// Same attach-and-reset pattern as the tip panels, under the caller's parent.
				obj = AssetFactory.CreateUIFromCache("Battle/Common/UI/Components/TempDestinyItem");
				T = (obj as GameObject).transform;
				T.parent = parent;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			case BattleUIEnum.Report:
				// The report window is the one case here loaded from the Report UI folder; it is
				// centred on the UI root.
				obj = AssetFactory.CreateUIFromCache("UI/Components/Report/ReportBattleWindow");
				T = (obj as GameObject).transform;
				T.parent =UIContainer.Instance.UIRoot.transform;
				T.localScale = Vector3.one;
				T.localPosition = Vector3.zero;
				break;
			}
			
			// Single exit point: every case assigns T, or leaves it null, and falls through to
			// here.
			return T;
		}
		
		/// <summary>
		/// Counterpart to CreateBattleUI for releasing a returned transform. A null argument is
		/// ignored. If a pool named "BattleSpawn" exists and spawned this transform, the transform
		/// is despawned back into it. In every other case, including when that pool does not exist,
		/// the GameObject is destroyed.
		/// </summary>
		public static void Dispose ( Transform trans )
		{
			if ( trans != null )
			{
				// The pool is looked up by name only after checking it is registered.
				if ( PathologicalGames.PoolManager.Pools.ContainsKey ( "BattleSpawn" ) )
				{
					var pool = PathologicalGames.PoolManager.Pools [ "BattleSpawn" ];
					if ( pool.IsSpawned ( trans ) ) // 放进缓存池
						pool.Despawn ( trans );
					else
						GameObject.Destroy( trans.gameObject );
				}
				else
					GameObject.Destroy ( trans.gameObject );
			}
		}
	}
}
