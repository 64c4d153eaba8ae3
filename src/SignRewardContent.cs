/*
 * Panel holding the sign reward tabs; switching tabs resets its scroll view to the start.
 */
using UnityEngine;
using Destiny.Game;

public class SignRewardContent : EffectAnimator
{
    public UIScrollView mScrollView;
    public SignListTab listRewardTab;
    public TotalSignDetailTab totalSignReward;  
    public SignRewardContent()
    {
    }
    public void OnTabChange()
    {
        mScrollView.ResetPosition();
    }

}
