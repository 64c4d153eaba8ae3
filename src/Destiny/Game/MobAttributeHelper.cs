/*
 * Reads and changes a mob's attributes, which are stored in its AttributeTable and keyed by
 * attribute type. Getters compute the value through AttributeHelper.Calculate, and setters replace
 * the whole entry. AddAttribute creates an entry on first use and otherwise goes through
 * RenewAttribute, which adds the signed deltas and keeps special rules for max hit points and
 * damage absorption. RemoveAttribute undoes an addition by renewing the entry with negated values.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
	public static class MobAttributeHelper
	{
		/// <summary>
		/// When the mob is null or the type is missing, increaseValue alone is returned as an int,
		/// so a missing attribute with no increase reads as 0.
		/// </summary>
		public static int GetAttributeValue(this MobModel user, AttributeType type, double increaseValue = 0.0)
		{
			if (user != null && user.AttributeTable.ContainsKey((int)type))
			{
				return AttributeHelper.Calculate(CollectionHelper.Get<int, AttributeValue>(user.AttributeTable, (int)type, null), increaseValue);
			}
			return Convert.ToInt32(increaseValue);
		}

		public static void SetAttributeValue(this MobModel user, AttributeType attributeType, int value)
		{
			// Replaces any existing entry with a flat value, which drops its percentage part.
			CollectionHelper.Set<int, AttributeValue>(user.AttributeTable, (int)attributeType, new AttributeValue(attributeType, value, 0.0, 0));
		}

		public static void SetAttributeValue(this MobModel user, int attributeType, int value)
		{
			CollectionHelper.Set<int, AttributeValue>(user.AttributeTable, attributeType, new AttributeValue((AttributeType)attributeType, value, 0.0, 0));
		}

		public static int ChangeAttributeWithLimit(this MobModel user, AttributeType attributeType, AttributeType limitType, int changeValue)
		{
			int attributeValue = user.GetAttributeValue(attributeType, 0.0);
			// Returns the change actually applied after the limit: value 90, limit 100 and change
			// +20 store 100 and return 10.
			int num = user.SetAttributeWithLimit(attributeType, limitType, attributeValue + changeValue);
			return num - attributeValue;
		}

		public static int SetAttributeWithLimit(this MobModel user, AttributeType attributeType, AttributeType limitType, int value)
		{
			int attribute = user.GetAttribute(limitType);
			// The limit attribute caps the value only from above, so values below zero pass
			// through.
			value = ((value >= attribute) ? attribute : value);
			user.SetAttributeValue(attributeType, value);
			if (attributeType == AttributeType.HitPoint || attributeType == AttributeType.Rage)
			{
				user.SetAttributeValue(attributeType, value);
			}
			return value;
		}

		public static void AddAttribute(this MobModel user, List<AttributeValue> valueList, int stackNumber = 1)
		{
			foreach (AttributeValue value in valueList)
			{
				user.AddAttribute(value.Type, value.Value, value.PercentageValue, stackNumber);
			}
		}

		public static void AddAttribute(this MobModel user, AttributeValue value, int stackNumber = 1)
		{
			if (value == null)
			{
				return;
			}
			user.AddAttribute(value.Type, value.Value, value.PercentageValue, stackNumber);
		}

		public static void AddAttribute(this MobModel user, AttributeType type, double value = 0.0, double percentageValue = 0.0, int stackNumber = 1)
		{
			if (!user.AttributeTable.ContainsKey((int)type))
			{
				AttributeValue attributeValue = new AttributeValue
				{
					Type = type,
					Value = value * stackNumber,
					PercentageValue = percentageValue * stackNumber
				};
				attributeValue.ChangeEncrypt(true);
				CollectionHelper.Set<int, AttributeValue>(user.AttributeTable, (int)type, attributeValue);
				if (type == AttributeType.AbsorbDamage)
				{
					// On first addition, the computed absorb total is cached on the mob.
					user.CacheAbsorbDamage = user.GetAttribute(type);
				}
			}
			else
			{
				user.RenewAttribute(type, value * stackNumber, percentageValue * stackNumber);
			}
		}

		public static void RemoveAttribute(this MobModel user, AttributeValue value, int stackNumber = 1)
		{
			if (!user.AttributeTable.ContainsKey((int)value.Type))
			{
				return;
			}
			// Subtracts exactly what AddAttribute added for the same stack count. A missing entry
			// is ignored.
			user.RenewAttribute(value.Type, value.Value * stackNumber * -1.0, value.PercentageValue * stackNumber * -1.0);
		}

		private static void RenewAttribute(this MobModel user, AttributeType type, double value, double percentageValue)
		{
			AttributeValue attributeValue = CollectionHelper.Get<int, AttributeValue>(user.AttributeTable, (int)type, null);
			switch (type)
			{
			case AttributeType.MaxHitPoint:
			{
				// Raising max HP heals by the same amount. Lowering it keeps current HP but caps
				// it at the new max: with 80 of 100, raising max to 120 gives 100 HP, and lowering
				// it to 70 gives 70 HP.
				int oldMaxHitPoint = user.GetAttribute(type);
				attributeValue.Value += value;
				attributeValue.PercentageValue += percentageValue;
				int newMaxHitPoint = user.GetAttribute(AttributeType.MaxHitPoint);
				int hitPoint = user.GetAttributeValue(AttributeType.HitPoint, 0.0);
				int maxHitPointChange = newMaxHitPoint - oldMaxHitPoint;
				int newHitPoint = hitPoint + maxHitPointChange;
				if (maxHitPointChange < 0)
				{
					newHitPoint = hitPoint;
				}
				if (newHitPoint > newMaxHitPoint)
				{
					user.SetAttributeValue(AttributeType.HitPoint, newMaxHitPoint);
				}
				else
				{
					user.SetAttributeValue(AttributeType.HitPoint, newHitPoint);
				}
				break;
			}
			case AttributeType.AbsorbDamage:
			{
				int oldAbsorbDamage = user.GetAttribute(type);
				// A non-negative change replaces the shield instead of stacking. If the new total
				// is positive but below the old one, the old total is written back as a flat value
				// and the cache is left as it was.
				if (value >= 0.0 && percentageValue >= 0.0)
				{
					attributeValue.Value = value;
					attributeValue.PercentageValue = percentageValue;
					int newAbsorbDamage = user.GetAttribute(type);
					if (newAbsorbDamage > 0 && newAbsorbDamage < oldAbsorbDamage)
					{
						user.SetAttributeValue(AttributeType.AbsorbDamage, oldAbsorbDamage);
					}
					else
					{
						user.CacheAbsorbDamage = newAbsorbDamage;
					}
				}
				else
				{
					// Negative changes, such as those from RemoveAttribute, subtract from the
					// current shield, and the total is then raised to 0 if it falls below.
					attributeValue.Value += value;
					attributeValue.PercentageValue += percentageValue;
				}
				int absorbDamage = user.GetAttribute(type);
				if (absorbDamage < 0)
				{
					user.SetAttributeValue(AttributeType.AbsorbDamage, 0);
				}
				break;
			}
			default:
				attributeValue.Value += value;
				attributeValue.PercentageValue += percentageValue;
				break;
			}
		}
	}
}
