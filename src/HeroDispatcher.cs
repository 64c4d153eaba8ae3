/*
 * Handles hero-related server messages, each through one static method that takes a
 * Destiny.Framework.Message. A handler reads the message's typed slots (Int, Str, Bool, Obj) by
 * index through CollectionHelper.Get and deserializes byte[] payloads with SerializationHelper. It
 * then patches the player's cached state in LocalCache.Gamer: the hero list, per-hero equips,
 * abilities and positions, and the shared HeroData fashion and entanglement lists. Finally it
 * forwards the message with a GameEvent to listeners through MessageHelper.NotifyAll. Where
 * stat-affecting fields change, HeroHelper.RenewAttribute runs after the edit. Listeners read
 * GameEvent args in the order they were added, so that order is part of each handler's contract.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Holds no state: the constructor is empty and every handler is static, working only on
/// LocalCache.Gamer and the message passed in.
/// </summary>
public class HeroDispatcher
{
    public HeroDispatcher()
	{
	}

	/// <summary>
	/// Replaces the whole cached hero list with the list in Obj[0]. Unlike the other handlers it
	/// catches and logs any exception, and it notifies no listeners.
	/// </summary>
	public static void HeroQuery( Destiny.Framework.Message msg )
    {
		try
		{
			List<Destiny.Game.Hero> heroList =  Destiny.Framework.SerializationHelper.Deserialize<List<Destiny.Game.Hero>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
			LocalCache.Gamer.HeroList = heroList; //每次玩家请求英雄都刷新 

		}
		catch ( Exception e )
		{
			Logger.Log( new object[] { e } );
		}

    }

	/// <summary>
	/// Reads Int[0] as the hero id and Int[1] as the new fighting value. Obj[0] is the new equip,
	/// Obj[1] a cost list, and Obj[2] the previously worn equip, which is only deserialized when
	/// that slot is not null.
	/// </summary>
	public static void HeroEquipItem(Destiny.Framework.Message msg)
	{
		int heroID = CollectionHelper.Get<int>(msg.Int, 0);
		int fighting = CollectionHelper.Get<int>(msg.Int, 1);
		Equip newEquip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		List<GameValue> gameCost = SerializationHelper.Deserialize<List<GameValue>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));
		Equip oldEquip = CollectionHelper.Get<byte[]>(msg.Obj, 2) == null ? null : SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 2));

		// When the new equip is missing, nothing is cached and no listener is told.
		if (newEquip == null)
		{
			return;
		}

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID);
		if (hero != null)
		{
			hero.Fighting = fighting;

			// RemoveAll runs before Add, so the new equip replaces whatever sat at its Position
			// rather than sitting beside it.
			hero.EquipList.RemoveAll(e => e.Position == newEquip.Position);
			hero.EquipList.Add(newEquip);
			// Runs after the list edit so the recalculation sees the new equip.
			HeroHelper.RenewAttribute(hero);
		}

		// The event is still sent when the hero is not cached, and then its first arg is null;
		// listeners get hero, newEquip, oldEquip, gameCost in that order.
		GameEvent args = new GameEvent();
		args.addArgs(hero);
		args.addArgs(newEquip);
		args.addArgs(oldEquip);
		args.addArgs(gameCost);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroGainExp(Destiny.Framework.Message msg)
	{
		// Int slots hold, in order: hero id, new total exp, level, a second level value and
		// tianTiUpPoint.
		int heroID = CollectionHelper.Get<int>(msg.Int, 0);
		int curExp = CollectionHelper.Get<int>(msg.Int, 1);
		int level = CollectionHelper.Get<int>(msg.Int, 2);
		int level_Temp = CollectionHelper.Get<int>(msg.Int, 3);
		int tianTiUpPoint = CollectionHelper.Get<int>(msg.Int, 4);
		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID);
		if(hero == null)
		{
			return;
		}
		hero.Level = level;
		// AddExp must be computed before Exp is overwritten, or it would always be 0. For example,
		// cached Exp 120 and curExp 200 give AddExp 80.
		hero.AddExp = curExp - hero.Exp;
		hero.Exp = curExp;
		// Attributes are recalculated only when tianTiUpPoint is positive; a level change alone
		// does not trigger it.
		if(tianTiUpPoint > 0)
		{
			HeroHelper.RenewAttribute(hero);
		}

		GameEvent args = new GameEvent();
		args.addArgs(heroID);
		args.addArgs(tianTiUpPoint);
		MessageHelper.NotifyAll(msg, args);
	}

	/// <summary>
	/// The hero from Obj[0] is recalculated before anything else. It is cached and announced only
	/// when no cached hero shares its HeroID; otherwise the cached entry stays as is and only
	/// listeners receive the new object.
	/// </summary>
	public static void HeroForge(Destiny.Framework.Message msg)
	{
		Hero forgedHero = SerializationHelper.Deserialize<Hero>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		HeroHelper.RenewAttribute(forgedHero);

		if (!CollectionHelper.Has(LocalCache.Gamer.HeroList, h => h.HeroID == forgedHero.HeroID))
		{
			LocalCache.Gamer.HeroList.Add(forgedHero);
			// The hero's Data.Name is passed as the argument to the translated format string.
			UIManager.ShowMessage(string.Format(TranslationHelper.Translate("Msg_ComposeNewHero"), forgedHero.Data.Name));
		}

		GameEvent args = new GameEvent();
		args.addArgs(forgedHero);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void UpgradeLifeChart(Destiny.Framework.Message msg)
	{
		int heroID = CollectionHelper.Get<int>(msg.Int, 0);
		int levelChartLevel = CollectionHelper.Get<int>(msg.Int, 1);
		int starLevel = CollectionHelper.Get<int>(msg.Int, 2);
		List<int> features = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID);
		if (hero == null)
		{
			return;
		}

		// Compared before the cached star level is overwritten: cached 3 and incoming 4 give true,
		// while equal values give false.
		bool hasUpStar = starLevel > hero.StarLevel;

		hero.LifeChartLevel = levelChartLevel;
		hero.StarLevel = starLevel;
		hero.FeatureList = features;
		HeroHelper.RenewAttribute(hero);

		GameEvent args = new GameEvent();
		args.addArgs(hero);
		args.addArgs(hasUpStar);
		MessageHelper.NotifyAll(msg, args);
	}

	/// <summary>
	/// Appends the hero without checking for an existing HeroID, unlike HeroForge. Int[0] is cast
	/// to DepositType and passed to listeners after the hero.
	/// </summary>
	public static void HeroAdd(Destiny.Framework.Message msg)
	{
		Hero gainHero = SerializationHelper.Deserialize<Hero>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		HeroHelper.RenewAttribute(gainHero);
		LocalCache.Gamer.HeroList.Add(gainHero);

		DepositType depositType = (DepositType)CollectionHelper.Get<int>(msg.Int, 0);

		GameEvent args = new GameEvent();
		args.addArgs(gainHero);
		args.addArgs(depositType);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroUpgradeRoleLevel(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		int roleId = CollectionHelper.Get<int>(msg.Int, 1);
		int roleLevel = CollectionHelper.Get<int>(msg.Int, 2);
		List<Ability> abilityList = SerializationHelper.Deserialize<List<Ability>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		// Captured before the overwrite and sent last, so listeners can compare the old role with
		// the new one.
		int oldRoleId = hero.RoleID;
		hero.RoleID = roleId;
		hero.RoleLevel = roleLevel;
		hero.AbilityList = abilityList;
		HeroHelper.RenewAttribute(hero);

		GameEvent args = new GameEvent();
		args.addArgs(heroId);
		args.addArgs(roleId);
		args.addArgs(roleLevel);
		args.addArgs(oldRoleId);

		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroPositionUpgrade(Destiny.Framework.Message msg)
	{
		int heroID = CollectionHelper.Get<int>(msg.Int, 0);
		EquipPosition position = (EquipPosition)CollectionHelper.Get<int>(msg.Int, 1);
		int level = CollectionHelper.Get<int>(msg.Int, 2);

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID);
		// An existing entry for the position takes the level from Int[2]. A position not yet in
		// the list is added with Level 1.
		HeroEquipPosition posLevel = hero.PositionList.Find(p => p.Position == position);
		if (posLevel != null)
		{
			posLevel.Level = level;
		}
		else
		{
			hero.PositionList.Add(new HeroEquipPosition() { Position = position, Level = 1 });
		}

		GameEvent args = new GameEvent();
		args.addArgs(heroID);
		args.addArgs(position);
		args.addArgs(level);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroFightingChange(Destiny.Framework.Message msg)
	{
		int heroID = CollectionHelper.Get<int>(msg.Int, 0);
		int fighting = CollectionHelper.Get<int>(msg.Int, 1);
		int type = CollectionHelper.Get<int>(msg.Int, 2);
		Hero curHero = HeroHelper.GetHero(LocalCache.Gamer, heroID);
		if (curHero == null)
		{
			return;
		}
		// Listeners receive the previous fighting value, not the new one, followed by Int[2]
		// unchanged.
		int startFighting = curHero.Fighting;
		curHero.Fighting = fighting;

		GameEvent args = new GameEvent();
		args.addArgs(heroID);
		args.addArgs(startFighting);
		args.addArgs(type);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroAbilityUpgrade(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		int remAbilityID = CollectionHelper.Get<int>(msg.Int, 1);
		Ability ability = SerializationHelper.Deserialize<Ability>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero == null || ability == null) return;

		// A nonzero id selects replace mode: every ability with that id is removed and the
		// received one is added.
		if (remAbilityID != 0)
		{
			hero.AbilityList.RemoveAll(t => t.AbilityID == remAbilityID);
			hero.AbilityList.Add(ability);
		}
		else
		{
			// With a zero id, the entry matching both Order and LearnType only takes the new
			// Level. When none matches, nothing changes, but listeners are still notified.
			Ability gainAbility = hero.AbilityList.Find(a => a.Order == ability.Order && a.LearnType == ability.LearnType);
			if (gainAbility != null)
			{
				gainAbility.Level = ability.Level;
			}
		}

		GameEvent args = new GameEvent();
		args.addArgs(heroId);
		args.addArgs(ability);
		args.addArgs(remAbilityID);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroBuyAbilityPoint(Destiny.Framework.Message msg)
	{
		GamerHeroData heroData = SerializationHelper.Deserialize<GamerHeroData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		// Replaces the whole HeroData object, so any reference to the old HeroData (fashion or
		// entanglement lists) no longer reflects the cache.
		LocalCache.Gamer.HeroData = heroData;

		GameEvent args = new GameEvent();
		MessageHelper.NotifyAll(msg, args);

        // A second message is built locally rather than received, and dispatched after the first.
        // It carries AbilityPoint, the fixed amount 20, an empty item list and
        // DepositType.Unknown.
        Destiny.Framework.Message eventMsg = new Destiny.Framework.Message(GameLogType.DepositGain, 0);
		GameEvent gainArgs = new GameEvent();
		gainArgs.addArgs(GameValueType.AbilityPoint);
		gainArgs.addArgs(20);
		gainArgs.addArgs(new List<Item>());
		gainArgs.addArgs(DepositType.Unknown);
		MessageHelper.NotifyAll(eventMsg, gainArgs);
	}

	public static void HeroUnLockAbility(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		Ability unLockAbility = SerializationHelper.Deserialize<Ability>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero != null)
		{
			// Appended as received; a missing hero means only listeners are told.
			hero.AbilityList.Add(unLockAbility);
		}

		// No event args are passed, so listeners get only the message.
		MessageHelper.NotifyAll(msg);
	}

	public static void HeroEquipUpgrade(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		EquipPosition equipPos = (EquipPosition)CollectionHelper.Get<int>(msg.Int, 1);
		int level = CollectionHelper.Get<int>(msg.Int, 2);
		Equip upgradeEquip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero == null)
		{
			return;
		}

		// When no equip sits at that position, Find returns null and Remove leaves the list
		// unchanged, so the upgraded equip is then simply added.
		Equip oldEquip = hero.EquipList.Find(e => e.Position == equipPos);
		hero.EquipList.Remove(oldEquip);
		hero.EquipList.Add(upgradeEquip);
		HeroHelper.RenewAttribute(hero);

		GameEvent args = new GameEvent();
		args.addArgs(hero);
		// Int[2] is not stored on the hero; it only reaches listeners.
		args.addArgs(level);
		args.addArgs(upgradeEquip);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroAbilityChange(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		List<Ability> heroAbilityList = SerializationHelper.Deserialize<List<Ability>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero != null)
		{
			// Replaces the list wholesale. If the hero is not cached, listeners still get the
			// event, with a null hero.
			hero.AbilityList = heroAbilityList;
		}

		GameEvent args = new GameEvent();
		args.addArgs(hero);

		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroEntanglementRenew(Destiny.Framework.Message msg)
	{
		List<HeroEntanglement> updateEntanglementList = SerializationHelper.Deserialize<List<HeroEntanglement>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		// Performs an upsert keyed by HeroEntanglementID. The count is read once, before the loop.
		for (int i = 0, count = updateEntanglementList.Count; i < count; i++)
		{
			HeroEntanglement data = CollectionHelper.Get<HeroEntanglement>(updateEntanglementList, i);

			HeroEntanglement entanglement = LocalCache.Gamer.HeroData.EntanglementList
			    .Find(t => t.HeroEntanglementID == data.HeroEntanglementID);
			if (entanglement != null)
			{
				// Only StarLevel and Fighting are copied into an existing entry. A new id is
				// cached as the received object itself.
				entanglement.StarLevel = data.StarLevel;
				entanglement.Fighting = data.Fighting;
			}
			else
			{
				LocalCache.Gamer.HeroData.EntanglementList.Add(data);
			}
		}

		GameEvent args = new GameEvent();
		// Listeners get the whole received list, including entries that updated existing ones.
		args.addArgs(updateEntanglementList);

		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroAutoEatExpItem(Destiny.Framework.Message msg)
	{
		// Changes no cache; both lists from Obj[0] and Obj[1] are forwarded to listeners
		// unchanged.
		List<int> heroIdList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		List<int> itemHadUseCounts = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 1));

		GameEvent args = new GameEvent();
		args.addArgs(heroIdList);
		args.addArgs(itemHadUseCounts);

		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroEquipEnchant(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		Equip temEquip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero != null && temEquip != null)
		{
			// Matched by ItemID, not Position. Only TempAbilityList is copied here, while
			// HeroEquipEnchantChoose also copies Ability and EnchantTimes.
			Equip equip = hero.EquipList.Find(t => t.ItemID == temEquip.ItemID);
			if (equip != null)
			{
				equip.TempAbilityList = temEquip.TempAbilityList;
			}
		}

		GameEvent args = new GameEvent();
		args.addArgs(heroId);
		args.addArgs(temEquip);

		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroEquipEnchantChoose(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		int remAbilityID = CollectionHelper.Get<int>(msg.Int, 1);
		Equip temEquip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero != null && temEquip != null)
		{
			Equip equip = hero.EquipList.Find(t => t.ItemID == temEquip.ItemID);
			if (equip != null)
			{
				equip.TempAbilityList = temEquip.TempAbilityList;
				equip.Ability = temEquip.Ability;
				equip.EnchantTimes = temEquip.EnchantTimes;
			}
		}

		GameEvent args = new GameEvent();
		args.addArgs(heroId);
		args.addArgs(remAbilityID);
		args.addArgs(temEquip);

		MessageHelper.NotifyAll(msg, args);
	}

	/// <summary>
	/// Uses the same two-mode update as HeroAbilityUpgrade, adding a translated toast.
	/// </summary>
	public static void HeroLearnAbility(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		int remAbilityID = CollectionHelper.Get<int>(msg.Int, 1);
		Ability ability = SerializationHelper.Deserialize<Ability>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero == null || ability == null) return;
		// The toast shows only after the hero and ability checks pass, and before the ability list
		// is edited.
		UIManager.ShowMessage("" + TranslationHelper.Translate("Msg_JNxXCG") + "");
		if (remAbilityID != 0)
		{
			hero.AbilityList.RemoveAll(t => t.AbilityID == remAbilityID);
			hero.AbilityList.Add(ability);
		}
		else
		{
			Ability gainAbility = hero.AbilityList.Find(a => a.Order == ability.Order && a.LearnType == ability.LearnType);
			if (gainAbility != null)
			{
				gainAbility.Level = ability.Level;
			}
		}

		GameEvent args = new GameEvent();
		args.addArgs(heroId);
		args.addArgs(ability);
		args.addArgs(remAbilityID);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroFashionRenew(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		int fashionId = CollectionHelper.Get<int>(msg.Int, 1);

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		// A missing hero returns without notifying anyone.
		if (hero == null) return;
		hero.FashionID = fashionId;
		GameEvent args = new GameEvent();
		args.addArgs(heroId);
		args.addArgs(fashionId);
		MessageHelper.NotifyAll(msg, args);
	}

	/// <summary>
	/// Reads two string ids from Str and a hero from Obj[0] and forwards them without touching
	/// LocalCache.
	/// </summary>
	public static void HeroDetailQuery(Destiny.Framework.Message msg)
	{
		string gamerID = CollectionHelper.Get<string>(msg.Str, 0);
		string heroID = CollectionHelper.Get<string>(msg.Str, 1);
		Hero hero = SerializationHelper.Deserialize<Hero>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		GameEvent args = new GameEvent();
		args.addArgs(gamerID);
		args.addArgs(heroID);
		args.addArgs(hero);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroIgnoreNoticeRenew(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		bool ignoreNotice = CollectionHelper.Get<bool>(msg.Bool, 0);

		Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
		if (hero != null)
		{
			// The toast appears only when the flag actually flips, picking one of two translation
			// keys by its new value. The cached flag is written either way.
			bool changed = hero.IgnoreNotice != ignoreNotice;
			if (changed)
			{
				if (ignoreNotice == true)
				{
					UIManager.ShowTransMessage("Msg_YGBYXTS");
				}
				else
					UIManager.ShowTransMessage("Msg_YKQYXTS");
			}
			hero.IgnoreNotice = ignoreNotice;
		}

		GameEvent args = new GameEvent();
		// Sent even when the hero is not cached, with a null arg.
		args.addArgs(hero);
		MessageHelper.NotifyAll(msg, args);
	}

	public static void HeroEquipRemould(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		// A nonzero hero id selects the equip swap. A null new equip leaves that position empty
		// after the old one is removed.
		if (heroId != 0)
		{
			EquipPosition pos = (EquipPosition)CollectionHelper.Get<int>(msg.Int, 1);
			int value = CollectionHelper.Get<int>(msg.Int, 2);
			Equip newEquip = SerializationHelper.Deserialize<Equip>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

			Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
			if (hero == null)
			{
				return;
			}

			Equip oldEquip = hero.EquipList.Find(t => t.Position == pos);
			if (oldEquip != null)
			{
				hero.EquipList.Remove(oldEquip);
			}
			if (newEquip != null)
			{
				hero.EquipList.Add(newEquip);
			}
		}
		else
		{
			Item item = SerializationHelper.Deserialize<Item>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		}

		// Listeners receive null args in both branches.
		MessageHelper.NotifyAll(msg, null);
	}

	public static void HeroUpgradeAbilityList(Destiny.Framework.Message msg)
	{
		int heroId = CollectionHelper.Get<int>(msg.Int, 0);
		List<Ability> learnAbilityList = SerializationHelper.Deserialize<List<Ability>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

		// A zero hero id skips the cache update but still notifies.
		if (heroId != 0)
		{
			Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroId);
			if (hero != null)
			{
				for (int i = 0; i < learnAbilityList.Count; i++)
				{
					Ability learnedAbility = CollectionHelper.Get<Ability>(learnAbilityList, i);
					Ability ability = hero.AbilityList.Find(a => a.AbilityID == learnedAbility.AbilityID);
					// Only abilities already cached, matched by AbilityID, get the new level;
					// unknown ones are not added.
					if (ability == null) continue;
					ability.Level = learnedAbility.Level;
				}
			}
		}

		GameEvent args = new GameEvent();
		args.addArgs(heroId);

		MessageHelper.NotifyAll(msg);
	}

	public static void GamerAddFashion(Destiny.Framework.Message msg)
	{
		Fashion gainFashion = SerializationHelper.Deserialize<Fashion>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		if (gainFashion == null)
		{
			return;
		}

		List<Fashion> fashions = LocalCache.Gamer.HeroData.FashionList;
		// A fashion is identified by the HeroID and FashionID pair. A duplicate returns before any
		// listener is told.
		if (CollectionHelper.Has(fashions, f => f.HeroID == gainFashion.HeroID && f.FashionID == gainFashion.FashionID))
		{
			return;
		}

		DepositType depositType = (DepositType)CollectionHelper.Get<int>(msg.Int, 0);

		fashions.Add(gainFashion);

		GameEvent args = new GameEvent();
		args.addArgs(gainFashion);
		args.addArgs(depositType);

		MessageHelper.NotifyAll(msg, args);
	}

	public static void GamerFashionRemove(Destiny.Framework.Message msg)
	{
		// Slot order here is fashion id first, then hero id.
		int fashionID = CollectionHelper.Get<int>(msg.Int, 0);
		int heroID = CollectionHelper.Get<int>(msg.Int, 1);

		// Removes every match and notifies even when nothing was removed.
		LocalCache.Gamer.HeroData.FashionList.RemoveAll(f => f.HeroID == heroID && f.FashionID == fashionID);

		GameEvent args = new GameEvent();
		args.addArgs(fashionID);
		args.addArgs(heroID);

		MessageHelper.NotifyAll(msg, args);
	}

	public static void GamerFashionRenew(Destiny.Framework.Message msg)
	{
		Fashion fashion = SerializationHelper.Deserialize<Fashion>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
		if (fashion == null)
		{
			return;
		}

		// Only ExpiredTime is copied. A fashion not already cached is neither added nor announced.
		Fashion cacheFashion = LocalCache.Gamer.HeroData.FashionList
			.Find(t => t.HeroID == fashion.HeroID && t.FashionID == fashion.FashionID);

		if (cacheFashion == null)
		{
			return;
		}

		cacheFashion.ExpiredTime = fashion.ExpiredTime;

		GameEvent args = new GameEvent();
		args.addArgs(fashion);

		MessageHelper.NotifyAll(msg, args);
	}
}
