/*
 * Popup that shows how many floors a free jump skips; confirming sends a VoidTestJump request and
 * closes it.
 */
using UnityEngine;

public class VoidSkipPanel : EffectAnimator
{
    public UILabel txtSkipFloor = null;//跳过层数
    public GameObject btnConfirm = null;//确定按钮

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(btnConfirm).onClick = onConfirmClick;
    }

    public void RenewData(int FreeJumpLevel)
    {
        //显示跳过的层数
        txtSkipFloor.text = FreeJumpLevel.ToString();
    }

    void onConfirmClick(GameObject go)
    {
        //使用跳过道具的请求
        ClientHelper.SendRequest(this, GameRequestType.VoidTestJump);
        Close();
    }
}
