/*
 * Fills one row of an arena battle result from the two player records held in the battle cache.
 * SetAttackData or SetDefendData stores the record to show in display and writes LblRank, then
 * SetData reads that label back for the rank sprite and the top-three check, so the label must be
 * set first.
 */
using UnityEngine;
using Destiny.Game;

public class BattleArenaResultItem : MonoBehaviour
{
    public UILabel LblRank;
    public GamerAvatarIcon Gamer;
    public UILabel LblName;
    public UILabel LblLevel;
    public UILabel LblFight;
    public UISprite SpriteRank;
    public GameObject GoUpDown;

    ArenaGamerDisplay display;

    public void SetAttackData(bool isMine)
    {
        ArenaGamerDisplay extra;
        if (isMine)
        {
            display = BattleCache.GetInstance().BattleInfo.Var.MyArenaGamerDisplay;
            extra = BattleCache.GetInstance().BattleInfo.Var.TargetArenaGamerDisplay;
        }
        else
        {
            display = BattleCache.GetInstance().BattleInfo.Var.TargetArenaGamerDisplay;
            extra = BattleCache.GetInstance().BattleInfo.Var.MyArenaGamerDisplay;
        }

        // Lower rank numbers are better. If our side ranked worse than the target, each row shows
        // the other's rank and keeps GoUpDown, e.g. ours 50 and target 10 give our row 10 and
        // theirs 50; otherwise each row shows its own rank and hides GoUpDown.
        if (display.Rank < extra.Rank)
        {
            if (isMine)
            {
                LblRank.text = display.Rank.ToString();
                GoUpDown.SetActive(false);
            }
            else
            {
                LblRank.text = extra.Rank.ToString();
            }
        }
        else
        {
            if (isMine)
            {
                LblRank.text = extra.Rank.ToString();
            }
            else
            {
                LblRank.text = display.Rank.ToString();
                GoUpDown.SetActive(false);
            }
        }

        SetData();
    }

    public void SetDefendData(bool isMine)
    {
        if (isMine)
        {
            display = BattleCache.GetInstance().BattleInfo.Var.MyArenaGamerDisplay;
        }
        else
        {
            display = BattleCache.GetInstance().BattleInfo.Var.TargetArenaGamerDisplay;
        }
        LblRank.text = display.Rank.ToString();
        SetData();
    }

    void SetData()
    {
        UIHelper.SetIcon(SpriteRank, "rank_" + LblRank.text, "rank_0");
        LblName.text = display.Name;
        LblLevel.text = display.Level.ToString();
        LblFight.text = display.Fighting.ToString();
        Gamer.SetNormal(int.Parse(display.Avatar), display.VIPLevel, display.AvatarAura);

        // Ranks of 3 or lower, 0 included, hide the numeric label so only the sprite remains;
        // nothing here turns the label back on.
        if (int.Parse(LblRank.text) <= 3)
        {
            LblRank.gameObject.SetActive(false);
        }
    }
}
