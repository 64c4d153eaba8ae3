/*
 * Fills a ladder row from a MiJingLadder, and every widget is optional. SetData first draws the
 * short form through SetSimpleData, then adds the head, level and difficulty. Each field is
 * skipped when its widget is unassigned or the ladder's Display is missing.
 */
using System;
using Destiny.Game;
using UnityEngine;

// One row of a secret realm ladder: rank, gamer, level and score.
public class SecretLandRankItem : MonoBehaviour, IDataFill
{
    public UISprite RankSprite;
    public UILabel TxtRank;
    public GamerAvatarIcon HeadIcon;
    public UILabel TxtName;
    public UILabel TxtLevel;
    public UILabel TxtScore;
    public UILabel TxtDifficulty;

    public void SetData(object obj)
    {
        MiJingLadder ladder = obj as MiJingLadder;
        if (ladder == null) return;
        SetSimpleData(ladder);
        if (HeadIcon != null && ladder.Display != null) HeadIcon.SetNormal(ladder.Display.HeadIndex, ladder.Display.VIPLevel, ladder.Display.AvatarAura);
        if (TxtLevel != null && ladder.Display != null) TxtLevel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J"), ladder.Display.Level);
        if (TxtDifficulty != null) TxtDifficulty.text = UIHelper.GetMiJingDifficultyText(ladder.DiffcultyLevel);
    }

    // The short form shown while loading: rank, name and score only.
    public void SetSimpleData(MiJingLadder ladder)
    {
        if (ladder == null) return;
        SetRank(ladder.Rank);
        if (TxtName != null) TxtName.text = ladder.Display == null ? string.Empty : ladder.Display.GamerName;
        if (TxtScore != null) TxtScore.text = ladder.Score.ToString();
    }

    private void SetRank(int rank)
    {
        // Ranks 1 to 3 get their own sprite and no number. Rank 7 shows rank_0 with the text 7.
        // Zero or below shows rank_0 with the Msg_WSB text.
        if (RankSprite != null) RankSprite.spriteName = rank > 0 && rank < 4 ? "rank_" + rank : "rank_0";
        if (TxtRank != null) TxtRank.text = rank <= 0 ? TranslationHelper.Translate("Msg_WSB") : (rank < 4 ? string.Empty : rank.ToString());
    }
}
