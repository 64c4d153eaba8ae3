/*
 * Shows GoPowerFull while any role head in GameControl reports a full bar, polling about twice a
 * second. It hides the indicator once the battle is decided or a story sequence plays.
 */
using Destiny.Game;
using UnityEngine;

internal class BattlePowerUI : MonoBehaviour
{
    public GameObject GoPowerFull;

    private float time;

    private void Update()
    {
        if (BattleRuleManager.Instance.isWin != 0 || GameControl.Instance.state == GameState.Story)
        {
            if (GoPowerFull.activeSelf)
            {
                GoPowerFull.SetActive(false);
            }

            return;
        }

        // The timer resets to zero rather than subtracting 0.5, so checks run slightly less often
        // than every half second. It does not advance while the early return applies.
        time += Time.deltaTime;
        if (time > 0.5f)
        {
            time = 0f;

            bool b = false;

            for (int i = 0, len = GameControl.Instance.RoleHeadUI.Length; i < len; i++)
            {
                if (GameControl.Instance.RoleHeadUI[i].CheckIsFull())
                {
                    b = true;
                    break;
                }
            }

            if (b)
            {
                if (!GoPowerFull.activeSelf)
                {
                    GoPowerFull.SetActive(true);
                }
            }
            else
            {
                if (GoPowerFull.activeSelf)
                {
                    GoPowerFull.SetActive(false);
                }
            }
        }
    }
}
