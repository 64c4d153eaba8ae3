using System;
using UnityEngine;

// The void test treasure chest: opens and then tells its content how many times it is opened.
public class VoidBoxAnim : MonoBehaviour
{
    public GameObject goClosed;
    public GameObject goOpened;

    public Action<int> OpenedAction;

    public void OpenBox(int times)
    {
        UnityHelper.SetGOActive(goClosed, false);
        UnityHelper.SetGOActive(goOpened, true);
        if (OpenedAction != null) OpenedAction(times);
    }
}
