/*
 * Shows a live damage and healing statistics panel for a battle. SetData fills the enemy rows from
 * one side's dictionary and the hero rows from the other, choosing by MyGroup. It uses the PVP
 * layout when the enemy side has entries and the PVE layout when it has none, then resets the
 * running maxima. AddData takes one hp change, adds it to the BattleHeroDataModel totals of source
 * and target, tracks a maximum per category and pushes the new totals into item rows by MobID.
 * ShowDataInUI redraws rows for the chosen tab with that tab's maximum, and Show/Hide swap this
 * panel with a parent object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class BattleStatisticUI : MonoBehaviour
{
	/// <summary>
	/// 容器
	/// </summary>
	public GameObject Container;

	/// <summary>
	/// PVP英雄列表
	/// </summary>
	public BattleStatisticItemUI[] ListPVPHeroItem;

	/// <summary>
	/// PVE英雄列表
	/// </summary>
	public BattleStatisticItemUI[] ListPVEHeroItem;

	/// <summary>
	/// 敌人列表
	/// </summary>
	public BattleStatisticItemUI[] ListEnemyItem;

	/// <summary>
	/// 关闭按钮
	/// </summary>
	public GameObject BtnClose;

	/// <summary>
	/// PVP容器
	/// </summary>
	public GameObject PVPContainer;

	/// <summary>
	/// PVE容器
	/// </summary>
	public GameObject PVEContainer;

	/// <summary>
	/// 我的头像
	/// </summary>
	public GamerAvatarIcon myAvatar;

	/// <summary>
	/// 敌人头像
	/// </summary>
	public GamerAvatarIcon enemyAvatar;

	/// <summary>
	/// Table
	/// </summary>
	public UITable Table;

	/// <summary>
	/// PVP背景
	/// </summary>
	public GameObject PVPBg;

	/// <summary>
	/// 无对手容器
	/// </summary>
	public GameObject NullContainer;

	/// <summary>
	/// 最大值
	/// </summary>
	private int damageMax;

	/// <summary>
	/// 最大治疗
	/// </summary>
	private int healMax;

	/// <summary>
	/// 最大承受
	/// </summary>
	private int hurtMax;

	/// <summary>
	/// 最大获得治疗
	/// </summary>
	private int getHealMax;

	/// <summary>
	/// 有敌人
	/// </summary>
	private bool hasEnemy;

	/// <summary>
	/// 父物体
	/// </summary>
	private GameObject goParent;

	/// <summary>
	/// tab类型
	/// </summary>
	private int tabType;

	/// <summary>
	/// Zeroes the four maxima and the tab. It runs at the end of SetData, so SetData must come
	/// before AddData and ShowDataInUI. The click handler is assigned rather than added, so
	/// repeated calls do not stack.
	/// </summary>
	private void Init()
	{
		damageMax = 0;
		healMax = 0;
		hurtMax = 0;
		getHealMax = 0;

		UIEventListener.Get(BtnClose).onClick= OnClickClose;
		tabType = 0;
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	public void SetData()
	{
		int count = 0;
		// When MyGroup is 1, the enemy rows show BattleEnemyDict, otherwise BattleHeroDict. The
		// hero rows later take the opposite dictionary, so each side appears once.
		var dic = BattleCache.GetInstance().MyGroup == 1?BattleCache.GetInstance().BattleEnemyDict: BattleCache.GetInstance().BattleHeroDict;

		// Rows are filled in dictionary order up to the list length. Extra entries are dropped and
		// unused rows are hidden below.
		foreach(var tmp in dic)
		{
			if(count >= ListEnemyItem.Length)
			{
				break;
			}
			ListEnemyItem[count].MobID = tmp.Value.MobID;
			ListEnemyItem[count].SetHeroContent(tmp.Value.HeroInfo);
			count++;
		}

		for(int i = count, imax = ListEnemyItem.Length; i < imax; i++)
		{
			ListEnemyItem[i].gameObject.SetActive(false);
		}

		BattleStatisticItemUI[] list;

		// An empty enemy side switches to the PVE layout and sets hasEnemy false, which AddData
		// and ShowDataInUI both read.
		if(count == 0)//没有敌人 直接判断胜利
		{
			PVPContainer.SetActive(false);
			PVEContainer.SetActive(true);
			hasEnemy = false;

			list = ListPVEHeroItem;

			PVPBg.SetActive(false);
			NullContainer.SetActive(true);
		}
		else
		{
			PVPContainer.SetActive(true);
			PVEContainer.SetActive(false);
			hasEnemy = true;

			list = ListPVPHeroItem;

			PVPBg.SetActive(true);
			NullContainer.SetActive(false);
		}

		// The group matching MyGroup goes to myAvatar and every other group to enemyAvatar, so
		// with several other groups the last one wins.
		for(int i = 0; i < BattleCache.GetInstance().BattleInfo.GroupList.Count; i ++)
		{
			if(BattleCache.GetInstance().BattleInfo.GroupList[i].Group == BattleCache.GetInstance().MyGroup)
			{
				myAvatar.SetBattleGroup(BattleCache.GetInstance().BattleInfo.GroupList[i]);
			}
			else
			{
				enemyAvatar.SetBattleGroup(BattleCache.GetInstance().BattleInfo.GroupList[i]);
			}
		}

		count = 0;
		dic = BattleCache.GetInstance().MyGroup != 1?BattleCache.GetInstance().BattleEnemyDict: BattleCache.GetInstance().BattleHeroDict;
		foreach(var tmp in dic)
		{
			if(count >= list.Length)
			{
				break;
			}
			list[count].MobID = tmp.Value.MobID;
			list[count].SetHeroContent(tmp.Value.HeroInfo);
			count++;
		}

		for(int i = count, imax = list.Length; i < imax; i++)
		{
			list[i].gameObject.SetActive(false);
		}

		Init();
		Table.Reposition();
	}

	/// <summary>
	/// 添加数据
	/// </summary>
	public void AddData(BaseController controllerFrom, int hp, BaseController controllerTo,BattleDamage damage)
	{
        // Ignores hp changes that are neither flagged as a normal attack for statistics nor carry
        // an ability (AbilityID -1).
        if (!damage.IsNormalAttack_Statistic && damage.AbilityID == -1)
		{
			return;
		}

		// EnemyController and CastAbilityByCDController sources are not counted. Every other
		// source is treated as a MobController.
		if( controllerFrom is EnemyController || controllerFrom is CastAbilityByCDController)
		{
			return;
		}

		MobController from = controllerFrom as MobController;

		string fromKey = from.MobModel.MobKey;
		int fromMobID = from.MobModel.mobID;
		FacadeCategoryEnum fromCategory = from.Category;
		// A summon's numbers are credited to its owner's key, MobID and category.
		if(from.IsSummon)
		{
			fromKey = from.OwnerMobKey;
			fromMobID = from.OwnerMobID;
			fromCategory = from.OwnerCategory;
		}

		BattleHeroDataModel fromModel = null;

		// Heroes are looked up in BattleHeroDict, and others in BattleEnemyDict only when hasEnemy
		// is true. Otherwise fromModel stays null and only the target is counted. A missing key
		// ends the whole call.
		if(fromCategory == FacadeCategoryEnum.Hero)
		{
			if(!BattleCache.GetInstance().BattleHeroDict.ContainsKey(fromKey))
			{
				return;
			}
			fromModel = BattleCache.GetInstance().BattleHeroDict[fromKey];
		}
		else if (hasEnemy)
		{
			if(!BattleCache.GetInstance().BattleEnemyDict.ContainsKey(fromKey))
			{
				return;
			}
			fromModel = BattleCache.GetInstance().BattleEnemyDict[fromKey];
		}

		MobController to = controllerTo as MobController;

		BattleHeroDataModel toModel = null;

		string toKey = to.MobModel.MobKey;
		int toMobID = to.MobModel.mobID;
		FacadeCategoryEnum toCategory = to.Category;
		// Unlike the source, a summoned target is not mapped to its owner.
		if(to.Category == FacadeCategoryEnum.Hero)
		{
			if(!BattleCache.GetInstance().BattleHeroDict.ContainsKey(toKey))
			{
				return;
			}
			toModel = BattleCache.GetInstance().BattleHeroDict[toKey];
		}
		else if (hasEnemy)
		{
			if(!BattleCache.GetInstance().BattleEnemyDict.ContainsKey(toKey))
			{
				return;
			}
			toModel = BattleCache.GetInstance().BattleEnemyDict[toKey];
		}

		// A negative hp is damage: for example, hp -120 adds 120 to the source's Damage and the
		// target's Hurt. Zero or positive hp counts as healing into Heal and GetHeal.
		if(hp < 0)
		{
			if(fromModel != null)
			{
				fromModel.Damage += -hp;
				
				if(fromModel.Damage > damageMax)
				{
					damageMax = fromModel.Damage;
				}

				// A hero when MyGroup is 1, or a non-hero when it is not, belongs to the player's
				// side, matching the split in SetData. That side's rows are the PVP or PVE hero
				// list; everyone else goes to the enemy list.
				if((fromCategory == FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup == 1)
					|| (fromCategory != FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup != 1))
				{
					if(hasEnemy)
					{
						// Type codes are 0 damage, 1 hurt, 2 heal and 3 healing received, the same
						// order as tabType in ShowDataInUI.
						SetItemData(ListPVPHeroItem, fromMobID, fromModel.Damage, 0);
					}
					else
					{
						SetItemData(ListPVEHeroItem, fromMobID, fromModel.Damage, 0);
					}
				}
				else
				{
					SetItemData(ListEnemyItem, fromMobID, fromModel.Damage, 0);
				}
			}

			if(toModel != null)
			{
				toModel.Hurt += -hp;

				if(toModel.Hurt > hurtMax)
				{
					hurtMax = toModel.Hurt;
				}

				if((toCategory == FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup == 1)
					|| (toCategory != FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup != 1))
				{
					if(hasEnemy)
					{
						SetItemData(ListPVPHeroItem, toMobID, toModel.Hurt, 1);
					}
					else
					{
						SetItemData(ListPVEHeroItem, toMobID, toModel.Hurt, 1);
					}
				}
				else
				{
					SetItemData(ListEnemyItem, toMobID, toModel.Hurt, 1);
				}
			}
		}
		else
		{
			if(fromModel != null)
			{
				fromModel.Heal += hp;

				if(fromModel.Heal > healMax)
				{
					healMax = fromModel.Heal;
				}

				if((fromCategory == FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup == 1)
					|| (fromCategory != FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup != 1))
				{
					if(hasEnemy)
					{
						SetItemData(ListPVPHeroItem, fromMobID, fromModel.Heal, 2);
					}
					else
					{
						SetItemData(ListPVEHeroItem, fromMobID, fromModel.Heal, 2);
					}
				}
				else
				{
					SetItemData(ListEnemyItem, fromMobID, fromModel.Heal, 2);
				}
			}

			if(toModel != null)
			{
				toModel.GetHeal += hp;

				if(toModel.GetHeal > getHealMax)
				{
					getHealMax = toModel.GetHeal;
				}

				if((toCategory == FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup == 1)
					|| (toCategory != FacadeCategoryEnum.Hero && BattleCache.GetInstance().MyGroup != 1))
				{
					if(hasEnemy)
					{
						SetItemData(ListPVPHeroItem, toMobID, toModel.GetHeal, 3);
					}
					else
					{
						SetItemData(ListPVEHeroItem, toMobID, toModel.GetHeal, 3);
					}
				}
				else
				{
					SetItemData(ListEnemyItem, toMobID, toModel.GetHeal, 3);
				}
			}
		}
	}

	/// <summary>
	/// 设置item数据
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="mobid">Mobid.</param>
	/// <param name="count">Count.</param>
	/// <param name="type">Type.</param>
	private void SetItemData(BattleStatisticItemUI[] list, int mobid, int count, int type)
	{
		// Every row with a matching MobID is updated. An unmatched mobid changes nothing.
		for(int i = 0, imax = list.Length; i < imax; i ++)
		{
			if(list[i].MobID == mobid)
			{
				list[i].SetData(count, type);
			}
		}
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	public void ShowDataInUI()
	{
		int maxValue = 0;
		// Each row gets the chosen tab's maximum with the tab. A tabType outside 0 to 3 passes 0.
		switch(tabType)
		{
			case 0:
				maxValue = damageMax;
				break;
			case 1:
				maxValue = hurtMax;
				break;
			case 2:
				maxValue = healMax;
				break;
			case 3:
				maxValue = getHealMax;
				break;
		}

		int count = 0;

		// Only the hero list of the current layout is drawn. The enemy list is always drawn,
		// hidden rows included.
		if(hasEnemy)
		{
			count = ListPVPHeroItem.Length;

			for(int i = 0; i < count; i++)
			{
				ListPVPHeroItem[i].Show(maxValue, tabType);
			}
		}
		else
		{
			count = ListPVEHeroItem.Length;

			for(int i = 0; i < count; i++)
			{
				ListPVEHeroItem[i].Show(maxValue, tabType);
			}
		}

		count = ListEnemyItem.Length;

		for(int i = 0; i < count; i++)
		{
			ListEnemyItem[i].Show(maxValue, tabType);
		}
	}

	/// <summary>
	/// 展示
	/// </summary>
	public void Show(GameObject go)
	{
		goParent = go;
		// Stores the parent that Hide later reactivates, so Show must run before the close button
		// is used.
		goParent.SetActive(false);

		Container.SetActive(true);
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
			// Replays the parent's current animator state at normalized time 1, jumping it to the
			// end rather than restarting it.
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
		// Acts only for a newly checked, different tab, so uncheck events and reselecting the same
		// tab do not redraw.
		if(tab.Checked && tabType != tab.Value)
		{
			tabType = tab.Value;
			ShowDataInUI();
		}
	}
}
