/*
 * Shows the ranking board for one secret land plus the player's own row. RenewData stores the ID,
 * then either asks the server for the ladder when SecretLandUIHelper says a query is needed, or
 * redraws at once from cached data. The LadderQuery_MiJing observer redraws when a reply for the
 * same ID arrives. A redraw sets the title, rebuilds the ranked rows from
 * LocalCache.MiJingLadderTable, and then builds the self row from the player's best record.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SecretLandLadderContent : EffectAnimator
{
	public UILabel TitleLabel;

	public UIScrollView scrollView;

	public Transform RankOuter;

	public SecretLandRankItem SelfRank;

	public int MiJingID;

	private List<SecretLandRankItem> list_keyItem = new List<SecretLandRankItem>();

	private SecretLandWindowController _controller;

	public void SetController(SecretLandWindowController controller)
	{
		this._controller = controller;
	}

	public void RenewData(int miJingID)
	{
		this.MiJingID = miJingID;
		if (SecretLandUIHelper.RequireLadderQuery(this.MiJingID))
		{
			// The reply comes through OnLadderRenew, which redraws only if the ID still matches.
			ClientHelper.SendRequest(this, GameRequestType.QueryLadder, new object[]
			{
				6,
				this.MiJingID
			});
		}
		else
		{
			this.RenewSource();
			this.RenewLadder();
			this.RenewSelf();
		}
	}

	private void Start()
	{
		ClientNotifier.GetInstance().Bind(this);
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	public void RenewSource()
	{
		MiJingSource source = SourceCache<MiJingSource>.GetSource(this.MiJingID);
		this.TitleLabel.text = source.Name;
	}

	public void RenewSelf()
	{
		MiJingBestRecord recordByMiJingId = LocalCache.Gamer.MiJingData.BestRecordList.Find((MiJingBestRecord r) => r.MiJingID == this.MiJingID);
		MiJingLadder myLadder = SecretLandUIHelper.GetMyLadder(this.MiJingID);
		// CompareValue is Score * 1000 + DifficultyLevel, so score 12 at difficulty 3 gives 12003.
		// Without a record, the values are 0; without a ladder entry, the rank is 99999.
		MiJingLadder source = new MiJingLadder
		{
			CompareValue = ((recordByMiJingId == null) ? 0 : (recordByMiJingId.Score * 1000 + recordByMiJingId.DifficultyLevel)),
			DiffcultyLevel = ((recordByMiJingId == null) ? 0 : recordByMiJingId.DifficultyLevel),
			Rank = ((myLadder == null) ? 99999 : myLadder.Rank),
			Display = new GamerLadderDisplay
			{
				AvatarAura = LocalCache.Gamer.AvatarAura,
				GamerName = LocalCache.Gamer.GamerName,
				HeadIndex = LocalCache.Gamer.Avatar,
				Level = LocalCache.Gamer.Level
			},
			SourceID = this.MiJingID,
			Score = ((recordByMiJingId == null) ? 0 : recordByMiJingId.Score)
		};
		this.SelfRank.SetData(source);
	}

	public void RenewLadder()
	{
		List<MiJingLadder> list = LocalCache.MiJingLadderTable.Get(this.MiJingID, null);
		if (list == null)
		{
			// A missing ladder is treated as empty, so the old rows are cleared instead of left
			// showing.
			list = new List<MiJingLadder>();
		}
		UnityHelper.ReShow<SecretLandRankItem, MiJingLadder>(this.list_keyItem, list, new Func<int, SecretLandRankItem>(this._getMiJingLadderItem), null);
		UnityHelper.RepositionUITable(this.RankOuter.gameObject);
		// The scroll position goes back to its start after the rows are rebuilt.
		this.scrollView.ResetPosition();
	}

	private SecretLandRankItem _getMiJingLadderItem(int index)
	{
		SecretLandRankItem orCreateNewComponent = UnityHelper.GetOrCreateNewComponent<SecretLandRankItem>(this.list_keyItem, index, delegate
		{
			GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Rank/RankMiJingItem", 0f, 0f, 0f);
			gameObject.transform.parent = this.RankOuter;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localEulerAngles = Vector3.zero;
			SecretLandRankItem component = gameObject.GetComponent<SecretLandRankItem>();
			return component;
		});
		return orCreateNewComponent;
	}

	[Observer(GameLogType.LadderQuery_MiJing)]
	public void OnLadderRenew(GameEvent evt)
	{
		// The second event argument is the ladder's ID; replies for another ID, such as a stale
		// one after switching, are ignored.
		int num = (int)evt.getArgs()[1];
		if (num == this.MiJingID)
		{
			this.RenewSource();
			this.RenewLadder();
			this.RenewSelf();
		}
	}
}
