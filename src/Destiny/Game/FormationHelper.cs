using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Reads the gamer's saved formations and the battle a formation window is opened for.
    /// </summary>
    public static class FormationHelper
    {
        /// <summary>
        /// The gamer's formation of a type, null when none is saved.
        /// </summary>
        public static Formation GetFormation(LocalGamer gamer, FormationType type)
        {
            return gamer.FormationList.Find(t => t.Type == type);
        }

        /// <summary>
        /// The hero IDs of the formation's five places (0: empty), all empty when none is saved or its list is emptied (as
        /// the day's renew empties the scuffle team).
        /// </summary>
        public static List<int> GetFormationHeroList(LocalGamer gamer, FormationType type)
        {
            Formation formation = GetFormation(gamer, type);
            return formation == null || formation.HeroList.Count == 0 ? new List<int> { 0, 0, 0, 0, 0 } : formation.HeroList;
        }

        /// <summary>
        /// The pet of the formation, 0 when none.
        /// </summary>
        public static int GetFormationPet(LocalGamer gamer, FormationType type)
        {
            Formation formation = GetFormation(gamer, type);
            return formation == null ? 0 : formation.PetID;
        }

        public static int GetMaxHireShdowHeroDailyTimes()
        {
            return GlobalVar.MaxHireShadowHeroDailyTimes;
        }

        /// <summary>
        /// Hired heroes fight in the battles against the game, not against other gamers nor in saved lineups.
        /// </summary>
        public static bool IsFormationCanHire(FormationType type)
        {
            switch (type)
            {
                case FormationType.Campaign:
                case FormationType.Copy:
                case FormationType.SecretLand:
                case FormationType.SingleMiJing:
                case FormationType.VoidTest:
                case FormationType.Wanted:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The first battle of the campaign or secret land the window is opened for (vars: formation type, source ID), else null.
        /// </summary>
        public static BattleSource GetFormationBattleSource(params object[] vars)
        {
            FormationType type = vars.Length > 0 ? (FormationType)vars[0] : FormationType.Normal;
            int sourceID = vars.Length > 1 ? (int)vars[1] : 0;
            List<int> battleList = null;
            if (type == FormationType.Campaign)
            {
                CampaignSource campaign = SourceCache<CampaignSource>.GetSource(sourceID);
                battleList = campaign == null ? null : campaign.BattleList;
            }
            else if (type == FormationType.SecretLand)
            {
                SecretLandSource secretLand = SourceCache<SecretLandSource>.GetSource(sourceID);
                battleList = secretLand == null ? null : secretLand.BattleList;
            }
            return battleList == null || battleList.Count == 0 ? null : SourceCache<BattleSource>.GetSource(battleList[0]);
        }

        public static BattleMode GetFormationBattleMode(this object[] vars)
        {
            BattleSource source = GetFormationBattleSource(vars);
            return source == null ? BattleMode.None : source.BattleMode;
        }
    }
}
