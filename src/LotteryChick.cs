/*
 * Gives a spawned chick a random sprite and size, lets an Animator state be played on it, and
 * plays a sound when it is clicked. The object destroys itself when its animation reports an end
 * or when it is disabled, so an instance is never reused.
 */
#region

using UnityEngine;
using Destiny.Game;

#endregion

/// <summary>
/// 扭蛋界面，小鸡
/// </summary>
public class LotteryChick : MonoBehaviour
{
    /// <summary>
    /// 鸡
    /// </summary>
    public UISprite spChick;

    public Animator mAnimator;

    private void Awake()
    {
        // Only type values 1, 2 and 3 have a branch; any other value leaves spName empty.
        int type = Destiny.Framework.MathHelper.GetRandom(1, 3);
        string path = "blue_";
        string spName = string.Empty;
        if (type == 1)
        {
            spName = path + Destiny.Framework.MathHelper.GetRandom(1, 6);
        }
        else if (type == 2)
        {
            path = "green_";
            spName = path + Destiny.Framework.MathHelper.GetRandom(1, 6);
        }
        else if (type == 3)
        {
            path = "yellow_";
            spName = path + Destiny.Framework.MathHelper.GetRandom(1, 7);
        }
        // blue_1 is passed as the second name alongside the chosen sprite.
        UIHelper.SetIcon(spChick, spName, "blue_1");
        // The same factor on all three axes keeps the chick's proportions while its size varies.
        float v = Destiny.Framework.MathHelper.GetRandom(1.1f, 1.6f);
        transform.localScale = new Vector3(v, v, v);
    }

    private void Start()
    {
        UIEventListener.Get(spChick.gameObject).onClick = onChickClick;
    }

    public void PlayState(int state)
    {
        // The Animator is switched on here, and the state played is named by the number, e.g.
        // state 2 plays "2".
        mAnimator.enabled = true;
        mAnimator.Play("" + state);
    }

    /// <summary>
    /// 动画完成
    /// </summary>
    public void OnAnimationEnd()
    {
        // Expected to be called by an animation event at the end of the clip.
        Destroy(gameObject);
    }

    void OnDisable()
    {
        // Destroying on disable removes leftover chicks whenever the panel or the object is
        // hidden.
        Destroy(gameObject);
    }

    private void onChickClick(GameObject go)
    {
        SoundManager.Instance.PlaySoundReturnUniqueByType(Destiny.Game.SoundTriggerType.CatchChick);
    }

}
