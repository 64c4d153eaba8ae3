using System.Linq;
using Destiny.Game;
using UnityEngine;
using Xunit;

// A battle's story: copy 3's battle opens with the goblin chief's line in the dialogue panel; once it is told
// the panel closes and the story goes on to bring in the goblins.
[Collection("Engine")]
public class StoryTests
{
    [Fact]
    public void ABattlesStoryTellsItsLineAndGoesOn()
    {
        BattleHudTests.EnterCopyBattle(3);
        DialogueContinueController dialogue = UIContainer.Instance.DialogueContinue;
        Assert.True(Player.RunUntil(() => dialogue.DialoguePanel.activeSelf && dialogue.LblName.text == "Goblin"));
        // No goblin is there while the chief talks; once the line is told (the server's settings let a story talk on
        // by itself) the panel closes and the story brings them in.
        Assert.Empty(UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy, false, false, false, false));
        Assert.True(Player.RunUntil(() => dialogue.LblText.text == "[ffffff]Who goes there?[-]"));
        Assert.True(Player.RunUntil(() => !dialogue.DialoguePanel.activeSelf));
        Assert.True(Player.RunUntil(() => UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy, false, false, false, false).Count == 2));
        // Left from the pause panel, back to the town.
        BattleUI hud = Object.FindObjectOfType<BattleUI>();
        Player.Press(hud.Btn_Pause);
        Player.Press(hud.transform.Find("BtnExit"));
        Assert.True(Player.RunUntil(Player.InTown));
    }
}
