/*
 * Fills one reward-card entry of a secret-land reward panel. RenewData stores the source and
 * level, sets the card sprite, then runs renewRate, renewName and renewDropList in that order.
 * renewRate has to come first because it sets hasReward, which renewDropList reads to decide
 * whether any drops are shown. Icons live in listItemIcon and are fetched by index through
 * _getItemIcon. renewDropList and SetGuildBossReward both fill that list, resize transContainer
 * and reposition gridOuter. SetGuildBossReward is a separate path that shows a simple title in
 * place of the card header.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class SecretLandRewardListItem : MonoBehaviour {
	public UILabel txtSimpleTitle;
	public GameObject goDefaultTitle;
	public UISprite spCard;
	public UILabel txtRate;
	public UILabel txtCardName;
	public UITable gridOuter;
	public UIWidget transContainer;
	/// <summary>
	/// Card tier for this entry. It picks the sprite, the rate text, the name and which drop source
	/// is read.
	/// </summary>
	public MiJingCardType Type;
	/// <summary>
	/// Chooses the guild-boss list: 1 shows CompleteRewardList, 2 shows kill rewards whose Group
	/// equals the boss level, and any other value hides the entry.
	/// </summary>
	public int bossRewardNum;
	private List<ItemIcon> listItemIcon = new List<ItemIcon>();
	private MiJingSource mMijing;
	private int mLevel;
	/// <summary>
	/// Written by renewRate and read by renewDropList. When it is false, the drop list is emptied
	/// so every icon ends up hidden.
	/// </summary>
	private bool hasReward = true;

	public void RenewData(MiJingSource mijingData, int level) {
		mMijing = mijingData;
		mLevel = level;
		// A null source returns before the object is activated, so labels and icons keep their
		// previous contents even though mLevel has already changed.
		if (mMijing == null) {
			return;
		}
		gameObject.SetActive(true);
		UnityHelper.SetGOActive(txtSimpleTitle, false);
		goDefaultTitle.SetActive(true);
		spCard.spriteName = getCardFrontSprite(Type);
		UnityHelper.SetGOActive(this, true);
		renewRate();
		renewName();
		renewDropList();
	}

	public void SetGuildBossReward(MiJingSource mijingData, int bossLevel) {
		UnityHelper.SetGOActive(txtSimpleTitle, true);
		goDefaultTitle.SetActive(false);
		int count = 0;
		if (bossRewardNum == 1) {
			txtSimpleTitle.text = TranslationHelper.Translate("Msg_QYJL");
			UnityHelper.ReShow<ItemIcon, MaterialItem>(listItemIcon, mijingData.CompleteRewardList, new Func<int, ItemIcon>(_getItemIcon), null);
			count = mijingData.CompleteRewardList.Count;
		} else if (bossRewardNum == 2) {
			txtSimpleTitle.text = TranslationHelper.Translate("Msg_TZJL");
			List<ItemReward> rewards = mijingData.GuildBossKillItemList.Where(t => t.Group == bossLevel).ToList();
			UnityHelper.ReShow<ItemIcon, ItemReward>(listItemIcon, rewards, new Func<int, ItemIcon>(_getItemIcon), null);
			count = rewards.Count;
		} else {
			// count stays 0 here, so the container size and grid layout are left untouched.
			gameObject.SetActive(false);
		}
		if (count > 0) {
			// The size is 112 when the count is not a multiple of 6 and 2 otherwise; for example 7
			// rewards gives 7 % 6 = 1, so 112, while 12 rewards gives 2.
			transContainer.width = count % 6 != 0 ? 112 : 2;
			transContainer.height = count % 6 != 0 ? 112 : 2;
			gridOuter.Reposition();
		}
	}

	/// <summary>
	/// Every listed type checks the special levels -7 and 999 before its own level bands. A Type
	/// outside the five cases leaves the label empty.
	/// </summary>
	private void renewRate() {
		hasReward = true;
		string rate = string.Empty;
		switch (Type) {
		case MiJingCardType.Astrology:
			if (mLevel == -7) {
				rate = "5%";
			} else if (mLevel == 999) {
				hasReward = false;
				rate = TranslationHelper.Translate("Msg_GNDXBCX");
			} else {
				// Integer division truncates the result; Astrology's fixed 1500 becomes "15%".
				rate = (getDropCardRate(Type, mLevel) / 100) + "%";
			}
			break;
		case MiJingCardType.Blingbling:
			if (mLevel == -7) {
				rate = "5%";
			} else if (mLevel == 999) {
				if (mMijing.MiJingID == 32) {
					rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 2, 4);
				} else {
					rate = string.Format(TranslationHelper.Translate("Msg_BCYZ"), 1);
				}
			} else {
				int techBonus = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.MiJingBlingCardChanceIncrease, false);
				// The tech bonus is added before dividing, so 300 + 50 = 350 gives 350 / 100 = 3,
				// shown as "3%".
				rate = ((getDropCardRate(Type, mLevel) + techBonus) / 100) + "%";
			}
			break;
		case MiJingCardType.Gold:
			if (mLevel == -7) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 2, 3);
			} else if (mLevel == 999) {
				if (mMijing.MiJingID == 32) {
					rate = TranslationHelper.Translate("Msg_QYDS");
				} else {
					rate = string.Format(TranslationHelper.Translate("Msg_BCYZ"), 2);
				}
			} else if (mLevel == 0) {
				hasReward = false;
				rate = TranslationHelper.Translate("Msg_GNDXBCX");
			} else if (mLevel == 1) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 0, 1);
			} else if (mLevel == 2) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 1, 2);
			} else if (mLevel >= 3 && mLevel < 28) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 3, 4);
			} else if (mLevel >= 28 && mLevel < 53) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 5, 7);
			} else {
				rate = TranslationHelper.Translate("Msg_QYDS");
			}
			break;
		case MiJingCardType.Silver:
			if (mLevel == -7) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 3, 4);
			} else if (mLevel == 999) {
				if (mMijing.MiJingID == 32) {
					hasReward = false;
					rate = TranslationHelper.Translate("Msg_GNDXBCX");
				} else {
					rate = string.Format(TranslationHelper.Translate("Msg_BCYZ"), 5);
				}
			} else if (mLevel == 0 || mLevel == 1) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 1, 3);
			} else if (mLevel == 2) {
				rate = string.Format(TranslationHelper.Translate("Msg_BCJZ"), 2, 3);
			} else if (mLevel >= 3 && mLevel < 53) {
				rate = TranslationHelper.Translate("Msg_QYDS");
			} else {
				hasReward = false;
				rate = TranslationHelper.Translate("Msg_GNDXBCX");
			}
			break;
		case MiJingCardType.Copper:
			if (mLevel == -7) {
				rate = TranslationHelper.Translate("Msg_QYDS");
			} else if (mLevel == 999) {
				hasReward = false;
				rate = TranslationHelper.Translate("Msg_GNDXBCX");
			} else if (mLevel >= 0 && mLevel <= 2) {
				rate = TranslationHelper.Translate("Msg_QYDS");
			} else {
				hasReward = false;
				rate = TranslationHelper.Translate("Msg_GNDXBCX");
			}
			break;
		}
		txtRate.text = rate;
	}

	private void renewName() {
		string cardName = string.Empty;
		// The enum's name is used as the translation key for the tier name.
		string typeName = TranslationHelper.Translate(UnityHelper.EnumToString<MiJingCardType>(Type));
		switch (Type) {
		case MiJingCardType.Astrology:
		case MiJingCardType.Blingbling:
			if (mLevel == 999) {
				cardName = typeName;
			} else {
				cardName = string.Format(TranslationHelper.Translate("Msg_GLCXJZ"), 1) + typeName;
			}
			break;
		case MiJingCardType.Copper:
		case MiJingCardType.Silver:
		case MiJingCardType.Gold:
			cardName = typeName;
			break;
		}
		txtCardName.text = cardName;
	}

	private void renewDropList() {
		List<ItemDrop_UI> drops = new List<ItemDrop_UI>();
		bool useCardList;
		switch (Type) {
		case MiJingCardType.Blingbling:
		case MiJingCardType.Gold:
			// At level 999, Blingbling and Gold skip the card list unless the MiJingID is 33 or
			// 38. Astrology never reads it, so its list can only hold the drops inserted below.
			useCardList = mLevel != 999 || mMijing.MiJingID == 33 || mMijing.MiJingID == 38;
			break;
		case MiJingCardType.Silver:
		case MiJingCardType.Copper:
			useCardList = true;
			break;
		default:
			useCardList = false;
			break;
		}
		if (useCardList) {
			MiJingCardType cardType = Type;
			// Keeps cards whose level window contains the player's level. If none match, it falls
			// back to every card of this type, and only the first card's drop group is used.
			List<MiJingCardConfig> cards = mMijing.CardList.Where(c => c.Type == cardType && c.LevelMin <= LocalCache.Gamer.Level && LocalCache.Gamer.Level <= c.LevelMax).ToList();
			if (cards.Count == 0) {
				cards = mMijing.CardList.Where(c => c.Type == cardType).ToList();
			}
			if (cards.Count > 0) {
				int dropGroupId = CollectionHelper.Get<MiJingCardConfig>(cards, 0).DropGroupID;
				drops = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupId));
			}
		}

		// Hero fragments, ability books, reagents and equipment come first; the rest are ordered
		// by type ascending, rarity descending, then item ID.
		List<ItemDrop_UI> sorted = drops
			.OrderByDescending(t => isSortFirst(t.Data))
			.ThenBy(t => t.Data.Type)
			.ThenByDescending(t => t.Data.Rarity)
			.ThenBy(t => t.ItemID)
			.ToList();

		if (hasReward) {
			if (Type == MiJingCardType.Astrology) {
				// Both inserts go to index 0, so 1805 ends up first and 1806 second, ahead of the
				// sorted drops.
				sorted.Insert(0, createDrop(1806, 6000));
				sorted.Insert(0, createDrop(1805, 100));
			}
			if (Type == MiJingCardType.Blingbling && mMijing.MiJingID == 32) {
				sorted.Insert(0, createDrop(1806, 6000));
				sorted.Insert(0, createDrop(1805, 100));
			} else if (Type == MiJingCardType.Gold && mMijing.MiJingID == 32) {
				sorted.Insert(0, createDrop(1806, 4000));
				sorted.Insert(0, createDrop(1805, 100));
			}
		} else {
			sorted.Clear();
		}

		// Counts shown icons per key so that no key shows more than four. The key is the item
		// type; for MoJing, rarity × 100 is added, so rarity 3 counts apart from rarity 2.
		Dictionary<int, int> typeCounts = new Dictionary<int, int>();
		int shown = 0;
		// The loop covers the longer of the pool and the list, so pooled icons left over from a
		// larger earlier list are hidden in the else branch.
		int total = Math.Max(listItemIcon.Count, sorted.Count);
		for (int i = 0; i < total; i++) {
			ItemIcon icon = _getItemIcon(i);
			if (sorted.Count > i) {
				ItemDrop_UI drop = CollectionHelper.Get<ItemDrop_UI>(sorted, i);
				int key = LinqHelper.ToInt(drop.Data.Type);
				if (drop.Data.Type == ItemType.MoJing) {
					key += LinqHelper.ToInt(drop.Data.Rarity) * 100;
					if (drop.Data.MoJingData != null && drop.Data.MoJingData.Type != MoJingType.One) {
						// Skipped entries are not counted and leave their icon hidden, because
						// _getItemIcon deactivates each icon it returns.
						continue;
					}
				}
				CollectionHelper.Increase<int>(typeCounts, key, 1);
				// The counter rises before the check, so the fifth and later items of a key are
				// skipped.
				if (CollectionHelper.Get<int, int>(typeCounts, key, 0) > 4) {
					continue;
				}
				UnityHelper.SetGOActive(icon, true);
				icon.SetData(drop);
				icon.SetItemNumber(getTxtNumber(drop));
				if (drop.Data.Type == ItemType.MoJing) {
					icon.HideMojingBorder();
				}
				shown++;
				// Stops after twelve shown icons; pooled icons past this index are hidden first.
				if (shown >= 12) {
					for (int j = i + 1; j < listItemIcon.Count; j++) {
						_getItemIcon(j);
					}
					break;
				}
			} else {
				UnityHelper.SetGOActive(icon, false);
			}
		}
		// Same sizing rule as SetGuildBossReward; zero shown gives 0 % 6 == 0, so the size is 2.
		transContainer.width = shown % 6 != 0 ? 112 : 2;
		transContainer.height = shown % 6 != 0 ? 112 : 2;
		gridOuter.Reposition();
	}

	/// <summary>
	/// Builds a display drop from a bare ItemDrop that has only its item ID and chance set.
	/// </summary>
	private static ItemDrop_UI createDrop(int itemId, int chance) {
		ItemDrop drop = new ItemDrop();
		drop.ItemID = itemId;
		drop.Chance = chance;
		return new ItemDrop_UI(drop);
	}

	/// <summary>
	/// Fetches the pooled icon at the index under gridOuter and resets its rotation and scale. It
	/// places the icon at sibling index childCount − 2 (clamped to 0), turns on tips and numbers,
	/// and returns it inactive, so the caller must activate it.
	/// </summary>
	private ItemIcon _getItemIcon(int index) {
		ItemIcon icon = UnityHelper.CreateComponent<ItemIcon>(listItemIcon, index, "UI/Components/ItemIcon", gridOuter.transform);
		icon.transform.localRotation = Quaternion.Euler(Vector3.zero);
		icon.transform.localScale = Vector3.one;
		icon.transform.SetSiblingIndex(Math.Max(0, gridOuter.transform.childCount - 2));
		icon.ShowTip = true;
		icon.NeedNum = true;
		UnityHelper.SetGOActive(icon, false);
		return icon;
	}

	private bool isSortFirst(ItemSource item) {
		return item.Type == ItemType.HeroFragment || item.Type == ItemType.AbilityBook || item.Type == ItemType.Reagent || item.Type == ItemType.Equip;
	}

	private string getCardFrontSprite(MiJingCardType type) {
		switch (type) {
		case MiJingCardType.Astrology:
			return "card_5";
		case MiJingCardType.Blingbling:
			return "card_4";
		case MiJingCardType.Gold:
			return "card_3";
		case MiJingCardType.Silver:
			return "card_2";
		default:
			return "card_1";
		}
	}

	/// <summary>
	/// Picks one of three labels: DropRate below 1000, 1000 to 4999, and 5000 or above. A null drop
	/// gets the same label as the top band.
	/// </summary>
	private string getTxtNumber(ItemDrop_UI dropUI) {
		if (dropUI == null) {
			return TranslationHelper.Translate("Msg_CJnn");
		}
		string text = TranslationHelper.Translate("Msg_CJnn");
		if (dropUI.DropRate < 1000) {
			text = TranslationHelper.Translate("Msg_ZGn");
		} else if (dropUI.DropRate < 5000) {
			text = TranslationHelper.Translate("Msg_XYn");
		}
		return text;
	}

	/// <summary>
	/// Astrology gets a fixed 1500. Blingbling steps up by level: 0–27 gives 300, 28–52 gives 1000,
	/// 53–77 gives 3000, and anything else, negatives included, gives 5000. Any other type returns
	/// 0.
	/// </summary>
	private int getDropCardRate(MiJingCardType type, int level) {
		int rate = 0;
		switch (type) {
		case MiJingCardType.Astrology:
			rate = 1500;
			break;
		case MiJingCardType.Blingbling:
			if (level >= 0 && level < 28) {
				rate = 300;
			} else if (level >= 28 && level < 53) {
				rate = 1000;
			} else if (level >= 53 && level < 78) {
				rate = 3000;
			} else {
				rate = 5000;
			}
			break;
		}
		return rate;
	}
}
