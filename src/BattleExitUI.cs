/*
 * Battle exit button: on release it restores normal time scale, then asks the game control to
 * exit.
 */
using UnityEngine;
using Destiny.Game;

public class BattleExitUI : MonoBehaviour
{
    private ButtonBase btn;

    void Start()
    {
        btn = GetComponent<ButtonBase>();
        btn.PressFunc = OnClickExit;
    }

    void OnClickExit(bool isPress)
    {
        if (isPress == false)
        {
             Time.timeScale = 1;
             GameControl.Instance.ExitGame();
        }
    }
}
