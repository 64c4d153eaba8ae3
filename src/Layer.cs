/*
 * Looks up each named layer's index once, when the class's static fields are first initialized,
 * and caches it in a writable static int. The initializers run in declaration order, so all
 * lookups happen together. LayerMask.NameToLayer returns -1 for a name missing from the project's
 * layer settings, so such a field holds -1. The values are layer indices, not masks; building a
 * mask needs 1 << index.
 */
using UnityEngine;

public class Layer
{
	#region static_field
    static public int Default = LayerMask.NameToLayer("Default");
    static public int Terrain = LayerMask.NameToLayer("Terrain");
    static public int Item = LayerMask.NameToLayer("Item");
	static public int Monster = LayerMask.NameToLayer("Monster");
	static public int HeroSkill = LayerMask.NameToLayer("HeroSkill");
	static public int UI = LayerMask.NameToLayer("UI");
	static public int Unit = LayerMask.NameToLayer("Unit");
	static public int Slider = LayerMask.NameToLayer("Slider");
	static public int MapObstacle = LayerMask.NameToLayer("MapObstacle");
	static public int Pet = LayerMask.NameToLayer("Pet");
	static public int Homeland = LayerMask.NameToLayer("Homeland");
	static public int BattleMap = LayerMask.NameToLayer("BattleMap");

	static public int NPC = LayerMask.NameToLayer("NPC");
	static public int NoMonster = LayerMask.NameToLayer("NoMonster");
	static public int Fog = LayerMask.NameToLayer("Fog");
	static public int Campaign = LayerMask.NameToLayer("Campaign");
	static public int Novice = LayerMask.NameToLayer("Novice");
	static public int EffectOverUI = LayerMask.NameToLayer("EffectOverUI");
	static public int ItemObstacle = LayerMask.NameToLayer("ItemObstacle");
	static public int NGUI = LayerMask.NameToLayer("NGUI");
	static public int EffectDownUI = LayerMask.NameToLayer("EffectDownUI");
	static public int ShareUI = LayerMask.NameToLayer("ShareUI");
    #endregion
}
