using UnityEngine;
using System.Collections;
using Destiny.Framework;
using System;
using System.Linq;
using Destiny.Game;

public class UserNameContent : MonoBehaviour {

    public UIInput TxtUser;

    public UISprite BlackBG;
    public ButtonBase LoginBtn;

    void Awake()
    {
        UIEventListener.Get(LoginBtn.gameObject).onClick = onLoginBtnClick;
    }


    void onLoginBtnClick(GameObject go)
    {
        string uuid = TxtUser.value;

        //读取录像
        if (uuid.Contains("replay://"))
        {
            base.StartCoroutine(LoadReplay(uuid));
            return;
        }

        try
        {
            // The Guid constructor throws on text that is not a GUID, which lands in the catch.
            // ToString stores the value in lowercase hyphenated form, so "{...}" input is saved
            // without braces.
            Guid guid = new Guid(uuid);
            var token = "Velrero";
			LocalStorage.Save<string>(LocalStorageType.UserName, guid.ToString(), token);
			LocalStorage.Save<string>(LocalStorageType.UserToken, string.Empty, token);
			LocalStorage.Save<string>(LocalStorageType.UserSDK, token, string.Empty);
            UIManager.ShowTransMessage(this, "Msg_SettingSuccess");
        }
        catch (Exception)
        {
            UIManager.ShowTransMessage(this, "Msg_AccountFormNotRight");
        }
    }
    
	private IEnumerator LoadReplay(string path)
	{
        path = path.Replace("replay://", "http://");

        WWW www = new WWW(path);
        yield return www;

        BattleReplay replay = SerializationHelper.Deserialize<BattleReplay>(www.bytes);
        // A replay with an empty ID or no battle groups is dropped without changing any cache.
        if (replay.BattleReplayID == System.Guid.Empty || replay.BattleInfo.GroupList.Count == 0)
        {
            yield break;
        }

        // Operation keys are stored as strings. All four caches are set before the battle scene is
        // loaded.
        LocalCache.BattleRecordList = replay.OperationList.ToDictionary(a => a.Key.ToString(), b => b.Value);
        LocalCache.BattleUniqueID = replay.BattleInfo.UniqueID;
        BattleCache.GetInstance().BattleInfo = replay.BattleInfo;
        LocalCache.BattleMode = BattleModeEnum.Record;

        LoadManager.LoadScene(SceneType.Battle, WindowType.None);
	}
}
