/*
 * Shows the comment list for one hero, pet, stone or copy source, with tabs, a locked notice and
 * an input box for posting. RenewData sets the type and source ID that every query reads, checks
 * the current tab and updates the locked state. Tab changes and server events then rebuild the
 * list through refreshList and renewListData, which copy CommentHelper results into
 * cacheCommentList and redraw the items. Vote events update one cached comment and its row in
 * place. OnDisable resets the type, source, tab and cache, so RenewData must be called again after
 * each re-enable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Destiny.Framework;
using Destiny.Game;


public class CommentListContent : EffectAnimator 
{
	public UITable tableOuter;
	
	public List<TabButtonBase> listTabs;

	public ButtonBase btnConfirm;

	public UIInput inputComment;

	public UILabel txtLocked;

	public UILabel txtNone;



	/// <summary>
	/// Index of the selected tab; it is passed to every query and picks the empty-list text, one
	/// for tab 0 and another for any other tab.
	/// </summary>
	private int currentTab;

	/// <summary>
	/// Item views kept across rebuilds, filled through UnityHelper.ReShow and _getItem and searched
	/// by UID in refreshItem.
	/// </summary>
	private List<CommentItem> listCacheItem = new List<CommentItem>();

	/// <summary>
	/// Comments currently shown. While it is non-empty, both refresh methods keep the old list when
	/// a new query returns nothing, so callers clear it when the old contents must not survive.
	/// </summary>
	private List<Comment> cacheCommentList = new List<Comment>();

	private int _sourceID;

	private CommentType _type;

	private int _queryIndex;



	void Start() 
	{
		UIEventListener.Get(btnConfirm.gameObject).onClick = onCommentClick;
	}










	#region base
	protected override void OnEnable()
	{
		base.OnEnable();
		// Registers this instance with ClientNotifier so the Observer-tagged handlers below
		// receive events; OnDisable unregisters it.
		ClientNotifier.GetInstance().Bind<CommentListContent>(this);

	}

	protected override void OnDisable()
	{
		base.OnDisable();
		ClientNotifier.GetInstance().Unbind<CommentListContent>(this);

		_sourceID = 0;
		currentTab = 0;
		_type = CommentType.None;
		_queryIndex = 0;
		cacheCommentList.Clear();
		listTabs.Get(currentTab).Checked = false;
	}

	public override void OnOpenFinished()
	{
        base.OnOpenFinished();

        tableOuter.Reposition();

	}
	#endregion







	#region refresh

	public void RenewData(CommentType argType, int argSourceID = 0)
	{
		_type = argType;
		_sourceID = argSourceID;

		// _type and _sourceID are assigned first because the queries and the locked check both
		// read them.
		listTabs.Get(currentTab).Checked = true;

		refreshData();
	}

	/// <summary>
	/// 刷新评论列表
	/// </summary>
	void refreshList(int startIndex = -1)
	{
		// Queries start from index 0. The flag tells CommentHelper whether a start index of 0 or
		// more was given: it is true from OnTabChange and false from the event handlers.
		_queryIndex = 0;
		List<Comment> helparr = CommentHelper.QueryCommentList(_type, _sourceID, currentTab, _queryIndex, this, startIndex >= 0);
		// An empty result while comments are already shown leaves both the list and the input
		// untouched.
		if (helparr.Count == 0 && cacheCommentList.Count!=0)
		{
			return;
		}
		renewListData();
		inputComment.value = string.Empty;
	}

	private void renewListData()
	{
		// The list is queried a second time, without the flag, and the same empty-result guard
		// applies.
		List<Comment> helparr = CommentHelper.QueryCommentList(_type, _sourceID, currentTab, _queryIndex, this);
		if (helparr.Count == 0 && cacheCommentList.Count != 0)
		{
			return;
		}
		cacheCommentList.Clear();
		cacheCommentList.AddRange(helparr);

        // Hands the cached comments and the item pool to UnityHelper.ReShow, which gets its items
        // through _getItem; the table is laid out again afterwards.
        UnityHelper.ReShow(listCacheItem, cacheCommentList, _getItem);
		tableOuter.Reposition();

		// The empty notice shows only when no comments are cached.
		UnityHelper.SetGOActive(txtNone, cacheCommentList.Count <= 0);
		UIHelper.SetTransText(txtNone,currentTab == 0 ? "Msg_ZWTJPJ" : "Msg_ZWPJ");
	}


	private void refreshData()
	{
		// Any type other than the four below stays unlocked and leaves the text of txtLocked as it
		// was.
		bool isLocked = false;
		//更新未解锁提示信息
		if (_type == CommentType.Hero)
		{
			Hero hero = HeroHelper.GetHero(LocalCache.Gamer, _sourceID);
			isLocked = hero == null;
			UIHelper.SetTransText(txtLocked, "Msg_WFPJYX");
		}
		else if (_type == CommentType.Pet)
		{
			Pet pet = PetHelper.GetPet(LocalCache.Gamer, _sourceID);
			isLocked = pet == null;
			UIHelper.SetTransText(txtLocked, "Msg_WFPJTS");
		}
		else if (_type == CommentType.Stone)
		{
			isLocked = !PetHelper.HasStone(LocalCache.Gamer, _sourceID);
			UIHelper.SetTransText(txtLocked, "Msg_WFPJTM");
		}
		else if (_type == CommentType.Copy)
		{
			var sample = SourceCache<CopySource>.GetSource(_sourceID);
			// A copy counts as unlocked only if its source exists and the player's copy history
			// holds an entry whose CopyID equals the source's RootID, not the copy's own ID.
			isLocked = sample==null || LocalCache.Gamer.CopyHistoryList.Find((CopyHistory h)=> { return h.CopyID == sample.RootID; }) == null;
			UIHelper.SetTransText(txtLocked, "Msg_WFPJFB");
		}
		// The notice and the input box are shown one at a time: a locked source hides the input.
		UnityHelper.SetGOActive(txtLocked, isLocked);
		UnityHelper.SetGOActive(inputComment, !isLocked);
	}

	/// <summary>
	/// 刷新某个评论
	/// </summary>
	void refreshItem(string uid)
	{
		//更新刚刚追加的评论
		Comment comment = CommentHelper.GetComment(uid);
		if (comment == null)
		{
			return;
		}
		//将cache里的评论信息更新
		Comment cache = cacheCommentList.Find((Comment c) => { return c.UniqueID.ToString() == uid; });
		if (cache != null)
		{
			cache.Up = comment.Up;
			cache.Down = comment.Down;
			cache.IsAdvance = comment.IsAdvance;
		}
		//将UI更新
		CommentItem listitem = listCacheItem.Find((CommentItem c) => { return c.GetUID == uid; });
		if (listitem != null)
		{
			// The row receives the cached object, which now holds the new Up, Down and IsAdvance
			// values.
			listitem.SetData(cache);
		}
	}







	

	#endregion







	#region event
	public void OnTabChange(TabButtonBase tab)
	{
		// The event from the tab being unchecked is ignored, so only the newly selected tab
		// triggers a reload.
		if (!tab.Checked)
		{
			return;
		}
		if (tab.Value != currentTab)
		{
			// Clearing on a real switch gets past the empty-result guard, so an empty new tab
			// shows the empty notice instead of the previous tab's comments.
			cacheCommentList.Clear();
		}
		currentTab = tab.Value;
		refreshList(0);
		inputComment.defaultText = TranslationHelper.Translate("Msg_PLSLSX");
	}






	/// <summary>
	/// 评论
	/// </summary>
	private void onCommentClick(GameObject go)
	{
		string comment = inputComment.value;
		if (!string.IsNullOrEmpty(comment))
		{
			// If the player already has a comment on this source, a confirmation alert must be
			// accepted before the new comment is sent.
			Comment helper = CommentHelper.GetMineComment(_type, _sourceID);
			if (helper != null)
			{
                Alert.Show(TranslationHelper.Translate("Msg_DJXGPJTS"), TranslationHelper.Translate("Msg_DJXGPJTSSM"),
                delegate ()
				{
					ClientHelper.SendRequest(this, GameRequestType.SubmitComment, _type, _sourceID, comment);
					inputComment.defaultText = TranslationHelper.Translate("Msg_PLSLSX");
				});
			}
			else
			{
				// The input is not cleared here; refreshList clears it once CommentSubmit rebuilds
				// the list.
				ClientHelper.SendRequest(this, GameRequestType.SubmitComment, _type, _sourceID, comment);
				inputComment.defaultText = TranslationHelper.Translate("Msg_PLSLSX");
			}
		}
	}

	/// <summary>
	/// 编辑自己评论
	/// </summary>
	private void onItemEditHandler(Comment argComment)
	{
		if (argComment == null)
		{
			return;
		}
		// Copies the selected comment's text into the input so the player can edit it and submit
		// it again.
		inputComment.value = argComment.GetContent;
	}






	/// <summary>
	/// 查询评论完毕
	/// </summary>
	[Observer(GameLogType.CommentListQuery)]
	public void OnCommentQuery(GameEvent evt)
	{
		bool isFirstQuery = evt.GetBool(0);
		// Events whose first value is false do not rebuild the list.
		if (isFirstQuery)
		{
			refreshList(-1);
		}
	}

	/// <summary>
	/// 顶评论完毕
	/// </summary>
	[Observer(GameLogType.CommentUp)]
	public void OnCommentUp(GameEvent evt)
	{
		string uid = evt.GetString(0);
		refreshItem(uid);
	}

	/// <summary>
	/// 踩评论完毕
	/// </summary>
	[Observer(GameLogType.CommentDown)]
	public void OnCommentDown(GameEvent evt)
	{
		string uid = evt.GetString(0);
		refreshItem(uid);
	}

	/// <summary>
	/// 提交评论完毕
	/// </summary>
	[Observer(GameLogType.CommentSubmit)]
	public void CommentSubmit(GameEvent evt)
	{
		Comment comment = evt.GetObj<Comment>(0);
		if (comment!=null)
		{
			// Requests the comment count for the submitted comment's type and source.
			ClientHelper.SendRequest(this, GameRequestType.QueryCommentNumber, (int)comment.Type,comment.SourceID);
		}
		// Cleared so that the rebuild replaces the list even when the new query comes back empty.
		cacheCommentList.Clear();
		refreshList(-1);
	}
	#endregion






	/// <summary>
	/// Item factory for UnityHelper.ReShow: it gets the item at this index from listCacheItem
	/// through the CommentItem prefab under tableOuter, and routes its edit action to
	/// onItemEditHandler.
	/// </summary>
	private CommentItem _getItem(int index)
	{
        CommentItem cacheItem = UnityHelper.CreateComponent(listCacheItem, index, "UI/Components/Common/CommentItem", tableOuter.transform);
		cacheItem.OnEditAction = onItemEditHandler;
		return cacheItem;
	}



}
