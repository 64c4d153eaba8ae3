/*
 * Hides this object's sprite while the battle runs in Multiple mode or is a MiJingBattle, and
 * shows it again otherwise, checking every frame.
 */
using Destiny.Game;
using UnityEngine;

public class BattlePauseUI : MonoBehaviour
{
    private UISprite sprite;

    /// <summary>
    /// Tracks the sprite's current visibility so the sprite and table are only touched when the
    /// state flips. The table is repositioned after each flip.
    /// </summary>
    private bool show;

    public UITable table;

    private void Awake()
    {
        sprite = GetComponent<UISprite>();
        show = true;
    }

    private void Update()
    {
        if (show)
        {
            if (LocalCache.BattleMode == BattleModeEnum.Multiple || BattleCache.GetInstance().BattleInfo.Type == BattleType.MiJingBattle)
            {
                sprite.enabled = false;
                show = false;
                if (table != null)
                {
                    table.Reposition();
                    return;
                }
            }
        }
        else
        {
            if (LocalCache.BattleMode != BattleModeEnum.Multiple && BattleCache.GetInstance().BattleInfo.Type != BattleType.MiJingBattle)
            {
                sprite.enabled = true;
                show = true;
                if (table != null)
                {
                    table.Reposition();
                }
            }
        }
    }
}
