/*
 * Switches the model of each non-null target through SwitchModel, passing the hide flag,
 * direction, resource path and a model ID. The fashion flag is set only when the configured mobID
 * is positive. When an appendix name is configured and the target wears a fashion, the model ID
 * becomes that of the first appendix with a matching name.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;

namespace Destiny.Game
{
    class ChangeModel
    {
        /// <summary>
        /// 　切换模型
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="targets"></param>
        /// <param name="methodValues"></param>
        /// <returns></returns>
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            bool ishide = methodValues.GetBool(0, false);
            string resourcesPath = methodValues.GetString(1, string.Empty);
            int direction = methodValues.GetInt(2, 0);
            int mobID = methodValues.GetInt(3, 0);
            string appendName = methodValues.GetString(4, string.Empty);

            bool isFashion = false;
            if (mobID > 0)
                isFashion = true;

            // Unlike the category and cooldown effects, the targets list here is read without a
            // null or empty check.
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }

                //配置了appendName且目标设置了时装时，替换为时装附件对应的mobID
                int newModelID = mobID;
                // For example, a configured mobID of 0 with an appendix match whose MobID is 123
                // passes 123 as the model ID, but the fashion flag stays false. When nothing
                // matches, the configured mobID is kept.
                if (appendName != string.Empty && targets[i].MobModel.FashionID != 0)
                {
                    FashionSource fashionSource = SourceCache<FashionSource>.GetSource(targets[i].MobModel.FashionID);
                    for (int j = 0, lenth = fashionSource.FashionAppendixList.Count; j < lenth; j++)
                    {
                        if (fashionSource.FashionAppendixList[j].AppendixName == appendName)
                        {
                            newModelID = fashionSource.FashionAppendixList[j].MobID;
                            break;
                        }
                    }
                }
                // The model ID is chosen per target, while the hide flag, direction, path and
                // fashion flag are shared by all targets.
                targets[i].SwitchModel(ishide, direction, resourcesPath, isFashion, newModelID, 0);
            }
            return new BattleEffectResult();
        }
    }
}
