/*
 * A building panel that runs the base initialization and then has its linked battle-list content
 * rebuild its entries.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class HQBuilding : BuildUIBase
{
    public VitrualBattleContent CtxCitrualBattle;

    void Start()
    {    
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);

        CtxCitrualBattle.RenewData();
    }   
}
