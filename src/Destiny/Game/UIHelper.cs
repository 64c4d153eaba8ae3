/*
 * Static extension helpers that turn game enums, rarities, ranks, drop rates and numbers into NGUI
 * sprite names, color tags, Unity colors and translated text, and apply them to UISprite, UILabel,
 * Transform and GameObject instances. Most methods are stateless lookups built on switch
 * statements, with fallbacks for values they do not list. The shared state is the two gray color
 * fields, set lazily by their properties, and the color tag strings used when building ability
 * descriptions. Icon setters first fetch an atlas through AssetBundleLoader, assign it, and then
 * call SetIcon, which picks the named sprite or a fallback name. Text helpers look up keys through
 * TranslationHelper and often wrap the result in NGUI [rrggbb]...[-] color markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
    public static class UIHelper
    {
        /// <summary>
        /// NGUI color tag for ability values once the level has reached the maximum, used by
        /// GetAbilityColorDescription.
        /// </summary>
        static string redColor = "[ff7800]";
        static string greenColor = "[559100]";
        static string defaultColor = "[583916]";
        /// <summary>
        /// NGUI tag that closes the most recently opened color, so every opened color tag must be
        /// paired with this.
        /// </summary>
        static string endColorSign = "[-]";

        /// <summary>
        /// Color.black here serves as a "not yet set" marker: GrayTextColor replaces it with the
        /// real gray on first read.
        /// </summary>
        static Color grayTxtColor = Color.black;
        static Color grayOutlineColor = Color.black;
        
        public static string GetItemEmptyBorder()
        {
            return "equip_frame";
        }

        /// <summary>
        /// The rarity is ignored; each rarity gets the same frame sprite as an empty slot.
        /// </summary>
        public static string GetItemRarityBorder(Rarity rarity)
        {
            return "equip_frame";
        }

        /// <summary>
        /// Maps rarity to a hero frame sprite name; Epic, Artifact and Heirloom share one sprite,
        /// and Unknown or any other value returns an empty string.
        /// </summary>
        public static string GetHeroRarityBorder(Rarity rarity)
        {
            string border = string.Empty;

            switch (rarity)
            {
                case Rarity.Common:
                    border = "co_ahui";
                    break;
                case Rarity.Uncommon:
                    border = "co_alv";
                    break;
                case Rarity.Rare:
                    border = "co_alan";
                    break;
                case Rarity.Epic:
                    border = "co_azi";
                    break;
                case Rarity.Legendary:
                    border = "co_ahuang";
                    break;
                case Rarity.Artifact:
                    border = "co_azi";
                    break;
                case Rarity.Heirloom:
                    border = "co_azi";
                    break;
                default:
                    break;
            }
            return border;
        }

        /// <summary>
        /// Only levels 0, 1 and 2 have a frame; any other level returns an empty string, which
        /// callers get as an empty sprite name.
        /// </summary>
        public static string GetHeroWikiBorder(int level)
        {
            string border = string.Empty;

            switch (level)
            {
                case 0:
                    border = "co_ahui";
                    break;
                case 1:
                    border = "co_alan";
                    break;
                case 2:
                    border = "co_ahuang";
                    break;
                default:
                    break;
            }
            return border;
        }

        /// <summary>
        /// Extension lookup from a currency or resource type to its icon sprite name. Exp and
        /// PetExp share the same icon, and any type not listed returns an empty string.
        /// </summary>
        public static string GetCostTypeSpriteName(this GameValueType type)
        {
            string spriteName = string.Empty;
            switch (type)
            {
                case GameValueType.Money:
                    spriteName = "icon_gold";
                    break;
                case GameValueType.RMB:
                    spriteName = "icon_diamond";
                    break;
                case GameValueType.Exp:
                    spriteName = "icon_exp";
                    break;
                case GameValueType.Energy:
                    spriteName = "icon_power";
                    break;
                case GameValueType.TechCoin:
                    spriteName = "icon_science";
                    break;
                case GameValueType.ForgeCoin:
                    spriteName = "icon_mint";
                    break;
                case GameValueType.ForgeCoinBlue:
                    spriteName = "icon_blue";
                    break;
                case GameValueType.ForgeCoinPurple:
                    spriteName = "icon_purple";
                    break;
                case GameValueType.PetExp:
                    spriteName = "icon_exp";
                    break;
                case GameValueType.ArenaTimes:
                    spriteName = "icon_Arena";
                    break;
                case GameValueType.PvPToken:
                    spriteName = "icon_arenaCoin";
                    break;
                case GameValueType.GuildCoin:
                    spriteName = "icon_tribute";
                    break;
                case GameValueType.StoneCoin:
                    spriteName = "icon_stone";
                    break;
                case GameValueType.LotteryTicket:
                    spriteName = "icon_ticket";
                    break;
                case GameValueType.VoidTestCoin:
                    spriteName = "icon_void";
                    break;
                case GameValueType.HeroExp:
                    spriteName = "icon_hero_exp";
                    break;
                case GameValueType.ReputationCoin:
                    spriteName = "icon_reputation";
                    break;
                case GameValueType.AchievementPoint:
                    spriteName = "icon_achieve_point";
                    break;
                case GameValueType.RankingPoint:
                    spriteName = "icon_rankingmatch";
                    break;
                case GameValueType.OmnesFragment:
                    spriteName = "icon_omnes_fragment";
                    break;
                case GameValueType.PowerSource:
                    spriteName = "icon_power_source";
                    break;
                case GameValueType.FashionCoin:
                    spriteName = "icon_fashion_coin";
                    break;
                case GameValueType.TechModule:
                    spriteName = "icon_tech_module";
                    break;
                case GameValueType.TechBreakCoin:
                    spriteName = "icon_crystal_fragment";
                    break;
                case GameValueType.CanteenCoin:
                    spriteName = "icon_canteen_coin";
                    break;
                case GameValueType.SmithyCoin:
                    spriteName = "icon_smithy_coin";
                    break;
                default:
                    break;
            }
            return spriteName;
        }

        /// <summary>
        /// Does nothing when the sprite or its atlas is missing. If the atlas lacks iconName,
        /// defaultIcon is used instead, and that may be empty. Width and height change only when a
        /// positive value is passed, so the default 0 keeps the sprite's current size.
        /// </summary>
        public static void SetIcon(this UISprite sp, string iconName, string defaultIcon = "", int width = 0, int height = 0)
        {
            if (sp == null || sp.atlas == null)
                return;
            bool hasGetSprite = sp.atlas.GetSprite(iconName) != null;
            sp.spriteName = hasGetSprite ? iconName : defaultIcon;

            if (width > 0)
            {
                sp.width = width;
            }

            if (height > 0)
            {
                sp.height = height;
            }
        }

        /// <summary>
        /// 动态设置UISprite图标
        /// </summary>
        /// <param name="sp"></param>
        /// <param name="iconName"></param>
        /// <param name="atlasName"></param>
        public static void ReloadSprite(this UISprite sp, string iconName, string atlasName = "")
        {
            // An empty atlas name falls back to the default activity icon atlas path.
            if (string.IsNullOrEmpty(atlasName))
            {
                atlasName = "Icons/ActivityIcon";
            }
            // Each call loads the atlas prefab through AssetBundleLoader and reads its UIAtlas
            // component, then SetIcon checks iconName against that new atlas with no fallback
            // sprite.
            UIAtlas atlas = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject(atlasName, typeof(GameObject)).As<GameObject>().GetComponent<UIAtlas>();
            sp.atlas = atlas;

            UIHelper.SetIcon(sp, iconName, string.Empty);
        }

        /// <summary>
        /// Builds the sprite name from the index, so 7 gives "tx_7"; if the atlas has no such
        /// sprite, "tx_10" is shown instead.
        /// </summary>
        public static void SetGamerHead(this UISprite headIcon, int headIndex)
        {
            UIAtlas atlas = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject("Icons/VentureHead", typeof(GameObject)).As<GameObject>().GetComponent<UIAtlas>();
            headIcon.atlas = atlas;

            UIHelper.SetIcon(headIcon, "tx_" + headIndex, "tx_10");
        }

        /// <summary>
        /// Uses the same atlas as SetGamerHead but the "txk_" prefix, so 3 gives "txk_3", with
        /// "txk_1" as the fallback. A null sprite returns before any atlas is loaded.
        /// </summary>
        public static void SetGamerAvtarLua(this UISprite headFrame, int avtarLua)
        {
			if (headFrame == null)
			{
				return;
			}

            UIAtlas atlas = Destiny.Framework.AssetBundleLoader.getInstance().GetLoadGameObject("Icons/VentureHead", typeof(GameObject)).As<GameObject>().GetComponent<UIAtlas>();
            headFrame.atlas = atlas;

			UIHelper.SetIcon(headFrame, "txk_" + avtarLua, "txk_1");
        }

        /// <summary>
        /// True for exactly the eleven listed attribute types; every other type is not shown in the
        /// panel.
        /// </summary>
        public static bool IsShowInPannel(this AttributeType type)
        {
            switch (type)
            {
                case AttributeType.SpellAttack:
                case AttributeType.PhysicalDefense:
                case AttributeType.SpellDefense:
                case AttributeType.PhysicalAttack:
                case AttributeType.DodgeRating:
                case AttributeType.CriticalRating:
                case AttributeType.Strength:
                case AttributeType.Agility:
                case AttributeType.Intelligence:
                case AttributeType.HitPoint:
                case AttributeType.MaxHitPoint:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Returns a new list sorted by the weights from getAttributeTypeOrder; the input list is
        /// not changed. LINQ orderby is stable, so attributes with equal weight, such as all
        /// unlisted types at 100, keep their original relative order after the listed ones.
        /// </summary>
        public static List<AttributeValue> Order(this List<AttributeValue> list)
        {
            var result = from a in list
                         orderby getAttributeTypeOrder(a.Type)
                         select a;
            return result.ToList();
        }

        /// <summary>
        /// Sort weights for Order. The gaps between values do not matter for sorting, only their
        /// relative order; any type not listed gets 100 and goes last.
        /// </summary>
        private static int getAttributeTypeOrder(AttributeType type)
        {
            switch (type)
            {
                case AttributeType.Strength:
                    return 0;
                case AttributeType.Agility:
                    return 1;
                case AttributeType.Intelligence:
                    return 2;
                case AttributeType.MaxHitPoint:
                    return 3;
                case AttributeType.PhysicalAttack:
                    return 5;
                case AttributeType.SpellAttack:
                    return 6;
                case AttributeType.PhysicalDefense:
                    return 10;
                case AttributeType.SpellDefense:
                    return 11;
                case AttributeType.MoveSpeed:
                    return 15;
                case AttributeType.CriticalChance:
                    return 20;
                case AttributeType.DodgeChance:
                    return 25;
                case AttributeType.AttackSpeed:
                    return 30;
                default:
                    return 100;
            }
        }

        /// <summary>
        /// Any value other than Male gets the female text.
        /// </summary>
        public static string ToGenderString(this Destiny.Framework.Gender gender)
        {
            return TranslationHelper.Translate(gender == Destiny.Framework.Gender.Male ? "Gender_Male" : "Gender_Female");
        }

        /// <summary>
        /// Any value other than Attack gets the defend text.
        /// </summary>
        public static string ToBasicRoleTypeString(this BasicRoleType roleType)
        {
            return TranslationHelper.Translate(roleType == BasicRoleType.Attack ? "Msg_ATTCK" : "Msg_DEFEND");
        }

        /// <summary>
        /// Goes through GetRarityKey, so "01" to "05" parse to 1 to 5. Legendary, Artifact and
        /// Heirloom all reach case 5, and Unknown reaches case 1 (white).
        /// </summary>
        public static Color GetColorByRarity(this Rarity rarity)
        {
            int colorIdx = int.Parse(GetRarityKey(rarity));
            Color borderColor = Color.white;
            switch (colorIdx)
            {
                case 1:
                    borderColor = Color.white;
                    break;
                case 2:
                    borderColor = new Color(0.741f, 0.996f, 0f);
                    break;
                case 3:
                    borderColor = new Color(0f, 0.753f, 1f);
                    break;
                case 4:
                    borderColor = new Color(0.757f, 0.333f, 1f);
                    break;
                case 5:
                    borderColor = new Color(1f, 0.612f, 0f);
                    break;
                default:
                    break;
            }
            return borderColor;
        }

        /// <summary>
        /// Splits rank into tiers, each with its own color tag and text key, and appends " +n" for
        /// the step within the tier, except when that step is 1. For example, rank 2 gives the
        /// second tier with no suffix, rank 5 gives the third tier as 5 - 3 = 2, so " +2", and rank
        /// 15 gives the fifth tier with " +5". Ranks of 1 or less use the first tier. Above 15, the
        /// bare number is returned with no color tag.
        /// </summary>
        public static string GetHeroRankText(int rank)
        {
            if (rank <= 1)
            {
                return "[FFFFFF]" + TranslationHelper.Translate("Msg_BS") + "[-]";
            }
            else if (rank <= 3)
            {
                return "[00ff00]" + TranslationHelper.Translate("Msg_LS") + (rank - 1 == 1 ? string.Empty : " +" + (rank - 1)) + "[-]";
            }
            else if (rank <= 6)
            {
                return "[0099ff]" + TranslationHelper.Translate("Msg_LSn") + (rank - 3 == 1 ? string.Empty : " +" + (rank - 3)) + "[-]";
            }
            else if (rank <= 10)
            {
                return "[9933ff]" + TranslationHelper.Translate("Msg_ZS") + (rank - 6 == 1 ? string.Empty : " +" + (rank - 6)) + "[-]";
            }
            else if (rank <= 15)
            {
                return "[ff9900]" + TranslationHelper.Translate("Msg_CS") + (rank - 10 == 1 ? string.Empty : " +" + (rank - 10)) + "[-]";
            }
            else
            {
                return rank.ToString();
            }
        }

        /// <summary>
        /// Returns hex color text without brackets, so callers wrap it themselves. Heirloom and
        /// every other unlisted rarity, such as Legendary and Artifact, share the same orange.
        /// </summary>
        public static string GetRankTextColor(this Rarity rarity)
        {
            if (rarity == Rarity.Unknown || rarity == Rarity.Common)
            {
                return "FFFFFF";
            }
            else if (rarity == Rarity.Uncommon)
            {
                return "00ff00";
            }
            else if (rarity == Rarity.Rare)
            {
                return "0099ff";
            }
            else if (rarity == Rarity.Epic)
            {
                return "9933ff";
            }
            else if (rarity == Rarity.Heirloom)
            {
                return "ff9900";
            }
            else
            {
                return "ff9900";
            }
        }

        /// <summary>
        /// Integer division drops the remainder, so 10000 gives "1W", 25999 gives "2W", and 9999
        /// stays "9999". Negative numbers are never shortened.
        /// </summary>
        public static string GetNumberString(int number)
        {
            if (number >= 10000)
            {
                return (number / 10000) + "W";
            }
            return number.ToString();
        }
        
        /// <summary>
        /// Computes a required fighting value from the difficulty-0 entry of the source's
        /// AdvanceFighting list. The level comes from the player in Single mode, from level + 17
        /// for GuildBoss, and from level itself otherwise.
        /// </summary>
        public static string SingleAdvanceFighting(int difficulty, MiJingSource mSource, int level = -1, MiJingMode mode = MiJingMode.Single)
        {
            int lvl = 0;
            if (mode == MiJingMode.Single)
            {
                lvl = LocalCache.Gamer.Level;
            }
            else if (mode == MiJingMode.GuildBoss)
            {
                lvl = level + 17;
            }
            else
            {
                lvl = level;
            }
            // The treasure difficulty value is treated the same as difficulty 0.
            difficulty = difficulty == GlobalVar.MiJingTreasureDiffculty ? 0 : difficulty;

            DifficultyRequireInt difRequire = mSource.AdvanceFighting.Find(t => t.DifficultyLevel == 0);
            float val = 0f;
            string str = "?????";
            // The base requirement is scaled by difficulty: 1.0 for 0, 1.8 for 1, 3.0 for 2, and
            // 4.2 for anything higher, including negative values.
            if (difficulty == 0)
            {
                val = difRequire.Require;
            }
            else if (difficulty == 1)
            {
                val = difRequire.Require * 1.8f;
            }
            else if (difficulty == 2)
            {
                val = difRequire.Require * 3.0f;
            }
            else
            {
                val = difRequire.Require * 4.2f;
            }
            // Applies a level factor and a difficulty factor before ToInt. Example: Require 100,
            // difficulty 1, level 28 gives val 180, level factor 1 + 10 * 0.06 = 1.6, difficulty
            // factor 1 + (1 - 4) * 0.05 = 0.85, so ToInt receives 244.8. Below level 18 the level
            // factor drops under 1.
            str = (val * (1 + (lvl - 18) * 0.06f) * (1 + (difficulty - 4) * 0.05f)).ToInt().ToString();
            return str;
        }

        /// <summary>
        /// Treasure difficulty is mapped to 0 first. Values 0 to 2 pick the matching entry; higher
        /// values use the fourth entry followed by difficulty - 2, so 5 gives that entry plus "3".
        /// </summary>
        public static string GetMiJingDifficultyText(this int difficulty)
        {
            difficulty = difficulty == GlobalVar.MiJingTreasureDiffculty ? 0 : difficulty;
            string str = string.Empty;
            List<string> diffStrList = new List<string>()
            {
                "[$]" + TranslationHelper.Translate("Msg_JD") + "[$]",
                "[$]" + TranslationHelper.Translate("Msg_PT") + "[$]",
                "[$]" + TranslationHelper.Translate("Msg_KN") + "[$]",
                "[$]" + TranslationHelper.Translate("Msg_KUTONG") + "[$]"
            };

            if (difficulty > 2)
            {
                str = diffStrList.Get(3) + (difficulty - 2);
            }
            else
            {
                str = diffStrList.Get(difficulty);
            }

            return str;
        }

        /// <summary>
        /// A null drop gives the same text as a rate of 5000 or more. Below 1000 gives the first
        /// key and 1000 to 4999 the second.
        /// </summary>
        public static string getTxtNumber(ItemDrop_UI dropUI)
        {
            if (dropUI == null)
            {
                return TranslationHelper.Translate("Msg_CJnn");
            }

            string nString = TranslationHelper.Translate("Msg_CJnn");
            if (dropUI.DropRate < 1000)
            {
                nString = TranslationHelper.Translate("Msg_ZGn");
            }
            else if (dropUI.DropRate < 5000)
            {
                nString = TranslationHelper.Translate("Msg_XYn");
            }
            return nString;
        }

        /// <summary>
        /// Same thresholds as the ItemDrop_UI overload, applied to a raw chance value.
        /// </summary>
        public static string getTxtNumber(int chance)
        {
            string nString = TranslationHelper.Translate("Msg_CJnn");
            if (chance < 1000)
            {
                nString = TranslationHelper.Translate("Msg_ZGn");
            }
            else if (chance < 5000)
            {
                nString = TranslationHelper.Translate("Msg_XYn");
            }
            return nString;
        }

        /// <summary>
        /// Buff and LastBuff, and every unlisted status, give "icon_buff"; only Debuff and
        /// LastDebuff give "icon_debuff".
        /// </summary>
        public static string GetBattleUIBuffBorder(BattleStatusType type)
        {
            string borderStr = "icon_buff";
            switch (type)
            {
                case BattleStatusType.Buff:
                case BattleStatusType.LastBuff:
                    borderStr = "icon_buff";
                    break;
                case BattleStatusType.Debuff:
                case BattleStatusType.LastDebuff:
                    borderStr = "icon_debuff";
                    break;
                default:
                    break;
            }
            return borderStr;
        }

        /// <summary>
        /// Types 0 to 3 return their own digit as text; every other value returns "0".
        /// </summary>
        public static string GetFloatNumber(int type)
        {
            string numberStr = "0";
            switch (type)
            {
                case 0:
                    numberStr = "0";
                    break;
                case 1:
                    numberStr = "1";
                    break;
                case 2:
                    numberStr = "2";
                    break;
                case 3:
                    numberStr = "3";
                    break;
                default:
                    break;
            }
            return numberStr;
        }

        /// <summary>
        /// Base sprite names follow the type codes below; an unlisted type leaves the base empty,
        /// so the result is just "_enemy" or "_friend".
        /// </summary>
        public static string GetHudStateSpriteName(int type, FacadeCategoryEnum category)
        {
            string spriteName = string.Empty;
            switch (type)
            {
                case 0:
                    //防御降低
                    spriteName = "defdown";
                    break;
                case 1:
                    //防御增加
                    spriteName = "defup";
                    break;
                case 2:
                    //沉默
                    spriteName = "silent";
                    break;
                case 3:
                    //攻击降低
                    spriteName = "atkdown";
                    break;
                case 4:
                    //攻击增加
                    spriteName = "atkup";
                    break;
                case 5:
                    //速度增加
                    spriteName = "speedup";
                    break;
                case 6:
                    //速度降低
                    spriteName = "speeddown";
                    break;
                case 7:
                    //伤害强制闪避
                    spriteName = "dodge";
                    break;
                case 8:
                    //无法释放技能状态
                    spriteName = "abilitylock";
                    break;
                case 9:
                    //治疗量降低
                    spriteName = "behealdown";
                    break;
                case 10:
                    //受治疗量降低
                    spriteName = "healdown";
                    break;
                default:
                    break;
            }
            // Every category other than Enemy, including unlisted ones, gets the friend suffix.
            if (category.Equals(FacadeCategoryEnum.Enemy))
            {
                spriteName += "_enemy";
            }
            else
            {
                spriteName += "_friend";
            }
            return spriteName;
        }

        /// <summary>
        /// Shows a number string as one sprite per character named spriteNamePre plus that
        /// character, so "12:05" with prefix "n" uses n1, n2, nm, n0, n5.
        /// </summary>
        public static void CreateNumberSprite(UIAtlas atlas, string spriteNamePre, string strNumber, GameObject parent, UISprite[] sprites = null)
        {
            // Colons become 'm', so the atlas needs a sprite named with the "m" suffix for the
            // separator.
            strNumber = strNumber.Replace(':', 'm');
            int count = strNumber.Length;
            // With no existing sprites, every character gets a new sprite under parent at depth
            // int.MaxValue.
            if (sprites == null)
            {
                for (int i = 0; i < count; i++)
                {
                    NGUITools.AddSprite(parent, atlas, spriteNamePre + strNumber[i], int.MaxValue);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    // Characters beyond the supplied array get newly added sprites; these are not
                    // stored back into the array, so the next call adds them again.
                    if (i > sprites.Length - 1)
                    {
                        NGUITools.AddSprite(parent, atlas, spriteNamePre + strNumber[i], int.MaxValue);
                    }
                    else
                    {
                        sprites[i].gameObject.SetActive(true);
                        sprites[i].spriteName = spriteNamePre + strNumber[i];
                    }
                }
                // Leftover sprites from a longer previous number are hidden rather than destroyed,
                // so the array can be reused.
                if (count < sprites.Length)
                {
                    for (int i = count; i < sprites.Length; i++)
                    {
                        sprites[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Attack, Defence and Summon have their own sprite; every other effect type falls to the
        /// tactics sprite.
        /// </summary>
        public static string GetDestinyTypeSpriteName(StoneEffectType type)
        {
            string spriteName = string.Empty;
            switch (type)
            {
                case StoneEffectType.Attack:
                    spriteName = "type_attack";
                    break;
                case StoneEffectType.Defence:
                    spriteName = "type_defense";
                    break;
                case StoneEffectType.Summon:
                    spriteName = "type_summoner";
                    break;
                default:
                    spriteName = "type_tactics";
                    break;
            }
            return spriteName;
        }

        /// <summary>
        /// State 1 picks the "_2" variant; every other state picks "_1". Color types -1 and 0 and
        /// any unlisted value give the white box, and 1 to 5 pick the other colors.
        /// </summary>
        public static string GetDestinyUISpriteName(int colorType, int state)
        {
            string downName = "1";
            if (state == 1)
            {
                downName = "2";
            }
            string spriteName = "box_white_" + downName;
            switch (colorType)
            {
                case -1:
                case 0:
                    spriteName = "box_white_" + downName;
                    break;
                case 1:
                    spriteName = "box_green_" + downName;
                    break;
                case 2:
                    spriteName = "box_blue_" + downName;
                    break;
                case 3:
                    spriteName = "box_purple_" + downName;
                    break;
                case 4:
                    spriteName = "box_yellow_" + downName;
                    break;
                case 5:
                    spriteName = "box_red_" + downName;
                    break;
                default:
                    break;
            }
            return spriteName;
        }

        /// <summary>
        /// Builds an image resource path from the mob's model name. Example: model "a_b_c_d" with
        /// the default loopCount 3 keeps "a_b_c"; imgType 1 and an imgID whose ImgSeq is 2 give
        /// "SkillHeadImg/a_b_c_2_Img".
        /// </summary>
        public static string GetImgString(int mobid, int imgType = 0, int imgID = 0, int loopCount = 3)
        {
            string imgStr;
            MobSource mobSource = Destiny.Framework.SourceCache<MobSource>.GetSource(mobid);
            string heroName = mobSource.Model.Name.Trim();

            string[] arrName = heroName.Split('_');
            heroName = string.Empty;
            // Any loopCount other than 3 keeps every underscore-separated part; the value 3 needs
            // the model name to have at least three parts.
            if (loopCount != 3)
            {
                loopCount = arrName.Length;
            }
            for (int i = 0; i < loopCount; i++)
            {
                heroName += arrName[i] + "_";
            }
            // Removes the trailing underscore added by the loop.
            heroName = heroName.Substring(0, heroName.Length - 1);
            string imgPre = string.Empty;
            // An imgType other than 0 or 1 leaves the path without a folder prefix.
            switch (imgType)
            {
                case 0:
                    imgPre = "HeadImg/";
                    break;
                case 1:
                    imgPre = "SkillHeadImg/";
                    break;
                default:
                    break;
            }
            string imgSeqStr = string.Empty;
            // The sequence suffix is added only when imgID is positive and its ImgSeq is above 0.
            if (imgID > 0)
            {
                DialogueImgSource dialogueSource = Destiny.Framework.SourceCache<DialogueImgSource>.GetSource(imgID);
                if (dialogueSource.ImgSeq > 0)
                {
                    imgSeqStr = "_" + dialogueSource.ImgSeq;
                }
            }

            imgStr = imgPre + heroName + imgSeqStr + "_Img";
            return imgStr;
        }

        /// <summary>
        /// Always prefixes "0", so 3 gives "skillFrame_03" but 12 gives "skillFrame_012".
        /// </summary>
        public static string GetDestinyItemColor(int colorType)
        {
            return "skillFrame_0" + colorType;
        }

        /// <summary>
        /// Color types 0 to 5 map to fixed colors; any other value returns black.
        /// </summary>
        public static Color GetRarityColor(int colorType)
        {
            Color t_color = Color.black;
            switch (colorType)
            {
                case 0:
                    t_color = new Color(0.83f, 0.8f, 0.83f);
                    break;
                case 1:
                    t_color = new Color(0.73f, 0.87f, 0.33f);
                    break;
                case 2:
                    t_color = new Color(0.15f, 0.68f, 0.85f);
                    break;
                case 3:
                    t_color = new Color(0.76f, 0.34f, 1f);
                    break;
                case 4:
                    t_color = new Color(1f, 0.68f, 0.27f);
                    break;
                case 5:
                    t_color = new Color(1f, 0.34f, 0.34f);
                    break;
                default:
                    break;
            }
            return t_color;
        }
        

        /// <summary>
        /// Same index range as GetRarityColor(int) but with its own palette; values outside 0 to 5
        /// return black.
        /// </summary>
        public static Color GetDestinyColor(int colorType)
        {
            Color t_color = Color.black;
            switch (colorType)
            {
                case 0:
                    t_color = new Color(0.44f, 0.49f, 0.51f);
                    break;
                case 1:
                    t_color = Color.white;
                    break;
                case 2:
                    t_color = new Color(0.27f, 0.85f, 0.02f);
                    break;
                case 3:
                    t_color = new Color(0.02f, 0.42f, 0.86f);
                    break;
                case 4:
                    t_color = new Color(0.75f, 0.02f, 0.87f);
                    break;
                case 5:
                    t_color = new Color(1f, 0.57f, 0.06f);
                    break;
                default:
                    break;
            }
            return t_color;
        }

        /// <summary>
        /// Heirloom, Unknown and any other unlisted rarity return black, unlike GetColorByRarity,
        /// which gives Heirloom orange.
        /// </summary>
        public static Color GetRarityColor(Rarity rarity)
        {
            Color t_color = Color.black;
            switch (rarity)
            {
                case Rarity.Common:
                    t_color = Color.white;
                    break;
                case Rarity.Uncommon:
                    t_color = new Color(0.741f, 0.996f, 0f);
                    break;
                case Rarity.Rare:
                    t_color = new Color(0f, 0.753f, 1f);
                    break;
                case Rarity.Epic:
                    t_color = new Color(0.757f, 0.333f, 1f);
                    break;
                case Rarity.Legendary:
                    t_color = new Color(1f, 0.612f, 0f);
                    break;
                case Rarity.Artifact:
                    t_color = new Color(1f, 0.34f, 0.34f);
                    break;
                default:
                    break;
            }
            return t_color;
        }

        public static string GetPagePointSpriteName(bool isActive)
        {
            if (isActive)
            {
                return "PointLight";
            }
            else
            {
                return "PointGray";
            }
        }

        /// <summary>
        /// A null label is ignored. Group 0 shows a placeholder text in gray; otherwise the group
        /// name and level are shown and the label's color is left as it was.
        /// </summary>
        public static void SetFormationGroupInfo(UILabel lbl, int formationGroupID, int level)
        {
            if (lbl != null)
            {
                if (formationGroupID == 0)
                {
                    lbl.text = TextLocation.GetText("T0076");
                    lbl.color = new Color(0.388f, 0.388f, 0.388f);
                }
                else
                {
                    GroupSource groupSource = Destiny.Framework.SourceCache<GroupSource>.GetSource(formationGroupID);
                    lbl.text = TextLocation.GetText("T0074") + groupSource.Name + " " + TextLocation.GetText("T0075") + level;
                }
            }
        }

        /// <summary>
        /// Replaces each "{base,step}" token in description with base + step * (level - 1).
        /// Example: "Deals {10,2.5} damage" at level 3 gives "Deals 15 damage"; with ignoreBasic,
        /// only step * (level - 1) = 5 is used, so level 1 gives 0.
        /// </summary>
        public static string GetAbilityDescription(this string description, int level = 1, bool ignoreBasic = false)
        {
            string desc = string.Empty;
            string pattern = @"{\d+\.*\d*,\d+\.*\d*}";
            // The pattern has no capture groups, so Regex.Split returns only the text between
            // tokens: one more piece than there are matches. The pieces are interleaved with the
            // computed values by index.
            string[] descSplit = Regex.Split(description, pattern);
            desc += descSplit[0];
            Regex reg = new Regex(pattern);
            Match match = reg.Match(description);
            string tempStr = string.Empty;
            float theValue = 0;
            int index = 1;
            while (match.Success)
            {
                // With no capture groups, Groups holds only the whole match, so this loop runs
                // once per match and index stays in step with descSplit.
                int cnt = match.Groups.Count;
                for (int i = 0; i < cnt; i++)
                {
                    tempStr = match.Groups[i].ToString();
                    // Strips the surrounding braces before splitting on the comma.
                    tempStr = tempStr.Substring(1, tempStr.Length - 2);
                    string[] nums = tempStr.Split(',');
                    if (!ignoreBasic)
                    {
                        theValue = float.Parse(nums[0].Trim()) + float.Parse(nums[1].Trim()) * (level - 1);
                    }
                    else
                    {
                        theValue = float.Parse(nums[1].Trim()) * (level - 1);
                    }
                    desc += theValue;
                    desc += descSplit[index];
                    index++;
                }
                match = match.NextMatch();
            }
            return desc;
        }

        /// <summary>
        /// Builds the same text as GetAbilityDescription at the given level, but wraps each plain
        /// piece in the default color and each computed value in a value color, each closed by the
        /// end tag.
        /// </summary>
        public static string GetAbilityColorDescription(string description, int level, int maxLevel, string setDefaultColor = "[583916]", string setGreenColor = "[559100]")
        {
            string defColor = setDefaultColor;
            string greenCol = setGreenColor;
            string gredDesc = string.Empty;
            string pattern = @"{\d+\.*\d*,\d+\.*\d*}";
            string[] descSplit = Regex.Split(description, pattern);
            gredDesc += defColor + descSplit[0] + endColorSign;
            
            Regex reg = new Regex(pattern);
            Match match = reg.Match(description);

            string tempStr = string.Empty;
            float theValue = 0;
            int index = 1;
            // The value color is the green one while level is below maxLevel, and redColor from
            // the first level at or above it.
            string theColor = (level < maxLevel) ? greenCol : redColor;
            while (match.Success)
            {
                int cnt = match.Groups.Count;
                for (int i = 0; i < cnt; i++)
                {
                    tempStr = match.Groups[i].ToString();
                    tempStr = tempStr.Substring(1, tempStr.Length - 2);
                    string[] nums = tempStr.Split(',');
                    theValue = float.Parse(nums[0].Trim()) + float.Parse(nums[1].Trim()) * (level - 1);

                    gredDesc += theColor + theValue + endColorSign;
                    gredDesc += defColor + descSplit[index] + endColorSign;
                    index++;
                }
                match = match.NextMatch();
            }
            // Each "%" ends the current color, is shown in the value color, and then reopens the
            // default color, so "5%" reads in one color. This also splits a default-colored span
            // if a "%" appears in the plain text.
            gredDesc = gredDesc.Replace("%", endColorSign + theColor + "%" + endColorSign + defColor);
            return gredDesc;
        }

        /// <summary>
        /// Replaces the translated placeholder wrapped in braces with the player's name; text
        /// without that placeholder is returned unchanged.
        /// </summary>
        public static string ReplaceGamerName(string content)
        {
            return content.Replace("{" + TranslationHelper.Translate("Msg_LTM") + "}", LocalCache.Gamer.GamerName);
        }

        /// <summary>
        /// Gives the current touch position relative to the screen center instead of the
        /// bottom-left corner. Screen.width / 2 is integer division, so a width of 1281 subtracts
        /// 640.
        /// </summary>
        public static Vector2 GetTouchPos()
        {
            Vector2 pos = UICamera.currentTouch.pos;
            Vector2 screenPos = new Vector2(pos.x - Screen.width / 2, pos.y - Screen.height / 2);
            return screenPos;
        }

        /// <summary>
        /// A null object is ignored. Disabling also locks any TabButtonBase on the object; enabling
        /// does not unlock it, so Locked stays true until something else clears it.
        /// </summary>
        public static void SetButtonEnable(this GameObject go, bool isEnable, bool setCollider = false)
        {
            if (go == null)
                return;
            ButtonBase btnBase = go.GetComponent<ButtonBase>();
            if (btnBase != null)
                btnBase.SetButtonEnable(isEnable, setCollider);
            if (isEnable == false)
            {
                TabButtonBase tabBtnBase = go.GetComponent<TabButtonBase>();

                if (tabBtnBase != null)
                    tabBtnBase.Locked = true;
            }
        }

        public static void SetButtonDuration(this GameObject go, int duration = 1)
        {
            ButtonBase btnBase = go.GetComponent<ButtonBase>();
            if (btnBase != null)
                btnBase.SetDuration(duration);
        }

        /// <summary>
        /// Adds a GrayPower component on first use and reuses it on later calls.
        /// </summary>
        public static void SetGray(this GameObject go, bool isGray, bool ignoreValueSprite = true)
        {
            GrayPower comGray = go.GetComponent<GrayPower>();
            if (comGray == null)
                comGray = go.AddComponent<GrayPower>();

            comGray.IgnoreValueSprite = ignoreValueSprite;
            comGray.IsGray = isGray;
        }

        /// <summary>
        /// Replaces the black marker with the real gray on first read. Since the marker is black
        /// itself, a gray that was black would be replaced again.
        /// </summary>
        public static Color GrayTextColor
        {
            get
            {
                if (grayTxtColor == Color.black)
                {
                    grayTxtColor = new Color(0.59f, 0.59f, 0.59f);
                }
                return grayTxtColor;
            }
        }

        /// <summary>
        /// Same lazy pattern as GrayTextColor, with the darker outline gray.
        /// </summary>
        public static Color GrayOutlineColor
        {
            get
            {
                if (grayOutlineColor == Color.black)
                {
                    grayOutlineColor = new Color(0.18f, 0.18f, 0.18f);
                }
                return grayOutlineColor;
            }
        }

        /// <summary>
        /// Two-digit key for a rarity; Unknown and Common share "01", the three top rarities share
        /// "05", and anything else is "01". GetColorByRarity and GetColorWordByRarity parse it back
        /// into 1 to 5.
        /// </summary>
        public static string GetRarityKey(Rarity rarity)
        {
            switch (rarity)
            {
                case Rarity.Unknown:
                case Rarity.Common:
                    return "01";
                case Rarity.Uncommon:
                    return "02";
                case Rarity.Rare:
                    return "03";
                case Rarity.Epic:
                    return "04";
                case Rarity.Legendary:
                case Rarity.Artifact:
                case Rarity.Heirloom:
                    return "05";
                default:
                    return "01";
            }
        }

        /// <summary>
        /// Same grouping as GetRarityKey, without the leading zero.
        /// </summary>
        public static string GetRarityKey1(this Rarity rarity)
        {
            switch (rarity)
            {
                case Rarity.Unknown:
                case Rarity.Common:
                    return "1";
                case Rarity.Uncommon:
                    return "2";
                case Rarity.Rare:
                    return "3";
                case Rarity.Epic:
                    return "4";
                case Rarity.Legendary:
                case Rarity.Artifact:
                case Rarity.Heirloom:
                    return "5";
                default:
                    return "1";
            }
        }

        /// <summary>
        /// D to A map to icons 1 to 4; every other quest rarity gets icon 5.
        /// </summary>
        public static string GetQuestRarityIcon(QuestRarity rarity)
        {
            switch (rarity)
            {
                case QuestRarity.D:
                    return "icon_1";
                case QuestRarity.C:
                    return "icon_2";
                case QuestRarity.B:
                    return "icon_3";
                case QuestRarity.A:
                    return "icon_4";
                default:
                    return "icon_5";
            }
        }

        /// <summary>
        /// 通过RGB创建颜色
        /// </summary>
        /// <param name="mono"></param>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <param name="a"></param>
        /// <returns></returns>
        public static Color CreateColor(this MonoBehaviour mono, int r, int g, int b, int a = 255)
        {
            return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
        }

        public static void AddToUIRoot(this Transform trans)
        {
            // Parents the transform under the UIRoot on the UI layer; the bool result of the layer
            // lookup is discarded.
            trans.AddToUIRootByLayer(Layer.UI);
        }

        /// <summary>
        /// 添加到相应图层的UIRoot下
        /// </summary>
        public static bool AddToUIRootByLayer(this Transform trans, int layer)
        {
            for (int i = 0; i < UIRoot.list.Count; i++)
            {
                if (UIRoot.list[i].gameObject.layer == layer)
                {
                    trans.parent = UIRoot.list[i].transform;
                    trans.localScale = Vector3.one;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 改变游戏对象及其子对象的图层
        /// </summary>
        /// <param name="go">游戏对象</param>
        /// <param name="layer">需要改变到的图层</param>
        /// <param name="includeUnactive">包含未激活的对象</param>
        public static void ChangeLayerWithChildren(this GameObject go, int layer, bool includeUnactive = false)
        {
            if (go == null)
            {
                return;
            }
            // GetComponentsInChildren also returns the object's own Transform, so the root's layer
            // is set twice. Inactive children are skipped unless includeUnactive is true.
            Transform[] children = go.GetComponentsInChildren<Transform>(includeUnactive);
            go.layer = layer;
            for (int i = 0; i < children.Length; i++)
            {
                children[i].gameObject.layer = layer;
            }
        }

        /// <summary>
        /// A null attribute gives an empty string; otherwise the enum name is used as the
        /// translation key.
        /// </summary>
        public static string GetAttributeTypeName(this AttributeValue attValue)
        {
            if (attValue == null)
            {
                return string.Empty;
            }
            return TranslationHelper.Translate(UnityHelper.EnumToString<AttributeType>(attValue.Type));
        }

        public static string GetAttributeValue(this AttributeValue attValue)
        {
            if (attValue == null)
            {
                return string.Empty;
            }
            double value = attValue.Value;
            // Types whose enum name contains "Percent" store hundredths of a percent: 1250 becomes
            // "12.50%". Other types go through AttributeHelper.Calculate instead of showing the
            // raw value.
            if (UnityHelper.EnumToString<AttributeType>(attValue.Type).IndexOf("Percent") != -1)
            {
                value /= 100d;
                return value.ToString("0.00") + "%";
            }
            else
            {
                return AttributeHelper.Calculate(attValue).ToString();
            }
        }

        /// <summary>
        /// Same percent rule as the extension overload, but non-percent values are printed as
        /// passed, without AttributeHelper.
        /// </summary>
        public static string GetAttributeValue(AttributeType type, double _value)
        {
            if (UnityHelper.EnumToString<AttributeType>(type).IndexOf("Percent") != -1)
            {
                _value /= 100d;
                return _value.ToString("0.00") + "%";
            }
            else
            {
                return _value.ToString();
            }
        }
        
        public static string GetAttributeValueTxt(double value, bool showDeciaml, bool showPercent = false)
        {
            string valueTxt = string.Empty;
            if (showDeciaml)
            {
                // Rounds to one decimal through text and drops ".0" for whole results: 3.04
                // becomes "3" and 3.26 becomes "3.3".
                double tempV = double.Parse(value.ToString("#0.0"));
                if (tempV == (int)tempV)
                {
                    int tempI = (int)tempV;
                    valueTxt = tempI.ToString();
                }
                else
                {
                    valueTxt = value.ToString("0.0");
                }
            }
            else
            {
                // Math.Round rounds halves to even by default, so 2.5 gives "2" and 3.5 gives "4".
                valueTxt = ((int)System.Math.Round(value)).ToString();
            }
            if (showPercent)
            {
                return string.Format("{0}%", valueTxt);
            }
            else
            {
                return valueTxt;
            }
        }

        /// <summary>
        /// 字符串截取(超大字符串处理)
        /// </summary>
        /// <param name="oldStr">原始字符串</param>
        /// <param name="maxLength">需要保留的长度</param>
        /// <param name="endWith">返回字符串的后缀，如"..."</param>
        /// <returns>返回处理后的字符串</returns>
        public static string ToTruncat(this string oldStr, int maxLength, string endWith = "...")
        {
            // Null or empty input returns just the suffix, so null gives "..."; the maxLength
            // check does not run in that case.
            if (string.IsNullOrEmpty(oldStr))
            {
                return oldStr + endWith;
            }
            if (maxLength < 1)
            {
                throw new Exception("返回的字符串长度必须大于[0] ");
            }
            // Strings at or under maxLength come back unchanged with no suffix; longer ones keep
            // maxLength characters and then the suffix, so "abcdef" with 3 gives "abc...".
            if (oldStr.Length > maxLength)
            {
                string resultStr = oldStr.Substring(0, maxLength);
                if (string.IsNullOrEmpty(endWith))
                {
                    return resultStr;
                }

                return resultStr + endWith;
            }
            else
            {
                return oldStr;
            }
        }

        /// <summary>
        /// 返回阿拉伯数字对应的罗马数字
        /// </summary>
        /// <param name="n">已知的阿拉伯数字</param>
        public static string GetLoumaNumber(int n)
        {
            // Greedy conversion over paired value and symbol tables in descending order, including
            // the subtractive pairs.
            int[] k = new int[13];
            string[] j = new string[13];
            int theIndex = 0;
            string resultStr = string.Empty;

            k[0] = 1000;k[1] = 900;k[2] = 500;k[3] = 400;k[4] = 100;k[5] = 90;k[6] = 50;
            k[7] = 40;k[8] = 10;k[9] = 9;k[10] = 5;k[11] = 4;k[12] = 1;
            j[0] = "M";j[1] = "CM";j[2] = "D";j[3] = "CD";j[4] = "C";j[5] = "XC";j[6] = "L";
            j[7] = "XL";j[8] = "X";j[9] = "IX";j[10] = "V";j[11] = "IV";j[12] = "I";
            // Example: 1994 takes M (994 left), CM (94), XC (4), IV, giving "MCMXCIV". Zero or
            // negative input returns an empty string.
            while (n > 0)
            {
                while (n >= k[theIndex])
                {
                    n -= k[theIndex];
                    resultStr += j[theIndex];
                }
                theIndex++;
            }
            return resultStr;
        }

        /// <summary>
        /// UILabel输入检测
        /// </summary>
        /// <param name="text"></param>
        /// <param name="charIndex"></param>
        /// <param name="addedChar"></param>
        /// <returns></returns>
        public static char OnValidateInput(string text, int charIndex, char addedChar)
        {
            // Checks only the single new character against the word filter; the zero char is
            // returned in place of any rejected character.
            if (!WordFilterHelper.ValidateInputString(addedChar.ToString(), GlobalVar.MaxChatMessageLength))
            {
                return (char)0;
            }
            return addedChar;
        }

        /// <summary>
        /// 判断是否为中文汉字(汉字编码是从4E00到9FBB)
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool IsChineseLetter(char code)
        {
            // Inclusive range check on the UTF-16 code unit.
            if ((code >= 0x4E00) && (code <= 0x9FBB))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same 1 to 5 grouping as GetColorByRarity, returning translated color words wrapped in
        /// "[$]" markers instead of a Color.
        /// </summary>
        public static string GetColorWordByRarity(Rarity rarity)
        {
            int colorIdx = int.Parse(GetRarityKey(rarity));
            string str = string.Empty;
            switch (colorIdx)
            {
                case 1:
                    str = "[$]" + TranslationHelper.Translate("Msg_B") + "[$]";
                    break;
                case 2:
                    str = "[$]" + TranslationHelper.Translate("Msg_Ln") + "[$]";
                    break;
                case 3:
                    str = "[$]" + TranslationHelper.Translate("Msg_Lnn") + "[$]";
                    break;
                case 4:
                    str = "[$]" + TranslationHelper.Translate("Msg_Zn") + "[$]";
                    break;
                case 5:
                    str = "[$]" + TranslationHelper.Translate("Msg_C") + "[$]";
                    break;
                default:
                    break;
            }
            return str;
        }

        /// <summary>
        /// An empty string returns true. char.IsNumber also accepts Unicode numerals other than the
        /// ASCII digits 0 to 9.
        /// </summary>
        public static bool IslNumber(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsNumber(str, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Buckets the number with the thresholds 10, 60 and 180; negative numbers fall in the
        /// first bucket.
        /// </summary>
        public static string NumberToText(int number)
        {
            if (number < 10)
            {
                return TranslationHelper.Translate("Msg_SLnn");
            }
            else if (number < 60)
            {
                return TranslationHelper.Translate("Msg_ZLn");
            }
            else if (number < 180)
            {
                return TranslationHelper.Translate("Msg_DLn");
            }
            else
            {
                return TranslationHelper.Translate("Msg_CDn");
            }
        }

        public static void SetTransText(this UILabel label, string transTxt)
        {
            if (label == null)
                return;
            label.text = TranslationHelper.Translate(transTxt);
        }

        /// <summary>
        /// The translated text is the format string, so its placeholders must match args or
        /// string.Format throws.
        /// </summary>
        public static void SetTransFormat(this UILabel label, string transTxt, params object[] args)
        {
            if (label == null)
                return;
            label.text = string.Format(TranslationHelper.Translate(transTxt), args);
        }
        
        /// <summary>
        /// Each of these color properties builds a new Color on every read, written as 0 to 255
        /// components divided by 255.
        /// </summary>
        public static Color GreenColor
        {
            get
            {
                return new Color(162.0f / 255, 1f, 0f);
            }
        }

        public static Color RedColor
        {
            get
            {
                return new Color(247.0f / 255, 29.0f / 255, 29.0f / 255);
            }
        }

        public static Color GrayColor
        {
            get
            {
                return new Color(63.0f / 255, 63.0f / 255, 63.0f / 255);
            }
        }

        public static Color YellowColor
        {
            get
            {
                return new Color(255.0f / 255, 192.0f / 255, 0f);
            }
        }

        /// <summary>
        /// "%" after a value whose attribute carries a percentage part, else nothing.
        /// </summary>
        public static string GetPercentageStrSymbol(double percentageValue)
        {
            // Any nonzero value, negative included, gets the symbol.
            return percentageValue != 0 ? "%" : string.Empty;
        }
    }
}
