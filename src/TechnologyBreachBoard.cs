using Destiny.Game;
using UnityEngine;

/// <summary>
/// Breaking through to the next technology rank: the technology level it needs, and the button,
/// enabled once the level is reached.
/// </summary>
public class TechnologyBreachBoard : MonoBehaviour
{
    public UILabel TxtRequire;
    public GameObject BtnBreach;
    /// <summary>
    /// The breakthrough effect, shown while it plays.
    /// </summary>
    public GameObject EffectObj;

    public bool HasEffect
    {
        get { return EffectObj != null && EffectObj.activeInHierarchy; }
    }

    void Start()
    {
        UIEventListener.Get(BtnBreach).onClick = OnBreachClick;
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void RenewData()
    {
        int requireLevel = FormulaHelper.GetTechUpgradeRankRequireLevel(LocalCache.Gamer.TechData.Rank + 1);
        UIHelper.SetTransFormat(TxtRequire, "Msg_XYKJDJ", requireLevel);
        BtnBreach.SetButtonEnable(LocalCache.Gamer.TechData.TechLevel >= requireLevel);
    }

    void OnBreachClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.TechnologyUpgradeRank);
    }

    /// <summary>
    /// The rank broken through: the board plays its breakthrough animation, the effect shown while it plays.
    /// </summary>
    [Observer(GameLogType.TechRankRenew)]
    public void OnTechRankRenew(GameEvent evt)
    {
        UnityHelper.SetGOActive(EffectObj, true);
        GetComponent<Animator>().Play("Breach");
    }

    /// <summary>
    /// The breakthrough animation's event at its end: the effect hides and the study screen shows the new rank.
    /// </summary>
    void OnBreachEffectEnd()
    {
        UnityHelper.SetGOActive(EffectObj, false);
        GameEvent evt = new GameEvent();
        evt.addArgs(GameLogType.TechRankRenew);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.ClientAnimatorEvent_Client, evt);
    }
}
