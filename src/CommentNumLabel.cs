/*
 * Displays the comment count for one type and source ID, and refreshes it on enable and on each
 * CommentNumberQuery event received while bound to ClientNotifier.
 */
using UnityEngine;
using Destiny.Game;
using System;

public class CommentNumLabel : MonoBehaviour 
{
	public CommentType Type;
	public int SourceID { get { return _sourceID; } set { _sourceID = value; } }

	public UILabel txtNumber;

	private int _sourceID;


	void OnEnable()
	{
		ClientNotifier.GetInstance().Bind<CommentNumLabel>(this);
		refreshNumber();
	}

	void OnDisable()
	{
		ClientNotifier.GetInstance().Unbind<CommentNumLabel>(this);
	}


	private void refreshNumber()
	{
		int number = CommentHelper.GetCommentNum(Type, SourceID);
		// Counts above 99 are capped, so 150 shows as "99+" while 99 shows as "99".
		txtNumber.text = number <= 99 ? number.ToString() : "99+";
	}


	[Observer(GameLogType.CommentNumberQuery)]
	public void OnCommentNumberQuery(GameEvent evt)
	{
		refreshNumber();
	}

}
