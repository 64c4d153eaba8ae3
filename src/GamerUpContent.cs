using Destiny.Game;
using UnityEngine;

/// <summary>
/// The pop-up of the gamer's level up: the levels gained and the energy given. Level ups that come
/// while it waits add to it.
/// </summary>
public class GamerUpContent : EffectAnimator
{
    public UILabel TxtLastLevel;
    public UILabel TxtLevel;
    public UILabel TxtEnergy;

    private int mIncreaseLevel;
    private int mChangeEnergy;

    public void SetData(int level, int increaseLevel, int changeEnergy)
    {
        mIncreaseLevel += increaseLevel;
        mChangeEnergy += changeEnergy;
        TxtLastLevel.text = (level - mIncreaseLevel).ToString();
        TxtLevel.text = level.ToString();
        TxtEnergy.text = "+" + mChangeEnergy;
    }

    public override void CloseNotify()
    {
        base.CloseNotify();
        mIncreaseLevel = 0;
        mChangeEnergy = 0;
    }
}
