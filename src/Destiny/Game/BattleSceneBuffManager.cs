/*
 * Applies the battlefield buff for a battle by triggering its ability from a given unit, caches
 * the buff's source, and in multiple mode shows a buff panel the first time each gamer meets that
 * buff ID.
 */
namespace Destiny.Game
{
    using Destiny;
    using Destiny.Framework;
    using System;
    using UnityEngine;

    /// <summary>
    /// 战场BUFF管理
    /// </summary>
    public class BattleSceneBuffManager
    {
        /// <summary>
        /// 获取和缓存战场BUFF信息
        /// </summary>
        /// <param name="battleAbilityID">战场BUFF的技能ID</param>
        /// <param name="mob">释放战场BUFF技能的战斗单元，战场技能技能允许敌我。</param>
        public static void SetBuff(int battleAbilityID, MobController mob)
        {
            // A positive ID caches the source and fires a level-1 copy of the ability with no
            // animation and a NormalAmount of 0; zero or a negative ID clears the cached buff.
            if (battleAbilityID > 0)
            {
                BattleCache.GetInstance().BattleSceneBuff = SourceCache<AbilitySource>.GetSource(battleAbilityID);
                BattleAbility ability = new BattleAbility(battleAbilityID);
                ability.AnimateType = AnimateType.None;
                ability.NormalAmount = 0;
                ability.SetLevel(1);
                ability.TriggerStart(mob);
            }
            else
            {
                BattleCache.GetInstance().BattleSceneBuff = null;
            }
            // This also skips the panel when the ability source lookup found nothing.
            if (BattleCache.GetInstance().BattleSceneBuff != null)
            {
                // Shown IDs are kept per gamer as one string of "ID|" pieces: after buffs 7 and 15
                // it reads "7|15|", and a buff counts as shown when its piece occurs anywhere in
                // that string.
                string skillFlag = battleAbilityID + "|";
                bool isShow = false;
                string hasShow = string.Empty;
                object o = LocalStorage.Load<string>(LocalStorageType.BattleSceneBuffShow, LocalCache.Gamer.GamerID);
                if (o != null)
                {
                    hasShow = o.ToString();
                    if (hasShow.IndexOf(skillFlag) >= 0)
                    {
                        isShow = true;
                    }
                }
                // The ID is saved before the panel is built, so the panel is offered once even if
                // building it fails.
                if (LocalCache.BattleMode == BattleModeEnum.Multiple && !BattleCache.GetInstance().IsPVPData && !isShow)
                {
                    hasShow = hasShow + skillFlag;
                    LocalStorage.Save<string>(LocalStorageType.BattleSceneBuffShow, hasShow, LocalCache.Gamer.GamerID);
                    Transform bufPanel = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIBattleSceneBuffPanel, Vector3.zero, string.Empty, 0, 0, null, null);
                    BattleBuffPanelUI panel = bufPanel.GetComponent<BattleBuffPanelUI>();
                    panel.SetData();
                }
            }
        }
    }
}
