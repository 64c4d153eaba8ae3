/*
 * Builds, at startup, a per-role list of root IDs for abilities learned from books, and stores
 * each list in GlobalDataCache<List<int>> under "BRA:" plus the role ID. Initialize must run after
 * SourceCache holds the AbilitySource and BasicRoleSource data, since both are read here.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    public static class GlobalDataHelper
    {
        /// <summary>
        /// 初始化静态数据
        /// </summary>
        public static void Initialize()
        {
            InitializeBasicRoleAbilityRootTable();
            InitializeGroupAttributeTable();
        }

        /// <summary>
        /// 初始化基础职业技能根缓存
        /// </summary>
        static void InitializeBasicRoleAbilityRootTable()
        {
            List<AbilitySource> abilitySourceList = SourceCache<AbilitySource>.GetSourceList();
            List<int> basicRoleIdList = SourceCache<BasicRoleSource>.GetSourceList().Select(s => s.BasicRoleID).ToList();
            // Role 0 is added so that abilities without a role restriction are also listed under
            // the key BRA:0, next to every real role.
            basicRoleIdList.Add(0);
            Dictionary<int, List<int>> table = new Dictionary<int, List<int>>();
            foreach (int basicRoleId in basicRoleIdList)
            {
                // Seeding each role with an empty list gives roles that have no book abilities a
                // key too, so they still get a cache entry below.
                CollectionHelper.Renew(table, basicRoleId, new List<int>());
            }
            foreach (AbilitySource source in abilitySourceList)
            {
                if (source.LearnType != AbilityLearnType.Book)
                {
                    continue;
                }
                // An empty CanLearnBasicRoleList means every role can learn the ability; e.g. an
                // unrestricted book ability with RootID 7 lands in each role's list, including
                // role 0.
                List<int> basicRoleIdlist = source.CanLearnBasicRoleList.Count > 0 ? source.CanLearnBasicRoleList : basicRoleIdList;
                foreach (int basicRoleId in basicRoleIdlist)
                {
                    CollectionHelper.Add(table, basicRoleId, source.RootID, true);
                }
            }
            //根据缓存表生成静态数据
            List<int> keyList = table.Keys.ToList();
            foreach (int key in keyList)
            {
                string id = string.Format("BRA:{0}", key);
                GlobalDataCache<List<int>>.Renew(id, table[key]);
            }
        }

        public static void InitializeGroupAttributeTable()
        {
        }
    }
}
