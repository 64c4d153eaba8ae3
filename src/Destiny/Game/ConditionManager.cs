/*
 * Evaluates a '$'-separated list of condition codes against a parallel '$'-separated list of
 * values, checking quest, campaign, clock, local storage and battle state. Each code is parsed to
 * ConditionEnum and paired with the value at the same position, so strValue needs at least as many
 * parts as strCondition. Matches only ever turn the result on, so the call returns true when any
 * condition matches, except that AfterCampaign can turn it back off. Some cases also write local
 * storage, so evaluating a condition can change later results.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
	public class ConditionManager
	{
		public ConditionManager ()
		{
		}

		/// <summary>
		/// fromNPCTalk gates the OwnQuestCanFinish, CanGetQuest and BeforeBattle cases, which are
		/// skipped otherwise. justReady loosens TriggerQuestStep, and paraValue is compared only by
		/// BeforeBattle.
		/// </summary>
		public static bool CheckCondition(string strCondition, string strValue, bool justReady = false, bool fromNPCTalk = false, string paraValue = "")
		{
			bool conditionRight = false;
			string[] conditions = strCondition.Split ('$');
			string[] values = strValue.Split ('$');
			for (int i=0; i<conditions.Length; i++) {
				ConditionEnum conditionType = (ConditionEnum)int.Parse (conditions [i]);
				string value = values [i];
				switch (conditionType) {
				case ConditionEnum.OwnQuestCanFinish:
					if (!fromNPCTalk) {
						continue;
					}
					// Holding the quest at all counts as a match; its progress is not checked
					// here.
					int qid1 = int.Parse (value);
					QuestProgress questPro1 = QuestHelper.GetQuest (qid1);
					if (questPro1 != null) {
						conditionRight = true;
					}
					break;
				case ConditionEnum.CampaignCompleted:
					int campaignID1 = int.Parse (value);
					System.Collections.Generic.List<CampaignHistory> completedCampaignList1 = LocalCache.Gamer.CampaignHistoryList;
					for (int j=0; j<completedCampaignList1.Count; j++) {
						if (completedCampaignList1 [j].CampaignID == campaignID1) {
							conditionRight = true;
							break;
						}
					}
					break;
				case ConditionEnum.AfterCampaign:
					//current battle is campaign and campaignid match && campaign completed
					bool qidExist = true;
					int campaignID;
					// Value is either a campaign ID or 'campaign|quest'. In the second form the
					// quest must be held, or the case cannot match.
					if (value.IndexOf ("|") >= 0) {
						string[] afterValues = value.Split ('|');
						campaignID = int.Parse (afterValues [0]);
						int afterQid = int.Parse (afterValues [1]);
						QuestProgress questPro = QuestHelper.GetQuest (afterQid);
						if (questPro == null) {
							qidExist = false;
						}
					} else {
						campaignID = int.Parse (value);
					}

					if (qidExist && BattleCache.GetInstance().LastCampaignID == campaignID) {
						if (BattleCache.GetInstance().PreBattleType == BattleType.Campaign) {
							List<CampaignHistory> completedCampaignList = LocalCache.Gamer.CampaignHistoryList;
							for (int j=0; j<completedCampaignList.Count; j++) {
								if (completedCampaignList [j].CampaignID == campaignID) {
									conditionRight = true;
									break;
								}
							}
						} else {
							// This sets the result back to false even if an earlier condition had
							// matched.
							conditionRight = false;
						}
					}
					break;
				case ConditionEnum.QuestCompleted:
					int qid = int.Parse (value);
					if (QuestHelper.HasRewardedQuest (qid)) {
						conditionRight = true;
					}
					break;
				case ConditionEnum.AfterTimeEveryDay:
					// Times compare as HHmm integers: at 14:05 now is 1405, which passes a value
					// of 1400 but not 1430. The local clock is used while ClientStartTime is 0,
					// server time otherwise.
					string now = string.Empty;
					if (LocalCache.ClientStartTime == 0) {
						DateTime dtNow = DateTime.Now;
						now = dtNow.ToString("HHmm");
					} else {
						now =TimeHelper.GetServerTime().ToString("HHmm");
					}
                    if (int.Parse(now) >= int.Parse(value))
                    {
                        conditionRight = true;
                    }
					break;
				case ConditionEnum.CanGetQuest:
					if (!fromNPCTalk) {
						continue;
					}
					int qid2 = int.Parse (value);                
					QuestSource quetsSource = SourceCache<QuestSource>.GetSource (qid2);
					if (QuestHelper.CanAccept (quetsSource)) {
						conditionRight = true;
					}
					break;
				case ConditionEnum.TriggerQuestStep:
					// Value is 'quest|group'. Each objective of that group is looked up by code in
					// the player's progress. With justReady, finding it is enough; otherwise it
					// must be complete. One such objective suffices.
					string[] questStep=value.Split('|');
					int qid3=int.Parse(questStep[0]);
					int step=int.Parse(questStep[1]);
					QuestProgress questPro2 = QuestHelper.GetQuest (qid3);
					if(questPro2!=null){
						bool stepMatch=false;
						QuestSource questSource=questPro2.Data;
						for(int j=0;j<questSource.ObjectiveList.Count;j++){
							if(questSource.ObjectiveList[j].Group!=step){
								continue;
							}
							for(int k=0;k<questPro2.ObjectiveList.Count;k++){
								if(questPro2.ObjectiveList[k].Code==questSource.ObjectiveList[j].GetCode()){
									if(justReady){
										stepMatch=true;
									}else
										if(questPro2.ObjectiveList[k].IsComplete){
											stepMatch=true;
										}
									break;
								}
							}
						}
						if(stepMatch){
							conditionRight=true;
						}
					}
					break;
				case ConditionEnum.FirstEnter:
					if(BattleCache.GetInstance().TownInfo!=null){
						// The flag is stored per town and gamer. The first check finds 0, matches
						// and saves 1, so later checks for the same town and gamer fail.
						int isFirst=(int)LocalStorage.Load<int>(LocalStorageType.FirstEnterTown,string.Concat(BattleCache.GetInstance().TownInfo.TownID,LocalCache.Gamer.GamerID));
						if(isFirst==0){
							conditionRight=true;
							LocalStorage.Save<int>(LocalStorageType.FirstEnterTown,1,string.Concat(BattleCache.GetInstance().TownInfo.TownID,LocalCache.Gamer.GamerID));
						}
					}
					break;
				case ConditionEnum.CreateTeamBefore:
					if(BattleCache.GetInstance().CreateTeamBefore){
						// Value '0' wants fewer than three heroes; any other value wants three or
						// more.
						if(value=="0"){
							if(LocalCache.Gamer.HeroList.Count<3){
								conditionRight=true;
							}
						}else{
							if(LocalCache.Gamer.HeroList.Count>=3){
								conditionRight=true;
							}
						}
					}
					break;
				case ConditionEnum.CreateTeamAfter://必须创建队伍后才触发
					if(BattleCache.GetInstance().CreateTeamAfter){
						conditionRight=true;
					}
					break;
				case ConditionEnum.ChooseDialogueAfter:
					if(BattleCache.GetInstance().ChooseDialogueIndex==int.Parse(value)){
						conditionRight=true;
					}
					break;
				case ConditionEnum.KeyValue:
				// Value is 'key|expected'. The string stored under the gamer ID plus key must
				// equal the expected part, and a missing or empty entry never matches.
				string[] arrayStr=value.Split('|');
				string key=arrayStr[0];
				string v=arrayStr[1];
				string tempStr=(string)LocalStorage.Load<string>(LocalStorageType.StoryKeyValue,LocalCache.Gamer.GamerID+key);
				if(!string.IsNullOrEmpty(tempStr)){
					if(tempStr==v){
						conditionRight=true;
					}
				}
					break;
                case ConditionEnum.BeforeBattle:
                    if (!fromNPCTalk)
                    {
                        continue;
                    }
                    // An empty paraValue skips the case rather than comparing.
                    if (paraValue == string.Empty)
                    {
                        continue;
                    }
                    if (value == paraValue)
                    {
                        conditionRight = true;
                    }
                    break;
				// None always matches; codes without a case leave the result unchanged.
				case ConditionEnum.None:
					conditionRight = true;
					break;
				default:
					break;
				}
			}
			return conditionRight;
		}
	}
}
