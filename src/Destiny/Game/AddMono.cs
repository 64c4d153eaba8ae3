/*
 * Creates a new GameObject and adds to it a MonoBehaviour whose type is named by the first
 * configured value. When that component derives from BaseAbilityEffectMono, it receives the action
 * instance, the targets, four level-scaled float parameters and one string parameter, and then its
 * init is called. Two static tables map effect names to asset path arrays and to int arrays, but
 * this method reads neither of them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;

namespace Destiny.Game
{
    /// <summary>
    /// 添加特效对应的逻辑/特效技能(Mono)
    /// </summary>
    class AddMono
    {
        //技能特效table
        public static Dictionary<string, string[]> DicMonoAssetPath = new Dictionary<string, string[]> { { "FeiCuiMiWu", new string[] { "Region1/Battle/Effect/skills/H_26_skill_all", "Region1/Battle/Effect/C_52", "Region1/Battle/Effect/C_19" } },
                                                                                                        { "JiFengLuanWu", new string[] { "Region1/Battle/Effect/skills/H_10_skill", "Region1/Battle/Effect/skills/H_10_skill_direction", "Region1/Battle/Effect/C_1" } },
                                                                                                        { "ALuJiaZhiSuYuan", new string[] { "Region1/Battle/Effect/skills/H_8_skill", "Region1/Battle/Effect/skills/H_8_bossfangda", "Region1/Battle/Effect/new/C_M_33" } },
                                                                                                        { "SiWangChongFeng", new string[] { "Region1/Battle/Effect/new/C_M_83","Region1/Battle/Effect/new/C_C_6", "Region1/Battle/Effect/new/C_C_6" } }, 
                                                                                                        { "YunXingBaoZha", new string[] { "Region1/Battle/Effect/new/C_M_87", "Region1/Battle/Effect/new/C_M_11", "Region1/Battle/Effect/new/C_E_3"} }, 
                                                                                                        { "WaJieSheXian", new string[] {"Region1/Battle/Effect/new/C_M_93", "Region1/Battle/Effect/new/C_E_3"}},
                                                                                                        { "WuRanNingShi", new string[] { "Region1/Battle/Effect/new/C_M_27" } },
                                                                                                        { "FenLie", new string[] { "Region1/Battle/Effect/new/C_E_30" } },};
        /// <summary>
        /// 技能表现Statuse配置
        /// </summary>
        public static Dictionary<string, int[]> DictMonoStatus = new Dictionary<string, int[]> { { "ALuJiaZhiSuYuan", new int[] { 57, 58 } },
                                                                                                 { "FeiCuiMiWu", new int[] { 119 } },
                                                                                                 { "WuRanNingShi", new int[] { 652 } },
                                                                                                };
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            string monoPath = methodValues.GetString(0, string.Empty);
            float para1 = methodValues.GetFloat(1, 0f);
            float para2 = methodValues.GetFloat(2, 0f);
            float para3 = methodValues.GetFloat(3, 0f);
            float para4 = methodValues.GetFloat(4, 0f);
            float para1Upgrade = methodValues.GetFloat(5, 0f);
            float para2Upgrade = methodValues.GetFloat(6, 0f);
            float para3Upgrade = methodValues.GetFloat(7, 0f);
            float para4Upgrade = methodValues.GetFloat(8, 0f);
            string para5 = methodValues.GetString(9, string.Empty);

            int level = EffectHelper.GetLevel(instance);
            // Each float gains level times its own upgrade, e.g. para1 1.5, upgrade 0.5 and level
            // 4 give 3.5. para5 is a string and is passed through unscaled.
            para1 += level * para1Upgrade;
            para2 += level * para2Upgrade;
            para3 += level * para3Upgrade;
            para4 += level * para4Upgrade;

            // An empty type name returns before any GameObject is created, even though the
            // parameters have already been scaled.
            if (string.IsNullOrEmpty(monoPath))
            {
                return new BattleEffectResult();
            }
            // The GameObject is named after the configured value, and the component type is looked
            // up as "Destiny.Game." plus that value, so the configured string must be a type name
            // within that namespace.
            GameObject go = new GameObject(monoPath);
            // The `as` cast yields null when the added component is not a MonoBehaviour, and the
            // type check below then fails.
            MonoBehaviour mono = go.AddComponent(Type.GetType("Destiny.Game." + monoPath)) as MonoBehaviour;
            // A component that is not a BaseAbilityEffectMono stays on its GameObject but receives
            // no data and no init call.
            if (mono is BaseAbilityEffectMono)
            {
                BaseAbilityEffectMono chantMono = mono as BaseAbilityEffectMono;
                chantMono.ActionInstance = instance;
                chantMono.targets = targets;
                chantMono.Para1 = para1;
                chantMono.Para2 = para2;
                chantMono.Para3 = para3;
                chantMono.Para4 = para4;
                chantMono.Para5 = para5;
                // init runs only after every field has been assigned, so it can read the targets
                // and all five parameters.
                chantMono.init();
            }
            // The result carries nothing about the spawned object.
            return new BattleEffectResult();
        }
    }
}
