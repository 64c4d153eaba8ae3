// The player's part of the start: presses the login screen's buttons and types what a player would, running frames
// between the steps. The host plays it once; the tests play it through the same steps.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
    // Runs frames (with the real time passed) until the condition holds; false after the given seconds.
    public static bool RunUntil(Func<bool> condition, float seconds = 20f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > end || EngineHost.QuitRequested)
                return false;
            EngineHost.RunFrame();
            Thread.Sleep(5);
        }
        return true;
    }

    public static void Press(Component button)
    {
        UICamera.Notify(button.gameObject, "OnClick", null);
    }

    // Debug login with the user name and password, then the first server of the list; true once the request reaches
    // the game server (the town, or the naming of a new character, follows).
    public static bool LogIn(string userName, string password)
    {
        FirstLoad firstLoad = null;
        if (!RunUntil(() => (firstLoad = UnityEngine.Object.FindObjectOfType<FirstLoad>()) != null && firstLoad.WhiteMask == null))
            return false;
        RunUntil(() => false, 1.5f);
        Press(firstLoad.LoginBtn);
        firstLoad.LoginContent.TxtUser.value = userName;
        firstLoad.LoginContent.TxtPassword.value = password;
        Press(firstLoad.LoginContent.LoginBtn);
        if (!RunUntil(() => firstLoad.ServerListContent.NetherListRoot.childCount > 0 || firstLoad.LastLoginContent.gameObject.activeSelf))
            return false;
        if (!firstLoad.LastLoginContent.gameObject.activeSelf)
            Press(firstLoad.ServerListContent.NetherListRoot.GetChild(0));
        // FirstLoad.Connect drops a press within five seconds of the last (of the start, at first).
        RunUntil(() => Time.realtimeSinceStartup > 5.5f, 6f);
        Press(firstLoad.LastLoginContent.EnterBtn);
        return true;
    }

    public static bool InScene(string sceneName)
    {
        return SceneManager.GetActiveScene().name == sceneName;
    }
}
