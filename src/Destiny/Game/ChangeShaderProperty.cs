/*
 * Gives the caster or the given targets a preset shader look for a limited time. The preset number
 * chooses either a shock flag or a pair of fill and outline colours, with outline width values.
 * Both colours are then run through Utils.ChangeToColor, and the duration in seconds is turned
 * into a turn count. Each chosen unit then reuses or receives a MobShaderController, which gets
 * all of these values in a single SetData call.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    internal class ChangeShaderProperty
    {
        public ChangeShaderProperty()
        {
        }

        /// <summary>
        /// 改变Shader属性
        /// 
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="targets"></param>
        /// <param name="methodValues"></param>
        /// <returns></returns>
        ///  {  0, "mob|宝宝|施放技能的目标"   },
        ///  {  1, "int|预设枚举|"   },
        ///  {  2, "float|时效|单位秒"   }
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			//步骤一、解析参数
			int m_Target = LinqHelper.GetInt(methodValues, 0);
			int m_ScaleType = LinqHelper.GetInt(methodValues, 1);
			float m_Duration = LinqHelper.GetFloat(methodValues, 2);
                
            // These defaults apply when the preset matches no case: no shock, zero colours,
            // outline 1 and outline-thin -1. Each case overrides only some of them.
            bool m_ShockState = false;
            Vector3 m_ScaleColor = Vector3.zero;
            Vector3 m_OutLineColor = Vector3.zero;
            float m_OutLine = 1;
            float m_OutLineThin = -1;

            switch (m_ScaleType)
            {
                case 0:
                    m_ShockState = true;
                    //震动
                    break;
                case 1:
                    //启示卡-太阳神化身
                    m_ScaleColor.x = 255;
                    m_ScaleColor.y = 190;
                    m_ScaleColor.z = 0;
                    m_OutLineColor.x = 255;
                    m_OutLineColor.y = 121;
                    m_OutLineColor.z = 0;
                    break;
                case 2:
                    //启示卡-月神化身
                    m_ScaleColor.x = 255;
                    m_ScaleColor.y = 255;
                    m_ScaleColor.z = 255;
                    m_OutLineColor.x = 0;
                    m_OutLineColor.y = 0;
                    m_OutLineColor.z = 0;
                    m_OutLine = 0.5f;
                    break;
                case 3:
                    //启示卡-蓝色月神化身
                    m_ScaleColor.x = 96;
                    m_ScaleColor.y = 110;
                    m_ScaleColor.z = 255;
                    m_OutLineColor.x = 0;
                    m_OutLineColor.y = 44;
                    m_OutLineColor.z = 255;
                    m_OutLineThin = 2f;
                    break;
            }

            // The conversion runs after the switch, so every preset, including the default zero
            // colours, goes through the same step.
            m_ScaleColor = Utils.ChangeToColor(m_ScaleColor);
            m_OutLineColor = Utils.ChangeToColor(m_OutLineColor);
			List<MobController> lstTarget = new List<MobController>();

			// Parameter 0 equal to 0 selects the caster. Any other value takes all passed targets.
			if (m_Target == 0)
			{
				lstTarget.Add(instance.CasterUnit);
			}
			else
			{
				lstTarget.AddRange(targets);
			}
           
            // Seconds become whole turns by truncation. For example, 1.5 seconds at a
            // TurnPerSeconds of 10 gives 15, and any fraction of a turn is dropped.
            int _duration = (int)(m_Duration * TurnManager.TurnPerSeconds);

			int m_TotalCount = lstTarget.Count;
			for (int i = 0; i < m_TotalCount; i++)
			{
                MobShaderController _scale = lstTarget[i].GetComponent<MobShaderController>();
				if (_scale == null)
				{
                    _scale = lstTarget[i].gameObject.AddComponent<MobShaderController>();
				}

                _scale.SetData(m_ScaleColor, m_OutLineColor, m_ShockState, m_OutLine, _duration, m_OutLineThin);
			}

			return new BattleEffectResult();
		}

    }

    
    
}
