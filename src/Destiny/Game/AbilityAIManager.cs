/*
 * Decides whether a unit may cast an ability by evaluating a cast-AI string of condition IDs
 * joined with "||" and "&&". CheckCanCast splits the string, loads each ID's AbilityCastAISource
 * and hands it to CheckCondition, which dispatches on the source type to a single predicate. Most
 * predicates return true at once for the Attack hero role. The predicates read the live unit lists
 * from UnitContainer and take their parameters by position from the source's Value list.
 * HighPriority also records the caller in one of two static lists, so Init must run before any
 * check, and Dispose sets the lists back to null.
 */
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Destiny.Game
{
    public class AbilityAIManager
    {
        /// <summary>
        /// These two lists are filled only by HighPriority, split by the caller's category and kept
        /// free of duplicates. They are null until Init runs, so calling HighPriority before Init
        /// throws a null reference.
        /// </summary>
        private static List<MobController> listHighPriorityFriend = null;
        private static List<MobController> listHighPriorityEnemy = null;

        public static void Init()
        {
            listHighPriorityFriend = new List<MobController>();
            listHighPriorityEnemy = new List<MobController>();
        }

        public static void Dispose()
        {
            if (listHighPriorityFriend != null)
            {
                listHighPriorityFriend.Clear();
                listHighPriorityFriend = null;
            }

            if (listHighPriorityEnemy != null)
            {
                listHighPriorityEnemy.Clear();
                listHighPriorityEnemy = null;
            }
        }

        /// <summary>
        /// Returns true if any OR group has every one of its AND conditions true. falseCount counts
        /// failed groups, and because a passing group breaks out early, falseCount equals cntOR
        /// only when all groups failed. For example, with "3&amp;&amp;5||7", if 5 fails and 7
        /// passes, falseCount is 1 of 2 and the result is true. An empty castAI gives cntOR 0, so
        /// the result is true.
        /// </summary>
        public static bool CheckCanCast(BaseController control, string castAI, BattleHeroRole heroRole)
        {
            bool bResult = true;
            int falseCount = 0;
            string[] arrayOR = castAI.Split(new string[] { "||" }, System.StringSplitOptions.RemoveEmptyEntries);
            int cntOR = arrayOR.Length;

            for (int i = 0; i < cntOR; i++)
            {
                bool bjudge = true;
                string[] arrayAND = arrayOR[i].Split(new string[] { "&&" }, System.StringSplitOptions.RemoveEmptyEntries);

                for (int j = 0, cnt = arrayAND.Length; j < cnt; j++)
                {
                    // Every token between the separators must parse as an integer ID, or int.Parse
                    // throws.
                    int aiSourceID = int.Parse(arrayAND[j]);
                    AbilityCastAISource source = SourceCache<AbilityCastAISource>.GetSource(aiSourceID);

                    // AND evaluation short-circuits on the first false condition. Later conditions
                    // in the group are never run, which matters because HighPriority has a side
                    // effect.
                    bool bCondition = CheckCondition(control, source, heroRole);
                    if (bCondition == false)
                    {
                        bjudge = false;
                        falseCount += 1;
                        break;
                    }
                }

                if (bjudge)
                {
                    bResult = true;
                    break;
                }
            }

            if (cntOR > 0)
            {
                if (falseCount == cntOR)
                {
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Any source type not listed here returns false. Under the Attack role, most types pass
        /// without evaluation. The status and enemy-count types pass only when their extra flag is
        /// set. OnlyBoss and NoAuto are always evaluated, whatever the role.
        /// </summary>
        static bool CheckCondition(BaseController control, AbilityCastAISource aiSource, BattleHeroRole heroRole)
        {
            bool bCondition = false;
            switch (aiSource.Type)
            {
                case AbilityCastAIEnum.CompareHP:
                    {
                        if (heroRole == BattleHeroRole.Attack)
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition = CompareHP(control, aiSource.Value);
                        }
                        break;
                    }
                case AbilityCastAIEnum.LowPriority:
                    {
                        if (heroRole == BattleHeroRole.Attack)
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition = LowPriority(control, aiSource.Value);
                        }
                        break;
                    }
                case AbilityCastAIEnum.HighPriority:
                    {
                        if (heroRole == BattleHeroRole.Attack)
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition = HighPriority(control, aiSource.Value);
                        }
                        break;
                    }
                case AbilityCastAIEnum.OwnStatusCount:
                    {
                        // The Attack-role bypass flag is at index 3 here, after the three
                        // parameters that OwnStatusCount reads, and true is passed as its default.
                        bool giveAnd = LinqHelper.GetBool(aiSource.Value, 3, true);
                        if (giveAnd && (heroRole == BattleHeroRole.Attack))
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition = OwnStatusCount(control, aiSource.Value);
                        }
                        break;
                    }
                case AbilityCastAIEnum.OwnOrUnownStatus:
                    {
                        bool giveAnd = LinqHelper.GetBool(aiSource.Value, 3, true);
                        if (giveAnd && (heroRole == BattleHeroRole.Attack))
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition = OwnOrUnownStatus(control, aiSource.Value);
                        }
                        break;
                    }

                case AbilityCastAIEnum.HaveEmenyCount:
                    {
                        // The flag is at index 2 because HaveEmenyCount uses only indices 0 and 1.
                        bool giveAnd = LinqHelper.GetBool(aiSource.Value, 2, true);
                        if (giveAnd && (heroRole == BattleHeroRole.Attack))
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition = HaveEmenyCount(control, aiSource.Value);
                        }
                        break;
                    }
                case AbilityCastAIEnum.CurrentTarget:
                    {
                        if (heroRole == BattleHeroRole.Attack)
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition = CurrentTarget(control, aiSource.Value);
                        }
                        break;
                    }
                case AbilityCastAIEnum.BeforeBossCastSkill:
                    {
                        if (heroRole == BattleHeroRole.Attack)
                        {
                            bCondition = true;
                        }
                        else
                        {
                            bCondition =BeforeBossCastSkill(control, aiSource.Value);
                        }
                        break;
                    }

                // OnlyBoss and NoAuto skip the role check, so they can block a cast even for the
                // Attack role.
                case AbilityCastAIEnum.OnlyBoss:
                    {
                        bCondition = CheckOnlyBoss(control, aiSource.Value);
                        break;
                    }
                case AbilityCastAIEnum.NoAuto:
                    {
                        bCondition = CheckNoAutoCast(control, aiSource.Value);
                        break;
                    }
            }

            return bCondition;
        }

        /// <summary>
        /// Value[0] selects the camp, Value[1] chooses at-least or at-most, and Value[2] is the
        /// threshold in percent, with 75 as its default. Any camp other than Myself or Friend
        /// returns false.
        /// </summary>
        static bool CompareHP(BaseController control, List<string> listValue)
        {
            bool bCondition = false;
            SelectTargerCampEnum campTarget = LinqHelper.GetEnum<SelectTargerCampEnum>(listValue, 0);
            bool isBigger = LinqHelper.GetBool(listValue, 1);
            float limitPercent = LinqHelper.GetFloat(listValue, 2, 75);

            switch (campTarget)
            {
                case SelectTargerCampEnum.Myself:
                    {
                        MobController mob = control as MobController;
                        int hp = mob.MobModel.GetAttribute(AttributeType.HitPoint);
                        int maxHP = mob.MobModel.GetAttribute(AttributeType.MaxHitPoint);
                        // Multiplying by 1f forces float division. For example, 300 of 400 HP
                        // gives 0.75, and with a limit of 75 (0.75) the at-least check passes
                        // because the comparison is inclusive.
                        float percent = 1f * hp / maxHP;
                        if (CompareHPPercent(isBigger, percent, limitPercent * 0.01f))
                        {
                            bCondition = true;
                        }
                        break;
                    }
                case SelectTargerCampEnum.Friend:
                    {
                        int totalHP = 0;
                        int totalMaxHP = 0;
                        // Friends here are the controllers in the caller's own Category, not
                        // listFriendCategory as in the status checks. Entries that are not
                        // MobControllers add nothing to either total.
                        List<BaseController> listFriend =  UnitContainer.Instance.GetControllerFromCategory( control.Category, false, false, false, false);
                        int count = listFriend.Count;
                        for (int i = 0; i < count; i++)
                        {
                            MobController mob = listFriend[i] as MobController;
                            if (mob == null)
                            {
                                continue;
                            }
                            totalHP += mob.MobModel.GetAttribute(AttributeType.HitPoint);
                            totalMaxHP += mob.MobModel.GetAttribute(AttributeType.MaxHitPoint);
                        }

                        // With no mob friends, both totals are 0, so 0/0 gives NaN. NaN fails both
                        // >= and <=, so the condition is false in either direction.
                        float percent = 1f * totalHP / totalMaxHP;
                        if (CompareHPPercent(isBigger, percent, limitPercent * 0.01f))
                        {
                            bCondition = true;
                        }
                        break;
                    }
            }
             
            return bCondition;
        }

        /// <summary>
        /// Both directions are inclusive, so a percent exactly equal to the target passes either
        /// way.
        /// </summary>
        static bool CompareHPPercent(bool isBigger, float percent, float destPercent)
        {
            if (isBigger)
            {
                if (percent >= destPercent)
                {
                    return true;
                }
            }
            else
            {
                if (percent <= destPercent)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Always passes, and listValue is ignored.
        /// </summary>
        static bool LowPriority(BaseController control, List<string> listValue)
        {
            return true;
        }

        /// <summary>
        /// Records the caller as high priority, in the enemy list when its category is Enemy and in
        /// the friend list otherwise, then always returns true. Because of short-circuiting, the
        /// caller is recorded only if the conditions before this one in its AND group passed.
        /// </summary>
        static bool HighPriority(BaseController control, List<string> listValue) 
        {
            MobController mob = control as MobController;
            if (control.Category == FacadeCategoryEnum.Enemy)
            {
                if (!listHighPriorityEnemy.Contains(mob))
                {
                    listHighPriorityEnemy.Add(mob);
                }
            }
            else
            {
                if (!listHighPriorityFriend.Contains(mob))
                {
                    listHighPriorityFriend.Add(mob);
                }
            }

            return true;
        }

        /// <summary>
        /// Value[0] selects the camp, Value[1] picks the status kind, and Value[2] is the required
        /// count, with 0 meaning every friend. The Myself camp always yields false.
        /// </summary>
        static bool OwnStatusCount(BaseController control, List<string> listValue)
        {
            bool bCondition = false;

            SelectTargerCampEnum campTarget = LinqHelper.GetEnum<SelectTargerCampEnum>(listValue, 0);
            int statusType = LinqHelper.GetInt(listValue, 1, 1);
            int countCondition = LinqHelper.GetInt(listValue, 2, 0);
            int metCount = 0;
            // Only 0 maps to Buff. Any other number, including the default 1, means Debuff.
            BattleStatusType statusTypeGoal = (statusType == 0) ? BattleStatusType.Buff : BattleStatusType.Debuff;


            switch (campTarget)
            {
                case SelectTargerCampEnum.Myself:                 
                    break;
                 
                case SelectTargerCampEnum.Friend:
                    {
                        // friendCount includes null and non-mob entries, which can never count as
                        // met. With countCondition 0, any such entry therefore makes the
                        // all-friends test fail.
                        List<BaseController> friendList =  UnitContainer.Instance.GetControllerFromCategorys( control.listFriendCategory, false, false);
                        int friendCount = friendList.Count;

                        //友方至少要有countCondition个单位
                        if (countCondition != 0 && friendCount < countCondition)
                        {
                            return bCondition;
                        }

                        for (int i = 0; i < friendCount; i++)
                        {
                            if(friendList[i] == null)
                            {
                                continue;
                            }

                            MobController mob = friendList[i] as MobController;

                            if(mob == null)
                            {
                                continue;
                            }

                            for(int j = 0; j < mob.StatusList.Count; j++)
                            {
                                if (mob.StatusList[j].Data.Type == statusTypeGoal)
                                {
                                    metCount += 1;
                                    // Breaking here counts each friend once, however many matching
                                    // statuses it has.
                                    break;
                                }
                            }
                        }

                        // For example, with 3 friends and 2 of them holding a buff, countCondition
                        // 2 passes but countCondition 0 fails. With no friends at all and
                        // countCondition 0, 0 equals 0, so the check passes.
                        if(countCondition == 0)
                        {
                            if (metCount == friendCount)
                            {
                                bCondition = true;
                            }
                        }
                        else
                        {
                            if (metCount >= countCondition)
                            {
                                bCondition = true;
                            }
                        }

                        break;
                    }
            }

            return bCondition;
        }

        /// <summary>
        /// Value[1] asks whether the status must be owned or absent, and Value[2] is a
        /// '|'-separated list of status IDs. Camps other than Friend and Myself return false.
        /// </summary>
        static bool OwnOrUnownStatus(BaseController control, List<string> listValue)
        {
            bool bCondition = false;
            SelectTargerCampEnum campTarget = LinqHelper.GetEnum<SelectTargerCampEnum>(listValue, 0);
            bool isOwn = LinqHelper.GetBool(listValue, 1, true);
            string strStatus = LinqHelper.GetString(listValue, 2, string.Empty);

            // IDs are matched as strings against StatusID.ToString(). Split does not trim, so a
            // token with spaces around it never matches.
            string[] arrayStatus = strStatus.Split('|');
            List<string> listStatus = arrayStatus.ToList<string>();

            switch (campTarget)
            {
                case SelectTargerCampEnum.Friend:
                    {
                        List<BaseController> friendList =  UnitContainer.Instance.GetControllerFromCategorys( control.listFriendCategory, false, false);
                        int friendCount = friendList.Count;
                        for (int i = 0; i < friendCount; i++)
                        {
                            if (friendList[i] == null)
                            {
                                continue;
                            }

                            MobController mob = friendList[i] as MobController;

                            if (mob == null)
                            {
                                continue;
                            }

                            //只要有一个朋友满足条件
                            {
                                for (int j = 0; j < mob.StatusList.Count; j++)
                                {
                                    // The first listed status found on any friend decides the
                                    // result. With isOwn true it passes at once, and with isOwn
                                    // false it fails at once. For example, with "101|102" and
                                    // isOwn false, a friend holding 102 makes the condition false.
                                    if (listStatus.Contains(mob.StatusList[j].StatusID.ToString()))
                                    {
                                        if (isOwn)
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }

                        //一个友方都没有，那就是未拥有特定状态
                        if (!isOwn)
                        {
                            bCondition = true; 
                        }
                        break;
                    }
                // This case applies the same rule to the caller's own statuses only. The caller
                // must be a MobController, since mob is used without a null check.
                case SelectTargerCampEnum.Myself:
                    {
                        MobController mob = control as MobController;
                        {
                            for (int j = 0; j < mob.StatusList.Count; j++)
                            {
                                if (listStatus.Contains(mob.StatusList[j].StatusID.ToString()))
                                {
                                    if (isOwn)
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                } 
                            }
                        }

                        if (!isOwn)
                        {
                            bCondition = true;
                        }
                        break;
                    }
            }

            return bCondition;
        }

        /// <summary>
        /// Value[0] is a count that must be strictly exceeded, and Value[1] is the maximum gap
        /// between edges. The enemies are the caller's listTargetCategory units, taken with the
        /// first flag set to true.
        /// </summary>
        static bool HaveEmenyCount(BaseController control, List<string> listValue)
        {
            int minCount = LinqHelper.GetInt(listValue, 0, 0);
            float maxDis = LinqHelper.GetFloat(listValue, 1, 0);
            MobController mob = control as MobController;
            List<BaseController> enemyList = UnitContainer.Instance.GetControllerFromCategorys( mob.listTargetCategory, true, false);
            int meetCnt = 0;
             
            for (int i = 0, cnt = enemyList.Count; i < cnt; i++)
            {
                if (enemyList[i] == null)
                {
                    continue;
                }

                MobController enemy = enemyList[i] as MobController;

                if (enemy == null)
                {
                    continue;
                }

                float dis = TargetHelper.GetDistanceInBoundaryY( enemy.transform.position, mob.transform.position);

                // The gap subtracts both radii from the measured distance, so with maxDis 0 only
                // overlapping units count. The comparison is strict.
                if (dis - mob.MobModel.radius - enemy.MobModel.radius < maxDis)
                {
                    meetCnt++;
                }
            }

            // For example, with minCount 2, three enemies in range pass and two do not.
            if (meetCnt > minCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 当前选取的目标也是：isBoss ?  boss : 普通怪
        /// </summary>
        /// <param name="control"></param>
        /// <param name="listValue"></param>
        /// <returns></returns>
        static bool CurrentTarget(BaseController control, List<string> listValue)
        {
            // Fails when the caller has no destTarget or it does not resolve to a MobController.
            // With isBoss false, any elite type other than Boss matches.
            bool isBoss = LinqHelper.GetBool(listValue, 0);

            MobController mob = control as MobController;

            if (mob.destTarget == null)
            {
                return false;
            }

            MobController target = BattleHelper.GetMobController(mob.destTarget);

            if (target == null)
            {
                return false;
            }

            if (isBoss && target.MobModel.EliteType == EliteType.Boss)
            {
                return true;
            }

            if (!isBoss && target.MobModel.EliteType != EliteType.Boss)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 在Boss释放技能之前释放（比如满血：Boss大招会杀人，先放技能保命）
        /// param:
        /// 提前几秒
        /// 	
        /// <param></param>
        /// <returns></returns>
        /// </summary>
        static bool BeforeBossCastSkill(BaseController control, List<string> listValue)
        {
            // Value[0] is the lead time in seconds, which is converted to turns and truncated. For
            // example, 1.5 s at 10 turns per second gives 15 turns.
            float totalSecond = LinqHelper.GetFloat(listValue, 0, 0);
            List<BaseController> baseEnemy = UnitContainer.Instance.GetControllerFromCategory( FacadeCategoryEnum.Enemy, false, false, false, false);
             
            if(baseEnemy == null)
            {
                return false;
            }

            bool bCondition = false;  
            int totalTurn = (int)(totalSecond * TurnManager.TurnPerSeconds);

            for (int i = 0, cnt = baseEnemy.Count; i < cnt; i++)
            {
                if(baseEnemy[i] == null)
                {
                    continue;
                }

                // Every CastAbilityByCDController in the Enemy category is checked, not only units
                // marked as Boss.
                CastAbilityByCDController controller = baseEnemy[i] as CastAbilityByCDController;

                if(controller == null)
                {
                    continue;
                }

                // Passes when some enemy has a scheduled skill (NextSkillTurn > 0) whose remaining
                // turns, NextSkillTurn minus CurTurnToNextSkill, fit within the lead time. For
                // example, 20 − 8 = 12 ≤ 15 passes.
                if(controller.NextSkillTurn > 0  && controller.NextSkillTurn - controller.CurTurnToNextSkill <= totalTurn)
                {
                    bCondition = true;
                    break;
                } 
            }
             
            return bCondition;
        }

        /// <summary>
        /// 场上的目标都是Boss(如果第一参数为false,表示都不是boss)
        /// </summary>
        /// <param name="isOnlyBoss"></param>
        /// <returns></returns>
        static bool CheckOnlyBoss( BaseController control, List<string> listValue)
        {
            // An empty target list fails in both modes. Null and non-mob entries are skipped, so a
            // list holding only those leaves bOnlyBoss true.
            bool isOnlyBoss = LinqHelper.GetBool(listValue, 0, true);
            List<BaseController> listTarget =  UnitContainer.Instance.GetControllerFromCategorys( control.listTargetCategory, false, false);

            if (listTarget == null || listTarget.Count == 0)
            {
                return false;
            }

            bool bOnlyBoss = true;
            for (int i = 0, cnt = listTarget.Count; i < cnt; i++)
            {
                if (listTarget[i] == null)
                {
                    continue;
                }

                MobController mob = listTarget[i] as MobController;
                if (mob == null)
                {
                    continue;
                }

                if (mob.MobModel.EliteType != EliteType.Boss)
                {
                    bOnlyBoss = false;
                    break;
                }
                else
                {
                    continue;
                }
            }

            if (isOnlyBoss)
            {
                if (bOnlyBoss)
                {
                    return true;
                }
            }

            // With isOnlyBoss false, this passes when at least one target MobController is not a
            // Boss.
            if(!isOnlyBoss && !bOnlyBoss)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 可以auto释放：没有血量限制，没通关
        /// </summary>
        /// <returns></returns>
        static bool CheckNoAutoCast(BaseController control, List<string> listValue)
        {
            // Fails for a unit that is not a MobController, for a unit locked from auto cast, and
            // until HasClickedFinalAbilityButton is set on the battle cache.
            MobController mob = control as MobController;
            if (mob == null)
            {
                return false;
            }

            if (mob.LockSkillToAutoCast)
            {
                return false;
            }

            if (!BattleCache.GetInstance().HasClickedFinalAbilityButton)
            {
                return false;
            }

            return true;
        }
    } 
} 
