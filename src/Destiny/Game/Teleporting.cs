/*
 * Moves the caster beside its side's destiny unit, with a visual effect at both the old and the
 * new spot. An enemy caster looks up DictEnemyDestinyUnit, lands 5 units below it on z and faces
 * 180 degrees. Any other caster looks up DictDestinyUnit and lands 5 units above it on z.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
	class Teleporting
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			int camp = LinqHelper.GetInt(methodValues, 0, 0);
			Vector3 destVector3 = Vector3.zero;
			Vector3 eulerAngles = Vector3.zero;
			string key;
			switch (camp)
			{
				case 0:
					{
						if (instance.CasterUnit.Category == FacadeCategoryEnum.Enemy)
						{
							key = string.Empty;
							// The caster's own GamerID is tried first, then its OwnerGamerID, so a
							// unit with an owner can fall back to the owner's entry.
							if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
							{
								key = instance.CasterUnit.GamerID;
							}
							else
							{
								if (!string.IsNullOrEmpty(instance.CasterUnit.OwnerGamerID) && UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(instance.CasterUnit.OwnerGamerID))
								{
									key = instance.CasterUnit.OwnerGamerID;
								}
							}
							// With no match the key stays empty and destVector3 stays at the
							// origin. Camp values other than 0 also leave it there, with zero
							// rotation.
							if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(key))
							{
								destVector3 = UnitContainer.Instance.DictEnemyDestinyUnit[key].transform.position;
								destVector3.z -= 5f;
							}
							eulerAngles = new Vector3(0, 180, 0);
						}
						else
						{
							key = string.Empty;
							if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.GamerID))
							{
								key = instance.CasterUnit.GamerID;
							}
							else
							{
								if (!string.IsNullOrEmpty(instance.CasterUnit.OwnerGamerID) && UnitContainer.Instance.DictDestinyUnit.ContainsKey(instance.CasterUnit.OwnerGamerID))
								{
									key = instance.CasterUnit.OwnerGamerID;
								}
							}
							if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(key))
							{
								destVector3 = UnitContainer.Instance.DictDestinyUnit[key].transform.position;
								destVector3.z += 5f;
							}
						}
						break;
					}

			}
			EffectFactory.CreateEffect(BattleEffectShowType.Effect, instance.CasterUnit.transform.position, string.Empty);
			// The object is deactivated while its transform is moved, then reactivated.
			instance.CasterUnit.gameObject.SetActive(false);
			instance.CasterUnit.transform.position = destVector3;
			instance.CasterUnit.transform.localEulerAngles = eulerAngles;
			instance.CasterUnit.gameObject.SetActive(true);
			EffectFactory.CreateEffect(BattleEffectShowType.Effect, destVector3, string.Empty);
			return new BattleEffectResult();
        }
    }
}
