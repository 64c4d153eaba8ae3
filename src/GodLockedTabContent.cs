/*
 * Fills the info tab of a locked pet: a comment count request and button, description, brief, an
 * ability board for a level-1 pet with this ID, and a row of special stone icons. SetData must run
 * before stone presses and comment clicks, which read CurrentPetSource. Stone icons are handed to
 * UnityHelper.ReShow with list_stoneList; any icon the factory has to create comes from a prefab
 * under StoneListRoot, with OnStonePress wired in.
 */
using System;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class GodLockedTabContent : MonoBehaviour
{
	public UIScrollView Scroller;
	public UILabel DescriptionLabel;
	public UILabel BriefLabel;
	public Transform StoneListRoot;
	private PetSource CurrentPetSource;
	
	public Transform transContent;
	
	public ButtonBase btnComment;
	private CommentListContent _commentList;
	
	public UITable tableBoardOuter;
	
	public GodAbilityBoard abilityBoard;
	
	public List<GodSkillItem> list_stoneList = new List<GodSkillItem>();
	
	private void Start()
	{
		UIEventListener.Get(btnComment.gameObject).onClick = onCommentClick;
	}
	
	public void SetData(PetSource petSource)
	{
		CurrentPetSource = petSource;
		
		if(petSource != null)
		{
			// query comment number
			ClientHelper.SendRequest(this, GameRequestType.QueryCommentNumber, (int)CommentType.Pet, petSource.PetID);
			btnComment.txtNum.GetComponent<CommentNumLabel>().SourceID = petSource.PetID;
			UnityHelper.SetGOActive(btnComment, GlobalVar.IsSystemCommentOpen);
		}
		
		// Nothing more to show when there is no pet source.
		if(petSource == null)
		{
			return;
		}
		// A temporary pet at level 1 lets the ability board show the base values.
		Pet pet = new Pet() { PetID = petSource.PetID, Level = 1 };
		StartCoroutine(yieldRefreshAbility(pet));

		DescriptionLabel.text = petSource.Description;
		BriefLabel.text = petSource.Brief;
		
		// renewStoneSlot
		List<Stone_UI> targetList = new List<Stone_UI>();
		
		List<int> posList = new List<int>();
		// Skips slots with no unlock stone and stones that are not Special; posList stays parallel
		// to targetList, so icon index i gets slot position posList[i].
		for(int i = 0, cnt = petSource.StoneDataList.Count; i < cnt; ++i)
		{
			PetStoneData data = petSource.StoneDataList[i];
			if(data.UnlockStoneID == 0)
			{
				continue;
			}
			StoneSource source = SourceCache<StoneSource>.GetSource(data.UnlockStoneID);
			if(source.Type != StoneType.Special)
			{
				continue;
			}
			
			targetList.Add(
				new Stone_UI()
				{
					StoneSource = source,
					HideBar = true
				});
			posList.Add(data.Position);
		}
		
		UnityHelper.ReShow<GodSkillItem, Stone_UI>(list_stoneList, targetList, 
			delegate(int index)
			{
				GodSkillItem skillItem = UnityHelper.GetOrCreateNewComponent<GodSkillItem>(list_stoneList, index, 
					delegate()
					{
						GameObject prefab = AssetBundleLoader.getInstance().GetLoadGameObject("UI/Components/God/GodSkillIcon") as GameObject;
						
						GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;
						go.transform.parent = StoneListRoot;
						go.transform.localScale = Vector3.one;
						go.transform.localPosition = Vector3.zero;
						
						GodSkillItem component = go.GetComponent<GodSkillItem>();
						component.OnStonePress = this.OnStonePress;
						
						return component;
					});
				skillItem.SetPosition(posList.Get<int>(index));
				return skillItem;
			},
			delegate(GodSkillItem cpn)
			{
				cpn.ShowShadow(false);
			});
	}
	
	private System.Collections.IEnumerator yieldRefreshAbility(Pet pet)
	{
		// One frame passes before the board update and another before the table reposition, so the
		// reposition runs after the board has changed.
		yield return null;
		
		abilityBoard.RenewData(pet);
		
		yield return null;
		
		tableBoardOuter.Reposition();

	}
	
	private void OnStonePress(int stoneID, int position, GameObject go, bool isPress)
	{
		StoneSource source = SourceCache<StoneSource>.GetSource(stoneID);
		if(source == null || source.Type != StoneType.Special)
		{
			return;
		}

		if (!isPress)
		{
			Tip.Hide();
		}
		else
		{
			// The slot is looked up by position to pass its RequireQuestID to the tooltip.
			PetStoneData stoneData = CurrentPetSource.StoneDataList.Find(s => s.Position == position);
			StoneSource stoneSource = SourceCache<StoneSource>.GetSource(stoneID);
			Tip.ShowStoneTip(stoneSource, false, stoneData.RequireQuestID, go, TipPosition.Crosswise, null);
		}
	}
	
	private void onCommentClick(GameObject go)
	{
		if(CurrentPetSource == null)
		{
			return;
		}
		
		UnityHelper.SetGOActive(CommentList, true);
		CommentList.RenewData(Destiny.Game.CommentType.Pet, CurrentPetSource.PetID);
	}
	
	public CommentListContent CommentList
	{
		get
		{
			// The comment list is created under transContent on first access and reused
			// afterwards.
			if (_commentList == null)
			{
				_commentList = UnityHelper.CreateContent<CommentListContent>(this, "UI/Components/Common/CommentListContent", transContent);
			}
			return _commentList;
		}
	}
}
