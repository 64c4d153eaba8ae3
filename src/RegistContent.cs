using UnityEngine;
using Destiny.Framework;
using System.Text.RegularExpressions;

/// <summary>
/// 注册DisplayObject
/// </summary>
public class RegistContent : MonoBehaviour
{
    public ButtonBase IHaveAccountBtn;
    public ButtonBase RegistBtn;
    public UIInput InputUser;
    public UIInput InputPassword;
    public GameObject BlackBG;

    private FirstLoad _controller;
    private string sdkTag;

    void Awake()
    {
        UIEventListener.Get(IHaveAccountBtn.gameObject).onClick = OnIHaveAccountClick;
        UIEventListener.Get(RegistBtn.gameObject).onClick = OnRegistClick;
        UIEventListener.Get(BlackBG).onClick = OnBlackBGClick;
    }

    public void SetController(FirstLoad controller) { 
        this._controller = controller;
    }

    public void SetSdk(string _sdkTag)
    {
        this.sdkTag = _sdkTag;
    }

    void OnIHaveAccountClick(GameObject go)
    {
        _controller.OpenRegistContent(false, string.Empty);
        _controller.OpenLoginContent(true, string.Empty);
    }

    void OnRegistClick(GameObject go)
    {
        string username = InputUser.value;
        string password = InputUser.value;
        // Accepts one or more ASCII letters, digits, underscores or CJK characters from U+4E00 to
        // U+9FA5. An empty name fails and shows the special-character message.
        if (!Regex.IsMatch(username, "^[A-Za-z0-9\u4e00-\u9fa5_]+$"))
        {
            UIManager.ShowTransMessage(this, "Msg_UserNameContainsSpecialChar");
        }
        else
        {
            this._controller.Regist(InputUser.value, InputPassword.value, this.sdkTag);
        }
    }

    void OnBlackBGClick(GameObject go) {
        _controller.OpenRegistContent(false, string.Empty);
        _controller.OpenLoginContent(true, string.Empty);
    }
}
