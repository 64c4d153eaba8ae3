/*
 * Builds shadow-hero hire, lend and slot data for the local player from LocalCache.Gamer.
 * GetAllowBasicRoleID maps a role type to one of the player's allowed basic role IDs, which
 * GetLendedHero and GetAllowLendHeroList use to pick heroes. GetMyShadowHeroUIList lays out attack
 * slots, then defense slots, as filled, empty or buff-tagged entries. It sizes them with
 * GetShadowHeroSetNumber, which counts the current buff, and GetShadowHeroSetMaxNumber, which
 * scans every technology for the buff. The technology lookups consider only TechnologySource
 * entries with a non-negative SourceVersion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public static class ShadowHeroHelper
{
    /// <summary>
    /// 已提供武将
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static ShadowHeroHireTable GetHireTable(ShadowHireType type)
    {
        // Returns the first hire table of the given type, or null.
        return LocalCache.Gamer.ShadowHeroData.HireList.Find(t => t.Type == type);
    }


    /// <summary>
    /// 已借出武将
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static ShadowHero GetLendedHero(BasicRoleType type)
    {
        int roleID = GetAllowBasicRoleID(LocalCache.Gamer.AllowHireBasicRoleList, type);
        // Null entries and entries without a Hero are skipped, and the first shadow hero of the
        // allowed basic role is returned.
        return LocalCache.Gamer.ShadowHeroTable.Find(t => t != null && t.Hero != null && t.Hero.BasicRole.BasicRoleID == roleID);
    }

    /// <summary>
    /// 借将UI数据
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static List<LendHero_UI> GetAllowLendHeroList(BasicRoleType type)
    {
        List<LendHero_UI> ret = new List<LendHero_UI>();
        int roleID = GetAllowBasicRoleID(LocalCache.Gamer.AllowHireBasicRoleList, type);
        List<Hero> allHeros = LocalCache.Gamer.HeroList.FindAll(t => t.BasicRole.BasicRoleID == roleID);
        ShadowHero lendedHero = GetLendedHero(type);
        for (int i = 0, count = allHeros.Count; i < count; i++)
        {
            Hero hero = allHeros.Get(i);
            // When a hero is lent, that hero is marked lended and every other hero of the role is
            // locked. When none is lent, both flags stay false.
            LendHero_UI lendHero = new LendHero_UI
            {
                Hero = hero,
                IsLocked = lendedHero != null && hero.HeroID != lendedHero.Hero.HeroID,
                IsLended = lendedHero != null && hero.HeroID == lendedHero.Hero.HeroID
            };
            ret.Add(lendHero);
        }
        return ret;
    }

    /// <summary>
    /// 获取可提供武将的基础角色ID
    /// </summary>
    /// <param name="allowHireBasicRoleList"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static int GetAllowBasicRoleID(this List<int> allowHireBasicRoleList, BasicRoleType type)
    {
        // Returns the first allowed ID whose source has the requested role type.
        for (int i = 0, count = allowHireBasicRoleList.Count; i < count; i++)
        {
            int basicRoleID = allowHireBasicRoleList.Get(i);
            BasicRoleSource basicRoleSource = SourceCache<BasicRoleSource>.GetSource(basicRoleID);
            if (basicRoleSource != null && basicRoleSource.RoleType == type)
            {
                return basicRoleSource.BasicRoleID;
            }
        }

        // When no allowed ID matches, it falls back to the first allowed ID whatever its type.
        return allowHireBasicRoleList.Get(0);
    }

    /// <summary>
    /// 已雇佣影子武将
    /// </summary>
    /// <returns></returns>
    public static List<ShadowHeroHire> GetMineHiredHeroList()
    {
        List<ShadowHeroHireTable> list = LocalCache.Gamer.ShadowHeroData.HireList;
        List<ShadowHeroHire> ret = new List<ShadowHeroHire>();
        for (int i = 0, count = list.Count; i < count; i++)
        {
            ShadowHeroHireTable data = list.Get(i);
            // Tables without a hired hero are skipped.
            if (data != null && data.HireHero != null)
            {
                ret.Add(data.HireHero);
            }
        }
        return ret;
    }

    /// <summary>
    /// 世界已雇佣影子武将UI数据
    /// </summary>
    /// <returns></returns>
    public static FormationHero_UI GetHiredFormationHero()
    {
        if (LocalCache.Gamer.ShadowHeroData.HireHero == null)
        {
            return null;
        }
        // Built from the world-type hire, so it returns null when nothing is hired there.
        return new FormationHero_UI(LocalCache.Gamer.ShadowHeroData.HireHero.Hero, ShadowHireType.World);
    }

    /// <summary>
    /// 影子武将UI数据
    /// </summary>
    /// <returns></returns>
    public static List<ShadowHero_UI> GetMyShadowHeroUIList(this List<ShadowHero> shadowHeroList)
    {
        List<ShadowHero_UI> ret = new List<ShadowHero_UI>();

        // 添加进攻队     
        BasicRoleType roleType = BasicRoleType.Attack;
        List<ShadowHero> attackHeroList = shadowHeroList.Where(t => t.RoleType == roleType).ToList();
        int addAttackCount = attackHeroList.Count;
        int addedCount = 0;
        // One filled slot is added per existing attack shadow hero.
        for (int i = 0; i < addAttackCount; i++)
        {
            ShadowHero shadowHero = attackHeroList.Get(i);
            ret.Add(new ShadowHero_UI
            {
                Type = roleType,
                BasicRole = GetAllowBasicRoleData(roleType),
                ShadowHero = shadowHero,
            });
            addedCount++;
        }
        // addedCount carries over from the filled slots, so empty slots only pad up to the
        // currently unlocked count. If heroes already reach it, none are added.
        for (; addedCount < GetShadowHeroSetNumber(roleType); addedCount++)
        {
            ret.Add(new ShadowHero_UI
            {
                Type = roleType,
                BasicRole = GetAllowBasicRoleData(roleType),
            });
        }

        // Slots between the unlocked count and the maximum carry the buff type they wait on. For
        // example, with a base of 2, a current buff of 1, a full buff of 3 and one hero, this
        // gives 1 filled, 2 empty and 2 buff-tagged slots.
        for (; addedCount < GetShadowHeroSetMaxNumber(roleType); addedCount++)
        {
            ret.Add(new ShadowHero_UI
            {
                Type = roleType,
                BasicRole = GetAllowBasicRoleData(roleType),
                BuffType = TechnologyBuffType.ShadowHeroSetTimes1,
            });
        }




        //添加防守队
        roleType = BasicRoleType.Defense;
        List<ShadowHero> defenseHeroList = shadowHeroList.Where(t => t.RoleType == roleType).ToList();
        addAttackCount = defenseHeroList.Count;
        // The count is reset so the defense slots are sized on their own.
        addedCount = 0;

        for (int i = 0; i < addAttackCount; i++)
        {
            ShadowHero shadowHero = defenseHeroList.Get(i);
            ret.Add(new ShadowHero_UI
            {
                Type = roleType,
                BasicRole = GetAllowBasicRoleData(roleType),
                ShadowHero = shadowHero,
            });
            addedCount++;
        }
        for (; addedCount < GetShadowHeroSetNumber(roleType); addedCount++)
        {
            ret.Add(new ShadowHero_UI
            {
                Type = roleType,
                BasicRole = GetAllowBasicRoleData(roleType),
            });
        }

        for (; addedCount < GetShadowHeroSetMaxNumber(roleType); addedCount++)
        {
            ret.Add(new ShadowHero_UI
            {
                Type = roleType,
                BasicRole = GetAllowBasicRoleData(roleType),
                BuffType = TechnologyBuffType.ShadowHeroSetTimes2,
            });
        }

        // Filled slots sort first, because false orders before true. Then come slots ordered by
        // CanSet descending, then by higher Type value.
        return ret.OrderBy(t => t.ShadowHero == null).ThenByDescending(t => t.CanSet).ThenByDescending(t => t.Type).ToList();
    }

    /// <summary>
    /// 获取可以替换影子武将的基础角色数据
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static BasicRoleSource GetAllowBasicRoleData(BasicRoleType type)
    {
        List<BasicRoleSource> source = LocalCache.Gamer.AllowHireBasicRoleList.Select(t => SourceCache<BasicRoleSource>.GetSource(t)).ToList();
        // Returns the first allowed source of the type, or null.
        return source.Find(t => t.RoleType == type);
    }

    /// <summary>
    /// 获取历史影子武将设置数量
    /// </summary>
    /// <returns></returns>
    private static int GetShadowHeroSetNumber(BasicRoleType roleType)
    {
        TechnologyBuffType buffType = TechnologyBuffType.ShadowHeroSetTimes1;
        // Every type other than Attack uses the second buff.
        if (roleType != BasicRoleType.Attack)
        {
            buffType = TechnologyBuffType.ShadowHeroSetTimes2;
        }

        int buffValue = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, buffType, false);  
        // The base count is raised by the buff value the player currently has.
        return GlobalVar.ShadowHeroSetTimes + buffValue;
    }

    public static int GetShadowHeroSetMaxNumber(BasicRoleType roleType)
    {
        TechnologyBuffType buffType = TechnologyBuffType.ShadowHeroSetTimes1;
        // Here only Defense uses the second buff, so other types differ from
        // GetShadowHeroSetNumber.
        if (roleType == BasicRoleType.Defense)
        {
            buffType = TechnologyBuffType.ShadowHeroSetTimes2;
        }

        //获取可以开启的加成
        List<TechnologySource> technologysList = SourceCache<TechnologySource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        TechnologyBuffConfig buffdata = null;
        for (int i = 0, count = technologysList.Count; i < count; i++)
        {
            TechnologySource technologyData = technologysList.Get(i);
            foreach (TechnologyBuffConfig data in technologyData.BuffList)
            {
                if (data.Type == buffType)
                {
                    buffdata = data;
                    // The break leaves only the inner loop, so the scan goes on and the last
                    // technology holding the buff supplies the value.
                    break;
                }
            }
        }

        // The maximum assumes the buff is fully unlocked. With no technology offering it, the
        // maximum equals the base.
        return GlobalVar.ShadowHeroSetTimes + ((buffdata == null) ? 0 : buffdata.Value);
    }


    /// <summary>
    /// 按功能查找
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static TechnologySource GetTechnologyByBuff(TechnologyBuffType type)
    {
        // Unknown has no technology, so the scan is skipped.
        if (type == TechnologyBuffType.Unknown)
        {
            return null;
        }

        //获取可以开启的加成
        List<TechnologySource> technologysList = SourceCache<TechnologySource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        TechnologyBuffConfig buffdata = null;
        for (int i = 0, count = technologysList.Count; i < count; i++)
        {
            TechnologySource technologyData = technologysList.Get(i);
            foreach (TechnologyBuffConfig data in technologyData.BuffList)
            {
                if (data.Type == type)
                {
                    // Unlike GetShadowHeroSetMaxNumber, this returns the first matching
                    // technology.
                    return technologyData;
                }
            }
        }
        return null;
    }
  
}
