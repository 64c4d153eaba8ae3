/*
 * Fills the information tab of the settings screen with the current server name, a version line
 * and a logout button that calls ClientModule.QuitGamer. The agreement, help, service, privacy and
 * social buttons are all set disabled when the tab starts. txtBtnBoard is active only when
 * LocalCache.Is_DisplayAllButtons is set. In test builds the help button switches the game
 * client's maximum reply time between two values.
 */
using UnityEngine;
using System.Collections;
using Destiny.Framework;
using System.Collections.Generic;
using Destiny.Game;
/// <summary>
/// 设置界面的信息部分
/// </summary>
public class InformationContent : MonoBehaviour
{

    public UILabel TxtCurrentServer;
    public ButtonBase BtnLogOut;
    public UILabel txtBtnBoard;
    public ButtonBase BtnService;
    public ButtonBase BtnPrivacy;
    public ButtonBase BtnArgeement;
    public ButtonBase BtnHelp;
    public ButtonBase BtnSocial;
    public UILabel txtVersion;
    void Start()
    {
        // The logout label comes from translation, so it follows the current language rather than
        // the prefab text.
        BtnLogOut.Text = TranslationHelper.Translate("Msg_LOGOUT");
        UIEventListener.Get(BtnLogOut.gameObject).onClick = (go) =>
        {
            ClientModule.QuitGamer();
        };
        UIEventListener.Get(BtnSocial.gameObject).onClick = onSocialClick;
        UIEventListener.Get(BtnHelp.gameObject).onClick = onHelpClick;
        firstLoad();
        UnityHelper.SetGOActive(txtBtnBoard, LocalCache.Is_DisplayAllButtons);
    }
    void firstLoad()
    {
        // The server name is read once from LocalCache when the tab starts and is not refreshed
        // afterwards.
        TxtCurrentServer.text = LocalCache.ServerName;

		BtnArgeement.SetButtonEnable(false, false);
		BtnHelp.SetButtonEnable(false, false);
		BtnService.SetButtonEnable(false, false);
		BtnPrivacy.SetButtonEnable(false, false);
		BtnSocial.SetButtonEnable(false, false);
        // The version line reads as the translated Msg_DQBBH label, a colon, then
        // LocalCache.ServerVersion.
        txtVersion.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_DQBBH") + ":{0}", LocalCache.ServerVersion);
    }

    string getLoginServer()
    {
        string serverList = (string)LocalStorage.Load<string>(LocalStorageType.LoginServerList, string.Empty);
        if (serverList != null)
        {
            var serverTab = (Hashtable)XUPorterJSON.MiniJSON.jsonDecode(serverList) ?? new Hashtable();
            var serverArray = (ArrayList)serverTab["ServerList"] ?? new ArrayList();
            List<LoginServerData> listServer = LoginHelper.ToServerList(serverArray);
            string lastServerID = (string)LocalStorage.Load<string>(LocalStorageType.LastServerID, LocalCache.SDKTag);
            LoginServerData lastServer = string.IsNullOrEmpty(lastServerID) ? null : listServer.Find(s => s.ServerID == lastServerID);
            if (lastServer != null)
            {
                return lastServer.ServerName;
            }
        }
        return string.Empty + TranslationHelper.Translate("Msg_WZFWQ") + string.Empty;
    }

    private void onSocialClick(GameObject go)
    {
    }
    private void onHelpClick(GameObject go)
    {
        // Only when LocalCache.IS_TEST is set: a MAX_REPLYTIME of 5 becomes 5000 and Msg_DXZLGB is
        // shown; any other value becomes 5 and Msg_DXZLKQ is shown.
        if (LocalCache.IS_TEST)
        {
            var test = GameClient.Instance().MAX_REPLYTIME;
            GameClient.Instance().MAX_REPLYTIME = test == 5 ? 5000 : 5;
            UIManager.ShowMessage(this, test == 5 ? string.Empty + TranslationHelper.Translate("Msg_DXZLGB") + string.Empty : string.Empty + TranslationHelper.Translate("Msg_DXZLKQ") + string.Empty);
        }
    }
}
