/*
 * Shows or hides the black background by scale. Showing is refused while the world map window is
 * open.
 */
using UnityEngine;

public class WindowRoot : MonoBehaviour
{
    public Transform transBlackBg;

    public void HideBG(bool isHide)
    {
        if (transBlackBg == null)
            return;

        if (!isHide && WindowManager.IsWindowOpened(WindowType.Worldmap))
            return;

        transBlackBg.localScale = isHide ? Vector3.zero : Vector3.one;
    }
}
