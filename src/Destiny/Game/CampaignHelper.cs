/*
 * Decides whether the local gamer may enter a campaign, and whether a chosen formation meets that
 * campaign's rules. It reads campaign, hero, pet and quest definitions from SourceCache and
 * progress from LocalCache.Gamer. Entry checks the prerequisites (a won prerequisite campaign and
 * a held quest) and then a level gate. Formation validation returns a ValidateResult carrying the
 * message of the first rule that fails. The remaining helpers filter history by zone, map campaign
 * types to icons and identify main-story campaigns.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;
using System.Linq;

namespace Destiny.Game
{
    public static class CampaignHelper
    {
        /// <summary>
        /// 检查关卡能否进入
        /// </summary>
        /// <param name="campaignID"></param>
        /// <returns></returns>
        public static bool CheckCampaignCanEnter(int campaignID)
        {
            // A failed prerequisite returns false without a message. Only the level gate shows
            // one: with RequireLevel 15 and gamer level 12, the message shows 15.
            if (!CheckCampaignRequireComplete(campaignID))
                return false;

            var campaign = SourceCache<CampaignSource>.GetSource(campaignID);
            if (campaign.RequireLevel > LocalCache.Gamer.Level)
            {
                UIManager.ShowMessage(string.Format(TranslationHelper.Translate("Msg_EnterNeedGamerLevel"), campaign.RequireLevel), true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 验证关卡副本编队需求
        /// </summary>
        /// <param name="campaignID"></param>
        /// <param name="heroList"></param>
        /// <param name="petID"></param>
        /// <returns></returns>
        public static ValidateResult ValidateCampaignFormationRequire(int campaignID, List<int> heroList,int petID)
        {
            var campaign = SourceCache<CampaignSource>.GetSource(campaignID);

            ValidateResult result = new ValidateResult();
            
            List<int> compareList = new List<int>();
            int rIdStr;
            var rLength=campaign.RequireHeroList.Count;
            // Zero entries are empty slots, so [3,0,7] counts as 2 heroes. A null list counts 0
            // and is rejected before it is used below.
            var mLength = heroList == null ? 0 : heroList.Count(t => t != 0);

            if (mLength == 0)
                return result.SetErrror("" + TranslationHelper.Translate("Msg_WxZYX") + "");

            // A MaxHeroNumber of 0 means no cap. With a cap of 3, four heroes fail here.
            if (campaign.MaxHeroNumber != 0 && mLength > campaign.MaxHeroNumber)
                return result.SetErrror(string.Format("" + TranslationHelper.Translate("Msg_BCZYZDYX") + "{0}" + TranslationHelper.Translate("Msg_WYXCZ") + "", campaign.MaxHeroNumber));

            if (campaign.RuleType == CampaignRuleType.IncludeAll)//必拉所有英雄
            {
                // Collects every required hero that is absent. With required [1,2,3] and list
                // [1,3], the message names hero 2.
                for (rIdStr = 0; rIdStr < rLength; rIdStr++)
                {
                    if (heroList.IndexOf(campaign.RequireHeroList[rIdStr]) < 0)
                        compareList.Add(campaign.RequireHeroList[rIdStr]);
                }
                if (compareList.Count > 0)
                {
                    var lstStr = string.Join(",", compareList.Select(hid => SourceCache<HeroSource>.GetSource(hid).Name).ToArray());
                    return result.SetErrror(string.Format("" + TranslationHelper.Translate("Msg_BCZY") + "{0}" + TranslationHelper.Translate("Msg_BXQBCZ") + "", lstStr));
                }
            }
            else if (campaign.RuleType == CampaignRuleType.IncludeAny)//必拉任意英雄
            {
                bool isHave = false;
                // One required hero present is enough to pass.
                for (rIdStr = 0; rIdStr < rLength; rIdStr++)
                {
                    if (heroList.IndexOf(campaign.RequireHeroList[rIdStr]) >= 0)
                    {
                        isHave = true;
                        break;
                    }
                }
                if (!isHave)
                {
                    var lstStr = string.Join(",", campaign.RequireHeroList.Select(hid => SourceCache<HeroSource>.GetSource(hid).Name).ToArray());
                    return result.SetErrror(string.Format("" + TranslationHelper.Translate("Msg_BCZYZ") + ", {0}" + TranslationHelper.Translate("Msg_BXYRYYWCZ") + "", lstStr));
                }
            }
            else if (campaign.RuleType == CampaignRuleType.Fixed)//固定
            {
                // The non-empty count must equal the required count and every required hero must
                // be present. [2,1,0] passes for required [1,2], while [1,2,5] fails on count and
                // [1,1] fails because 2 is absent.
                bool ok = mLength == campaign.RequireHeroList.Count;
                if (ok)
                {
                    ok = campaign.RequireHeroList.All(h => heroList.IndexOf(h) >= 0); 
                }

                if(!ok)
                {
                    var lstStr = string.Join(",", campaign.RequireHeroList.Select(hid => SourceCache<HeroSource>.GetSource(hid).Name).ToArray());
                    return result.SetErrror(string.Format("" + TranslationHelper.Translate("Msg_CZYXZNW") + "{0}", lstStr));
                }
            }
            else if (campaign.RuleType == CampaignRuleType.NotInclude)//不拉黑名单英雄
            {
                // Any required hero present fails this rule, which makes the list a blacklist. The
                // message names the whole list.
                bool ok = campaign.RequireHeroList.Count==0 || !campaign.RequireHeroList.Any(h => heroList.IndexOf(h) >= 0);

                if (!ok)
                {
                    var lstStr = string.Join(",", campaign.RequireHeroList.Select(hid => SourceCache<HeroSource>.GetSource(hid).Name).ToArray());
                    return result.SetErrror(string.Format("" + TranslationHelper.Translate("Msg_BCZDBYXCZ"), lstStr));
                }
            }

            // Checked after the rule type, so a rule error takes precedence over a too-small team.
            if (campaign.MinHeroNumber > 0 && mLength < campaign.MinHeroNumber)
                return result.SetErrror(string.Format("" + TranslationHelper.Translate("Msg_BCZYZSXYCZYX") + "{0}" + TranslationHelper.Translate("Msg_R") + "", campaign.MinHeroNumber));

            if (campaign.RequirePetID > 0 && petID != campaign.RequirePetID)
                return result.SetErrror(string.Format("" + TranslationHelper.Translate("Msg_BCZYYQTS") + "{0}" + TranslationHelper.Translate("Msg_CZ") + "", SourceCache<PetSource>.GetSource(campaign.RequirePetID).Name));   

            // Returned as constructed when no rule fails.
            return result;
        }


        /// <summary>
        /// 发送错误提示
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="sendMessage"></param>
        /// <returns></returns>
        private static bool Error(string txt, bool sendMessage)
        {
            // When sendMessage is false the message is not shown and false is returned. Otherwise
            // the result of ShowMessage is returned.
            return sendMessage && UIManager.ShowMessage(txt, true);
        }

        /// <summary>
        /// 得到战区中的所有关卡历史记录
        /// </summary>
        /// <param name="zoneID"></param>
        /// <returns></returns>
        public static List<CampaignHistory> GetCampaignHistoryByZone(int zoneID)
        {
            List<CampaignHistory> camHistoryByZone = new List<CampaignHistory>();
            int camHistoryCount = LocalCache.Gamer.CampaignHistoryList.Count;

            for (int i=0;i<camHistoryCount;i++)
            {
                var camHistory = LocalCache.Gamer.CampaignHistoryList[i];
                CampaignSource sourceCache = SourceCache<CampaignSource>.GetSource(camHistory.CampaignID);
                // Histories whose campaign definition cannot be found are skipped.
                if (sourceCache != null && zoneID == sourceCache.ZoneID)
                {
                    camHistoryByZone.Add(camHistory);
                }

            }
            return camHistoryByZone;
        }

        /// <summary>
        /// 检查某关卡是否已通关，返回值为true则为通关
        /// </summary>
        /// <param name="campaignID"></param>
        /// <returns></returns>
        public static bool CheckCampaignIsComplete(int campaignID)
        {
            //没有前置关卡，直接返回true
            if (campaignID == 0)
                return true;

            var campaignHistory = LocalCache.Gamer.CampaignHistoryList;

            // A history entry counts only with at least one win. An entry with WinTimes 0 leaves
            // the campaign incomplete.
            if (campaignHistory.Find(camHistory => camHistory.CampaignID == campaignID && camHistory.WinTimes>0) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查前置要求
        /// </summary>
        /// <param name="campaignID"></param>
        /// <returns></returns>
        public static bool CheckCampaignRequireComplete(int campaignID)
        {
            CampaignSource source = SourceCache<CampaignSource>.GetSource(campaignID);

            bool camComplete = true;
            // Zero means no prerequisite campaign. The quest check below runs only if the campaign
            // check passed, and it passes when the gamer currently has that quest.
            if (source.RequireCampaignID > 0)
            {
                camComplete = CheckCampaignIsComplete(source.RequireCampaignID);
            }
            if (camComplete && source.RequireHasQuestID > 0)
            {
                camComplete = QuestHelper.GetQuest(source.RequireHasQuestID) != null;
            }

            return camComplete;
        }

        /// <summary>
        /// 获得类型对应的显示图标
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string GetCampaignIconByType(CampaignType type)
        {
            switch (type)
            {
                // Main, AllDead and every unlisted type share icon_4.
                case CampaignType.Main:
                case CampaignType.AllDead:
                    return "icon_4";
                case CampaignType.Escort:
                    return "icon_3";
                case CampaignType.Rescue:
                    return "icon_1";
                default:
                    return "icon_4";
            }
            
        }

        /// <summary>
        /// 判断是否是主线关。和QuestType=Drama对应
        /// </summary>
        public static bool IsCampaignMainMission(this CampaignSource source)
        {
            // A campaign that needs no quest is never treated as main story.
            if (source.RequireHasQuestID == 0)
                return false;
            var s = SourceCache<QuestSource>.GetSource(source.RequireHasQuestID);
            return s.Type == QuestType.Drama;
        }
    }
}
