using UnityEngine;
using Xunit;

// J12: the red points the server's QueryRedPoint answer lights: the reputation reward lights the HUD's head.
[Collection("Engine")]
public class RedPointTests
{
    [Fact]
    public void TheServersRedPointLightsTheHudsHead()
    {
        GameSession.EnterTown("herald");
        Assert.True(BubbleManager.Instance.CheckNotify(NotifyType.Prestige_Reward));
        Assert.True(WindowManager.GamerInfoContent.headEffectObj.activeSelf);

        // A new player has nothing to collect.
        GameSession.EnterTown("plainhead");
        Assert.False(WindowManager.GamerInfoContent.headEffectObj.activeSelf);
    }
}
