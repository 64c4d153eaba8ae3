/*
 * Shows or hides its GameObject by comparing the current effect level from EffectManager with its
 * own EffectLevel: it stays active only when the current level is not greater. It registers with
 * EffectManager in Awake and unregisters in OnDestroy, and RenewEffect applies the same rule to a
 * level passed in.
 */
using Destiny.Game;
using UnityEngine;

/// <summary>
/// 效果分级 。 
/// 可以用来控制拖尾等效果 。
/// </summary>
public class EffectComponent : MonoBehaviour,IEffectConfigUser {

    public EffectLevelType EffectLevel;


    private void Awake()
    {
        EffectManager.Bind(this);
    }

    private void OnEnable()
    {
        EffectLevelType level = EffectManager.GetEffectLevel();
        // The level is checked again on each enable, so an object enabled later follows the
        // current level.
        if (level > EffectLevel)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if(!gameObject.activeSelf)
                gameObject.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        EffectManager.UnBind(this);
    }

    /// <summary>
    /// Same comparison as OnEnable, but for the level given by the caller rather than the one read
    /// from EffectManager.
    /// </summary>
    public void RenewEffect(EffectLevelType type)
    {
        if (type > EffectLevel)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
