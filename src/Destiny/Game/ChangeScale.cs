/*
 * Resizes either the caster or the given targets. It reads a scale factor and a target selector
 * from the string parameters, then reuses or adds a MobScaleController on each chosen unit and
 * passes it the scale along with the status ID of the action.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    internal class ChangeScale
    {
        public ChangeScale()
        {
        }


        /// <summary>
        /// 改变角色大小
        /// 
        ///   {  0, "float|大小|1.0f代表原缩放比例"   },
        ///   {  1, "int|目标|0代表技能施放者"   },
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="targets"></param>
        /// <param name="methodValues"></param>
        /// <returns></returns>
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			//步骤一、解析参数
			float m_Scale = LinqHelper.GetFloat(methodValues, 0);
			int m_Target = LinqHelper.GetInt(methodValues, 1);
		


			List<MobController> lstTarget = new List<MobController>();

			// Selector 0 picks the caster alone. Any other value uses the whole passed target
			// list.
			if (m_Target == 0)
			{
				lstTarget.Add(instance.CasterUnit);
			}
			else
			{
				lstTarget.AddRange(targets);
			}
			int m_TotalCount = lstTarget.Count;
			for (int i = 0; i < m_TotalCount; i++)
			{
				MobScaleController _scale = lstTarget[i].GetComponent<MobScaleController>();
				// A controller is added only when the unit has none, so repeated calls reuse the
				// same component.
				if (_scale == null)
				{
					_scale = lstTarget[i].gameObject.AddComponent<MobScaleController>();
				}
				_scale.SetData(m_Scale,instance.Status.StatusID);
			}

			return new BattleEffectResult();
		}

    }
}
