/*
 * Account login form. AutoFill loads the saved user name and token for an SDK tag into the two
 * inputs. The login button sends the current input values and that tag to the controller's
 * LoginPassport. The register button switches to the registration form, and a click on the dark
 * background only closes this form. SetController must run before any click.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 登录DisplayObject
/// </summary>
public class LoginContent : MonoBehaviour
{
    public UIInput TxtUser;
    public UIInput TxtPassword;

    public UISprite BlackBG;
    public ButtonBase RegistBtn;
    public ButtonBase LoginBtn;

    private FirstLoad _controller;
    private string sdkTag;

    void Awake()
    {
        UIEventListener.Get(LoginBtn.gameObject).onClick = onLoginBtnClick;
        UIEventListener.Get(RegistBtn.gameObject).onClick = onRegistBtnClick;
        UIEventListener.Get(BlackBG.gameObject).onClick = onBlackBGClick;
    }

    public void SetController(FirstLoad controller)
    {
        _controller = controller;
    }

    public void AutoFill(string _sdkTag)
    {
        // An empty tag returns before sdkTag is set, which leaves the previous tag and the current
        // input values in place.
        if (_sdkTag == string.Empty)
        {
            return;
        }
        this.sdkTag = _sdkTag;
        var username = (string)LocalStorage.Load<string>(LocalStorageType.UserName, sdkTag);
        // The saved token, not a typed password, is what fills the password field.
        var password = (string)LocalStorage.Load<string>(LocalStorageType.UserToken, sdkTag);

        TxtUser.value = username;
        TxtPassword.value = password;
    }

    void onLoginBtnClick(GameObject go)
    {
        string username = TxtUser.value;
        string password = TxtPassword.value;
        _controller.LoginPassport(username, password, this.sdkTag, null, null);
    }

    void onRegistBtnClick(GameObject go)
    {
        // Opens the registration form with this tag first, then closes the login form.
        _controller.OpenRegistContent(true, this.sdkTag);
        _controller.OpenLoginContent(false, string.Empty);
    }

    void onBlackBGClick(GameObject go)
    {
        _controller.OpenLoginContent(false, string.Empty);
    }
}
