/*
 * Holds inspector references for an animated sale panel; Start does nothing.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class ReputationSaleContent : EffectAnimator
{
    public Transform transItemOuter;
    public UISprite spPrestige;
    public UILabel txtCoin;
    void Start()
    {
    }
}
