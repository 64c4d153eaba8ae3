/*
 * Changes one attribute on a set of mobs, then finishes the step. Targets come from the facade
 * category when both the ID and the tag are empty, and from the ID and tag lookup otherwise.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
	class Global_UpdateAttribute
	{
		public static void Do(StoryControl story)
		{
			var list = story.curStep.ListData;
			var mobID = LinqHelper.GetInt(list, 0, 0);
			var mobTag = LinqHelper.GetString(list, 1, string.Empty);
			var facadeType = LinqHelper.GetEnum<FacadeCategoryEnum>(list, 2);
			var attributeType = LinqHelper.GetEnum<AttributeType>(list, 3);
			var mulValue = LinqHelper.GetFloat(list,4,100);//需要乘以的系数
            var type= LinqHelper.GetEnum<AttributeType>(list, 5);//原属性值数据类型
            List<MobController> listMobs = null;
			if (mobID == 0 && mobTag == string.Empty)
			{
				var tList = UnitContainer.Instance.GetControllerFromCategory(facadeType);
				if (tList != null && tList.Count > 0)
				{
					listMobs = new List<MobController>();
					// Null controllers are dropped while the category list is copied into a
					// MobController list.
					tList.ForEach(a =>
					{
						if (a != null)
						{
							listMobs.Add(a as MobController);
						}
					});
				}
			}
			else
			{
				listMobs = UnitContainer.Instance.GetControllerByMobIDTag(mobID, mobTag);
			}

		if (listMobs != null)
		{
			for (var i = 0; i < listMobs.Count; i++)
			{
                if (listMobs[i] != null)
                {
                    // When a source attribute type is given, its current value is read and passed,
                    // together with both types, to SetAttributeWithLimit.
                    if(type != AttributeType.None)
                    {
                        var old = listMobs[i].MobModel.GetAttribute(type);
                        MobAttributeHelper.SetAttributeWithLimit(listMobs[i].MobModel, attributeType, type, old);
                    }
                    else
					{
						// Without a source type, mulValue minus 100 is added: the default of 100
						// adds 0, and 150 adds 50.
						MobAttributeHelper.AddAttribute(listMobs[i].MobModel, attributeType,0, mulValue - 100);
					}
                }
            }
		}
		story.StepFinish(story.curIndex);
		}
	}
}
