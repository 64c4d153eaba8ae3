/*
 * Maps short names to resource path strings for battle effect assets, and sorts some of those
 * paths into two tiers. CheckEffectLevel reads the shared BattleSetting.BattleEffectLevel and
 * reports whether a given path belongs to the tier tied to that level. Callers therefore need to
 * pass the exact path string from these constants. The constants are compile-time strings, and the
 * two lists are built once, when the class is first used.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect
{
	/// <summary>
	/// Unlike most paths here, this one sits in the skills subfolder and contains a space before
	/// the 1.
	/// </summary>
	public const string SKILLS_APPERA_1 = "Region1/Battle/Effect/skills/appear 1";
	public const string SKILLS_DISAPPEAR = "Region1/Battle/Effect/skills/disappear";
	
	/// <summary>
	/// Paths are relative and carry no file extension. Members are ordered by text rather than by
	/// number, so C_10 comes before C_2.
	/// </summary>
	public const string B_1 = "Region1/Battle/Effect/B_1";
	public const string B_2 = "Region1/Battle/Effect/B_2";
	public const string B_3_END = "Region1/Battle/Effect/B_3_end";
	public const string B_3_GUANGSHU = "Region1/Battle/Effect/B_3_guangshu";
	public const string B_3_START = "Region1/Battle/Effect/B_3_start";
	public const string B_4 = "Region1/Battle/Effect/B_4";
	public const string B_5 = "Region1/Battle/Effect/B_5";
	public const string C_1 = "Region1/Battle/Effect/C_1";
	public const string C_10 = "Region1/Battle/Effect/C_10";
	public const string C_11 = "Region1/Battle/Effect/C_11";
	public const string C_12 = "Region1/Battle/Effect/C_12";
	public const string C_13 = "Region1/Battle/Effect/C_13";
	public const string C_14 = "Region1/Battle/Effect/C_14";
	public const string C_15 = "Region1/Battle/Effect/C_15";
	public const string C_16 = "Region1/Battle/Effect/C_16";
	public const string C_17 = "Region1/Battle/Effect/C_17";
	public const string C_18 = "Region1/Battle/Effect/C_18";
	public const string C_19 = "Region1/Battle/Effect/C_19";
	public const string C_2 = "Region1/Battle/Effect/C_2";
	public const string C_20 = "Region1/Battle/Effect/C_20";
	public const string C_21 = "Region1/Battle/Effect/C_21";
	public const string C_22 = "Region1/Battle/Effect/C_22";
	public const string C_23 = "Region1/Battle/Effect/C_23";
	public const string C_24 = "Region1/Battle/Effect/C_24";
	public const string C_25 = "Region1/Battle/Effect/C_25";
	public const string C_26_QIU = "Region1/Battle/Effect/C_26_qiu";
	public const string C_26_SHANDIAN = "Region1/Battle/Effect/C_26_shandian";
	/// <summary>
	/// This differs from C_26_SHANDIAN only by the trailing underscore, so the two constants name
	/// separate assets. The same pairing recurs for C_34, C_39, C_50, C_55 and P_3.
	/// </summary>
	public const string C_26_SHANDIAN_ = "Region1/Battle/Effect/C_26_shandian_";
	public const string C_27 = "Region1/Battle/Effect/C_27";
	public const string C_28 = "Region1/Battle/Effect/C_28";
	public const string C_29 = "Region1/Battle/Effect/C_29";
	public const string C_3 = "Region1/Battle/Effect/C_3";
	public const string C_31 = "Region1/Battle/Effect/C_31";
	public const string C_33 = "Region1/Battle/Effect/C_33";
	public const string C_34 = "Region1/Battle/Effect/C_34";
	public const string C_34_ = "Region1/Battle/Effect/C_34_";
	public const string C_35 = "Region1/Battle/Effect/C_35";
	public const string C_36 = "Region1/Battle/Effect/C_36";
	public const string C_37 = "Region1/Battle/Effect/C_37";
	public const string C_38 = "Region1/Battle/Effect/C_38";
	public const string C_39 = "Region1/Battle/Effect/C_39";
	public const string C_39_ = "Region1/Battle/Effect/C_39_";
	public const string C_4 = "Region1/Battle/Effect/C_4";
	public const string C_40 = "Region1/Battle/Effect/C_40";
	public const string C_44 = "Region1/Battle/Effect/C_44";
	public const string C_45 = "Region1/Battle/Effect/C_45";
	public const string C_47 = "Region1/Battle/Effect/C_47";
	public const string C_48 = "Region1/Battle/Effect/C_48";
	public const string C_49 = "Region1/Battle/Effect/C_49";
	public const string C_50_QIU = "Region1/Battle/Effect/C_50_qiu";
	public const string C_50_SHANDIAN = "Region1/Battle/Effect/C_50_shandian";
	public const string C_50_SHANDIAN_ = "Region1/Battle/Effect/C_50_shandian_";
	public const string C_51 = "Region1/Battle/Effect/C_51";
	public const string C_52 = "Region1/Battle/Effect/C_52";
	public const string C_53 = "Region1/Battle/Effect/C_53";
	public const string C_54 = "Region1/Battle/Effect/C_54";
	public const string C_55_QIU = "Region1/Battle/Effect/C_55_qiu";
	public const string C_55_SHANDIAN = "Region1/Battle/Effect/C_55_shandian";
	public const string C_55_SHANDIAN_ = "Region1/Battle/Effect/C_55_shandian_";
	public const string C_56 = "Region1/Battle/Effect/C_56";
	public const string C_57 = "Region1/Battle/Effect/C_57";
	public const string C_6 = "Region1/Battle/Effect/C_6";
	public const string C_7 = "Region1/Battle/Effect/C_7";
	public const string C_8 = "Region1/Battle/Effect/C_8";
	public const string C_9 = "Region1/Battle/Effect/C_9";
	public const string H_15 = "Region1/Battle/Effect/H_15";
	public const string H_16 = "Region1/Battle/Effect/H_16";
	public const string H_17 = "Region1/Battle/Effect/H_17";
	public const string H_5 = "Region1/Battle/Effect/H_5";
	public const string H_6 = "Region1/Battle/Effect/H_6";
	public const string H_7 = "Region1/Battle/Effect/H_7";
	public const string H_8 = "Region1/Battle/Effect/H_8";
	public const string P_1 = "Region1/Battle/Effect/P_1";
	public const string P_2 = "Region1/Battle/Effect/P_2";
	public const string P_3 = "Region1/Battle/Effect/P_3";
	public const string P_3_ = "Region1/Battle/Effect/P_3_";

	/// <summary>
	/// From here on, most paths point into the skills and new subfolders rather than the root of
	/// the Effect folder.
	/// </summary>
	public const string H_26_skill_all = "Region1/Battle/Effect/skills/H_26_skill_all";
	public const string H_10_skill = "Region1/Battle/Effect/skills/H_10_skill";
	public const string H_10_skill02 = "Region1/Battle/Effect/skills/H_10_skill02";

	public const string H_10_skill_direction = "Region1/Battle/Effect/skills/H_10_skill_direction";
	
	public const string C_E_26 = "Region1/Battle/Effect/new/C_E_26";
	public const string H_8_skill = "Region1/Battle/Effect/skills/H_8_skill";
	public const string H_8_bossfangda = "Region1/Battle/Effect/skills/H_8_bossfangda";
	public const string C_M_33 = "Region1/Battle/Effect/new/C_M_33";
	public const string C_E_1 = "Region1/Battle/Effect/new/C_E_1";
	public const string C_E_14 = "Region1/Battle/Effect/new/C_E_14";

	/// <summary>
	/// These two paths, and Mark_Exclamation further down, lie under Battle/Common rather than
	/// Region1.
	/// </summary>
	public const string BAOXIANG_TUOWEI = "Battle/Common/Effect/baoxiang_tuowei";
	public const string CREATEUNIT_SMOKE = "Battle/Common/Effect/smoke_tianming";

	public const string C_M_61_1 = "Region1/Battle/Effect/new/C_M_61_1";
	public const string C_M_39_1 = "Region1/Battle/Effect/new/C_M_39_1";
	public const string C_E_22_1 = "Region1/Battle/Effect/new/C_E_22_1";
	public const string C_M_83 = "Region1/Battle/Effect/new/C_M_83";
	public const string C_C_6 = "Region1/Battle/Effect/new/C_C_6";
	public const string C_M_87 = "Region1/Battle/Effect/new/C_M_87";
	public const string C_E_3 = "Region1/Battle/Effect/new/C_E_3";
	public const string C_M_11 = "Region1/Battle/Effect/new/C_M_11";
	public const string C_M_93 = "Region1/Battle/Effect/new/C_M_93";
	public const string C_M_53_1 = "Region1/Battle/Effect/new/C_M_53_1";
	public const string H_12_skill02_direction = "Region1/Battle/Effect/skills/H_12_skill02_direction";
	public const string C_M_44 = "Region1/Battle/Effect/new/C_M_44";
	public const string C_M_27 = "Region1/Battle/Effect/new/C_M_27";
	public const string C_E_30 = "Region1/Battle/Effect/new/C_E_30";	
	public const string Mark_Exclamation = "Battle/Common/Effect/mark_exclamationadd_zi";

	/// <summary>
	/// Paths matched when the effect level is 1. Being static readonly fixes the list reference but
	/// not its contents, so an Add or Remove anywhere would change CheckEffectLevel results for
	/// every caller.
	/// </summary>
	public static readonly List<string> HIGH_LEVEL_EFFECT_LIST = new List<string>()
	{
		C_1,C_2,C_8,C_15,C_21,C_25,
		C_3,C_4,C_9,C_10,C_18,C_22,C_27,C_28,C_29,C_31,
		C_39,C_48,C_49,C_52,C_56,C_57
	};

	/// <summary>
	/// Paths matched when the effect level is 0. C_25 appears both here and in the high list, so it
	/// matches at either level.
	/// </summary>
	public static readonly List<string> MIDDLE_LEVEL_EFFECT_LIST = new List<string>()
	{
		C_13,C_17,C_25,C_44,H_5,H_6,H_7,H_8,H_15,H_16,H_17
	};

	/// <summary>
	/// Returns true only when the level is 1 and the path is in the high list, or the level is 0
	/// and the path is in the middle list. Example: at level 1, C_1 gives true and H_5 gives false.
	/// At level 0, H_5 gives true and C_1 gives false. Any other level value gives false for every
	/// path, null included.
	/// </summary>
	public static bool CheckEffectLevel(string effect)
	{
		// Contains scans the list linearly using ordinary string equality, so a path built at run
		// time with the same characters still matches.
		if(BattleSetting.BattleEffectLevel == 1 && HIGH_LEVEL_EFFECT_LIST.Contains(effect))
		{
			return true;
		}
		if(BattleSetting.BattleEffectLevel == 0 && MIDDLE_LEVEL_EFFECT_LIST.Contains(effect))
		{
			return true;
		}
		// Also reached for paths in neither list, such as B_1 or P_1, at any level.
		return false;
	}
}
