/*
 * Shows a locked pet's unlock state. When PetUIHelper reports the pet as unlockable, only the
 * unlock button is shown; otherwise a progress bar and text describe the requirements.
 * Requirements are walked in descending Mode order. Each case fills the bar and text, then returns
 * if the requirement is unmet or continues if it is met, so the display ends on the first unmet
 * requirement, or on the last one when all are met. The unlock button sends a PetUnlockPet request
 * for the stored pet source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public class GodLockedBoard : MonoBehaviour
{
	public ButtonBase btnRequire;
	public ItemIcon icon;
	public UILabel txtRelease;
	public ProgressBar barRelease;
	public ButtonBase btnUnlock;
	public UISprite spMask;
	
	private PetSource mData;
	
	private void Start()
	{
		btnUnlock.Label.text = TranslationHelper.Translate("Msg_JSTS");
		UIEventListener.Get(btnUnlock.gameObject).onClick = onUnlockClick;
	}
	
	public void RenewData(PetSource data)
	{
		mData = data;
		
		UnityHelper.SetGOActive(spMask, true);
		
		bool isUnlock = PetUIHelper.ValidatePetUnlock(data);
		
		if(isUnlock)
		{
			UnityHelper.SetGOActive(btnUnlock, true);
			UnityHelper.SetGOActive(txtRelease, false);
		}
		else
		{
			UnityHelper.SetGOActive(txtRelease, true);
			UnityHelper.SetGOActive(btnUnlock, false);
			renewProgress(data);
		}
	}
	
	private void renewProgress(PetSource petSource)
	{
		List<PetUnlockRequire> list = petSource.UnlockRequireList
			.OrderByDescending(t=>t.Mode).ToList();
		
		// The item button is hidden first and shown again only when an Items requirement is
		// reached.
		UnityHelper.SetGOActive(btnRequire, false);
		
		for(int i = 0, cnt = list.Count; i < cnt; ++i)
		{
			PetUnlockRequire require = list[i];
			
			switch(require.Mode)
			{
				case UnlockMode.Level:
				{
					// Example: gamer level 15 with target 20 fills the bar to 15 of 20 and stops
					// here.
					int targetLevel = int.Parse(require.Value);
					barRelease.SetValue(LocalCache.Gamer.Level, targetLevel);
					
					txtRelease.text = require.Text;
					
					if(LocalCache.Gamer.Level < targetLevel)
					{
						return;
					}
					else
					{
						continue;
					}
				}
				case UnlockMode.Quest:
				{
					int targetQuestID = int.Parse(require.Value);
					List<QuestSource> questList = QuestHelper.GetAllDramaQuestByQuest(targetQuestID);
					int igoreQuestID = 0;
					// Entries with QuestID 0 are dropped. The bar counts rewarded quests in the
					// chain, but whether the requirement is met depends only on the target quest.
					questList.RemoveAll(t=>t.QuestID == igoreQuestID);
					
					int finishCnt = questList.Count(t=>QuestHelper.HasRewardedQuest(t.QuestID));
					barRelease.SetValue(finishCnt, questList.Count);
					txtRelease.text = require.Text;
					if(!QuestHelper.HasRewardedQuest(targetQuestID))
					{
						return;
					}
					else
					{
						continue;
					}
				}
				case UnlockMode.LoginDays:
				{
					int targetLoginDays = int.Parse(require.Value);
					txtRelease.text = require.Text;
					barRelease.SetValue(LocalCache.Gamer.LoginDays, targetLoginDays);
					if(LocalCache.Gamer.LoginDays < targetLoginDays)
					{
						return;
					}
					else
					{
						continue;
					}
				}
				case UnlockMode.GainStone:
				{
					int targetStoneNumber = int.Parse(require.Value);
					barRelease.SetValue(PetUIHelper.GetDifferentStoneNumber(LocalCache.Gamer), targetStoneNumber);
					txtRelease.text = require.Text;
					
					if(PetUIHelper.GetDifferentStoneNumber(LocalCache.Gamer) < targetStoneNumber)
					{
						return;
					}
					else
					{
						continue;
					}
				}
				case UnlockMode.SilverArenaWin:
				{
					// This mode never blocks; it shows an empty bar with a not-open label and
					// moves on.
					barRelease.SetValue(0);
					barRelease.SetText(TranslationHelper.Translate("Msg_NotOpenn"));
					txtRelease.text = require.Text;
					continue;
				}
				case UnlockMode.AchivementPoint:
				{
					int targetAchievement = int.Parse(require.Value);
					txtRelease.text = require.Text;
					barRelease.SetValue(LocalCache.Gamer.AchievementPoint, targetAchievement);
					
					if(LocalCache.Gamer.AchievementPoint < targetAchievement)
					{
						return;
					}
					else
					{
						continue;
					}
				}
				case UnlockMode.Items:
				{
					int itemID = require.ID;
					int number = Convert.ToInt32(require.Value);
					Item useItem = new Item(itemID, number);
					List<Item> itemList = new List<Item>() { useItem };
					icon.SetData(useItem);
					
					// The click opens the material source for the required item and amount.
					UIEventListener.Get(btnRequire.gameObject).onClick = 
						delegate(GameObject go)
						{
							UIManager.OpenMaterialFromList(useItem);
						};
					
					UnityHelper.SetGOActive(btnRequire, true);
					
					barRelease.SetValue(ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, itemID), number);
					txtRelease.text = require.Text;
					if(!ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, itemList))
					{
						return;
					}
					else
					{
						continue;
					}
				}
			}
			
		}
		
	}
	
	private void onUnlockClick(GameObject go)
	{
		if(mData != null)
		{
			ClientHelper.SendRequest(this, GameRequestType.PetUnlockPet, mData.PetID);
		}
	}
}
