using System.Linq;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// The chat's block list: the names of the blocked gamers, renewed when the list changes.
/// </summary>
public class BlackListWindow : EffectAnimator
{
    public UILabel txtList;

    protected override void OnEnable()
    {
        base.OnEnable();
        ClientNotifier.GetInstance().Bind<BlackListWindow>(this);
        renewList();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<BlackListWindow>(this);
    }

    [Observer(GameLogType.BlackListChanged_Client)]
    public void OnBlackListChanged(GameEvent evt)
    {
        renewList();
    }

    private void renewList()
    {
        txtList.text = string.Join("\n", BlackListHelper.blackList.datas.Select(d => d.Name).ToArray());
    }
}
