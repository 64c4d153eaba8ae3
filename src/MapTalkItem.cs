/*
 * Fills one talk-menu row. Each setter picks an icon sprite name and a label text for one kind of
 * option, so the look of the row depends only on which setter the menu called last.
 */
using Destiny.Framework;
using Destiny.Game;

public class MapTalkItem : UnityEngine.MonoBehaviour
{
    public UILabel LblContent;
    public UISprite SprIcon;

    public void SetData(CampaignSource campaign)
    {
        // The icon depends only on the first battle in the campaign's list; a battle flagged
        // NoBattle gets the talk icon.
        var battle = SourceCache<BattleSource>.GetSource(campaign.BattleList[0]);
        if (battle.NoBattle)
        {
            SprIcon.spriteName = "talk";
        }
        else
        {
            SprIcon.spriteName = "fight";
        }
        LblContent.text = campaign.BattleEnterBrief;
    }

    public void SetData(QuestSource quest)
    {
        // A quest the player already holds gets the question icon, and one not yet taken gets the
        // exclamation icon.
        if (QuestHelper.GetQuest(quest.QuestID) != null)
        {
            SprIcon.spriteName = "question_yellow";
        }
        else
        {
            SprIcon.spriteName = "exclamation_yellow";
        }
        LblContent.text = quest.Name;
    }

    public void SetData(QuestProgress quest)
    {
        SprIcon.spriteName = "question_yellow";
        LblContent.text = quest.Data.Name;
    }

    public void SetUnCompleteQuest(QuestProgress quest)
    {
        SprIcon.spriteName = "question_gray";
        LblContent.text = quest.Data.Name;
    }

    public void SetTransport(string text)
    {
        SprIcon.spriteName = "transfer";
        // The destination name is wrapped between two translated fragments and followed by a
        // full-width full stop.
        LblContent.text = string.Empty + TranslationHelper.Translate("Msg_QDWMQ")+""+ text +""+ TranslationHelper.Translate("Msg_Bn") + "。";
    }

    public void SetDialog()
    {
        SprIcon.spriteName = "talk";
        LblContent.text = string.Empty + TranslationHelper.Translate("Msg_XL") +"";
    }

    public void SetGuardStart(string text)
    {
        SprIcon.spriteName = "fight";
        LblContent.text = text;
    }

    public void SetGuardWait(string text)
    {
        SprIcon.spriteName = "talk";
        LblContent.text = text;
    }

    public void SetCasting(string text)
    {
        SprIcon.spriteName = "gear";
        LblContent.text = text;
    }
}
