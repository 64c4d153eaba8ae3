using UnityEngine;
using Destiny;
using Destiny.Game;

public class GameExit : MonoBehaviour
{

    bool flag = false;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
#if !UNITY_EDITOR
        // 新手引导情况下不让按。
        if (NoviceManager.InNovice() || !NoviceManager.UICanClick)
            return;
#endif

            if (!flag)
            {
                string Msg_TS = "" + TranslationHelper.Translate("Msg_TS") + "";
                string Msg_SFQDTCYX = "" + TranslationHelper.Translate("Msg_SFQDTCYX") + "";
                Confirm.Show(Msg_TS, Msg_SFQDTCYX,
                    OnConfirm, OnCancel, string.Empty, string.Empty);

                flag = true;
            }
            else
            {
                flag = false;
            }
        }
    }

    private void OnCancel()
    {
        flag = false;
    }

    private void OnConfirm()
    {
        QuitGame();
    }
    
    /// <summary>
    /// 退出游戏
    /// </summary>
    public static void QuitGame()
    {
        if (!SDK.Instance.QuitGame())
        {
            Application.Quit();
        }
    }
}
