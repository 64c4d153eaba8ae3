/*
 * Shows the battle summary screen from a BattleStatisticModel. Initailize picks the PVP layout
 * when GroupList has more than one group and PVE otherwise. In PVE it points the My fields at the
 * PVE widgets, so later code only deals with My and Enemy sets. InitGroup then fills hero and god
 * rows for each group from the model's per-gamer data. Show recalculates group buff time through
 * BattleStatisticControl and draws the chosen tab's group value into every visible row; Hide
 * brings the parent back.
 */
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

namespace Destiny.Game
{
	/// <summary>
	/// 战斗统计数据
	/// </summary>
	public class BattleStatisticMain : MonoBehaviour
	{
		/// <summary>
		/// 容器
		/// </summary>
		public GameObject Container;

		/// <summary>
		/// Detail
		/// </summary>
		public BattleStatisticDetail Detail;

		/// <summary>
		/// 战斗名字
		/// </summary>
		public UILabel LabelBattleName;

		/// <summary>
		/// 统计数据
		/// </summary>
		public UILabel LabelTitle;

		/// <summary>
		/// 队名
		/// </summary>
		public UILabel LabelGroupName;

		/// <summary>
		/// PVP容器
		/// </summary>
		public GameObject PVPContainer;

		/// <summary>
		/// PVE容器
		/// </summary>
		public GameObject PVEContainer;

		/// <summary>
		/// pveItem
		/// </summary>
		public BattleStatisticMainItemUI[] PVEItems;

		/// <summary>
		/// myItems
		/// </summary>
		public BattleStatisticMainItemUI[] MyItems;

		/// <summary>
		/// enemyItems
		/// </summary>
		public BattleStatisticMainItemUI[] EnemyItems;

		/// <summary>
		/// PVEGodItem
		/// </summary>
		public BattleStatisticMainItemUI PVEGodItem;

		/// <summary>
		/// MyGodItem
		/// </summary>
		public BattleStatisticMainItemUI MyGodItem;

		/// <summary>
		/// EnemyGodItem
		/// </summary>
		public BattleStatisticMainItemUI EnemyGodItem;

		/// <summary>
		/// TablePVE
		/// </summary>
		public UITable TablePVE;

		/// <summary>
		/// TableMy
		/// </summary>
		public UITable TableMy;

		/// <summary>
		/// TableEnemy
		/// </summary>
		public UITable TableEnemy;

		/// <summary>
		/// MyGamerAvatar
		/// </summary>
		public GamerAvatarIcon MyGamerAvatar;

		/// <summary>
		/// EnemyGamerAvatar
		/// </summary>
		public GamerAvatarIcon EnemyGamerAvatar;

		/// <summary>
		/// LabelMyGamerName
		/// </summary>
		public UILabel LabelMyGamerName;

		/// <summary>
		/// LabelEnemyGamerName
		/// </summary>
		public UILabel LabelEnemyGamerName;

		/// <summary>
		/// 父物体
		/// </summary>
		private GameObject goParent;

		/// <summary>
		/// 数据
		/// </summary>
		private BattleStatisticModel Model;

		/// <summary>
		/// tab类型
		/// </summary>
		private int tabType;

		/// <summary>
		/// 背布局
		/// </summary>
		public GameObject CloseBG;

		public TabButtonBase TabReset;
		/// <summary>
		/// 初始化
		/// </summary>
		void Awake() 
		{
			tabType = 0;
			UIEventListener.Get(CloseBG).onClick = OnClickClose;
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		/// <param name="model">Model.</param>
		public void Initailize(BattleStatisticModel model)
		{
			Model = model;

			if(BattleCache.GetInstance().BattleInfo.GroupList.Count > 1)
			{
				PVEContainer.SetActive(false);
				PVPContainer.SetActive(true);
				LabelTitle.text = TextLocation.GetText("T0044");
			}
			else
			{
				PVEContainer.SetActive(true);
				PVPContainer.SetActive(false);
				LabelTitle.text = TextLocation.GetText("T0043");
				LabelGroupName.text = TextLocation.GetText("T0061") + "：" + LocalCache.Gamer.GamerName;

				// Replaces the inspector-set My references for the rest of this component's life.
				MyItems = PVEItems;
				MyGodItem = PVEGodItem;
				TableMy = TablePVE;
			}
			LabelBattleName.text = BattleCache.GetInstance().BattleName;

			InitGroup();
		}

		/// <summary>
		/// 设置队伍
		/// </summary>
		private void InitGroup()
		{
			for(int i = 0, imax = BattleCache.GetInstance().BattleInfo.GroupList.Count; i < imax; i ++)
			{
				var tmp = BattleCache.GetInstance().BattleInfo.GroupList[i];
				// The dictionary indexer throws when a gamer is missing, so the model must contain
				// every GamerID in GroupList.
				var groupData = Model.DictGamerToGroup[tmp.GamerID];

				// The group of the local gamer fills the My widgets. Every other group fills the
				// Enemy widgets, so a later group overwrites an earlier one.
				if(tmp.GamerID == LocalCache.Gamer.GamerID)
				{
					MyGamerAvatar.SetBattleGroup(tmp);
					LabelMyGamerName.text = tmp.ControllerName;

					InitHero(tmp, MyItems, groupData);
					InitGod(tmp.Pet, groupData, MyGodItem,tmp.GamerID);

					TableMy.Reposition();
				}
				else
				{
					EnemyGamerAvatar.SetBattleGroup(tmp);
					LabelEnemyGamerName.text = tmp.ControllerName;

					InitHero(tmp, EnemyItems, groupData);

					InitGod(tmp.Pet, groupData, EnemyGodItem, tmp.GamerID);

					TableEnemy.Reposition();
				}
			}
		}

		/// <summary>
		/// 设置英雄
		/// </summary>
		/// <param name="group">Group.</param>
		/// <param name="items">Items.</param>
		/// <param name="groupData">Group data.</param>
		private void InitHero(BattleGroupInfo group, BattleStatisticMainItemUI[] items, BattleStatisticGroup groupData)
		{
			int index = 0;
			for(int i = 0, imax = group.HeroInfoList.Count; i < imax; i++)
			{
				// The hero's MobID comes from HeroSource by HeroID and must be a key in
				// DictMobIDToHero.
				int mobid = SourceCache<HeroSource>.GetSource(group.HeroInfoList[i].HeroID).MobID;
				BattleHeroDataModel hero = groupData.DictMobIDToHero[mobid];

				// Rows are indexed by hero position, so items must be at least as long as
				// HeroInfoList.
				items[i].InitHero(group.HeroInfoList[i], hero, group.GamerID, groupData);

				index = i;
			}

			// index holds the last filled position. With 3 heroes, rows 3 onward are hidden.
			for(int i = index + 1, imax = items.Length; i < imax; i++)
			{
				items[i].gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 设置神明
		/// </summary>
		/// <param name="pet">Pet.</param>
		/// <param name="group">Group.</param>
		/// <param name="godItem">God item.</param>
		private void InitGod(BattlePetInfo pet, BattleStatisticGroup group, BattleStatisticMainItemUI godItem, string gamerid)
		{
			// A PetID of 0 or less means the group has no god, and its row is hidden.
			if(pet.PetID > 0)
			{
				godItem.InitGod(pet, group.DestinyData, gamerid, group);
			}
			else
			{
				godItem.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 设置数据
		/// </summary>
		private void ShowDataInUI()
		{
			foreach(var tmp in Model.DictGamerToGroup)
			{
				int value = 0;
				// Each tab picks one total for the whole group, and every visible hero row of that
				// group gets the same value.
				switch(tabType)
				{
					case 0:
						value = tmp.Value.Damage;
						break;
					case 1:
						value = tmp.Value.Hurt;
						break;
					case 2:
						value = tmp.Value.Heal;
						break;
					case 3:
						value = tmp.Value.BuffCount;
						break;
				}

				if(LocalCache.Gamer.GamerID == tmp.Key)
				{
					for(int i = 0, imax = MyItems.Length; i < imax; i++)
					{
						if(!MyItems[i].gameObject.activeSelf)
						{
							continue;
						}

						MyItems[i].ShowData(tabType, value);
					}

					if(MyGodItem.gameObject.activeSelf)
					{
						// On tab 3, hero rows show BuffCount while the god row shows BuffTime.
						if(tabType == 3)
						{
							value = tmp.Value.BuffTime;
						}

						MyGodItem.ShowData(tabType, value);
					}
				}
				else
				{
					for(int i = 0, imax = EnemyItems.Length; i < imax; i++)
					{
						if(!EnemyItems[i].gameObject.activeSelf)
						{
							continue;
						}

						EnemyItems[i].ShowData(tabType, value);
					}

					if(EnemyGodItem.gameObject.activeSelf)
					{
						if(tabType == 3)
						{
							value = tmp.Value.BuffTime;
						}

						EnemyGodItem.ShowData(tabType, value);
					}
				}
			}
		}

		/// <summary>
		/// 展示
		/// </summary>
		public void Show(GameObject go)
		{
			goParent = go;
			goParent.SetActive(false);

			Container.SetActive(true);
			// Buff time is recalculated before the rows are drawn.
			BattleStatisticControl.Instance.CalGroupBuffTime();
			ShowDataInUI();
		}

		/// <summary>
		/// 隐藏
		/// </summary>
		private void Hide()
		{
			goParent.SetActive(true);
			Container.SetActive(false);

			Animator an = goParent.GetComponent<Animator>();
			if(an != null)
			{
				// Jumps the parent's current animator state to normalized time 1, its end.
				an.Play(an.GetCurrentAnimatorStateInfo(0).fullPathHash, 0, 1);
			}
		}

		/// <summary>
		/// 关闭
		/// </summary>
		/// <param name="obj">Object.</param>
		private void OnClickClose(GameObject obj)
		{
			Hide();
		}

		/// <summary>
		/// on click tab
		/// </summary>
		/// <param name="tab">Tab.</param>
		public void OnClickTab(TabButtonBase tab)
		{
			// Redraws only for a newly checked, different tab.
			if(tab.Checked && tabType != tab.Value)
			{
				tabType = tab.Value;
				ShowDataInUI();
			}
		}
	}
}
