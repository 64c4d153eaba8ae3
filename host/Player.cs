// The player's part of the start: presses the login screen's buttons, types and drags the pointer as a player would,
// running frames between the steps. The host plays it once; the tests play it through the same steps.
using System;
using System.Linq;
using System.Reflection;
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

    // The pointer (the mouse's button, or a finger on a phone) at a screen point in pixels: each step falls in the
    // frame it runs.
    public static void PressPointer(Vector2 position)
    {
        Input.PressPointer(position);
        EngineHost.RunFrame();
    }

    public static void MovePointer(Vector2 position)
    {
        Input.MovePointer(position);
        EngineHost.RunFrame();
    }

    public static void ReleasePointer()
    {
        Input.ReleasePointer();
        EngineHost.RunFrame();
    }

    // A swipe: pressed at one point, moved to the other, let go there.
    public static void Drag(Vector2 from, Vector2 to)
    {
        PressPointer(from);
        MovePointer(to);
        ReleasePointer();
    }

    // A list dragged by the given amount on one of its items, let go there: the pointer's touches reach no UI object,
    // so the item hears the press, the move and the release as it would from a finger on it.
    public static void DragList(Component item, Vector2 delta)
    {
        UICamera.Notify(item.gameObject, "OnPress", true);
        EngineHost.RunFrame();
        UICamera.Notify(item.gameObject, "OnDrag", delta);
        EngineHost.RunFrame();
        UICamera.Notify(item.gameObject, "OnPress", false);
        EngineHost.RunFrame();
    }

    static readonly FieldInfo buttonsEnabled = typeof(FirstLoad).GetField("_btnEnable", BindingFlags.NonPublic | BindingFlags.Instance);

    // The login screen once its fade-in is over and its buttons are enabled (the data fix and global config
    // started, a second after the fade); null if it never comes.
    public static FirstLoad LoginScreen()
    {
        FirstLoad firstLoad = null;
        if (!RunUntil(() => (firstLoad = UnityEngine.Object.FindObjectOfType<FirstLoad>()) != null && (bool)buttonsEnabled.GetValue(firstLoad)))
            return null;
        return firstLoad;
    }

    // Presses the button once its handler is set (by its panel's Awake or Start, run with the frames); false if never.
    public static bool PressWired(GameObject button)
    {
        bool wired = RunUntil(() => UIEventListener.Get(button).onClick != null);
        UICamera.Notify(button, "OnClick", null);
        return wired;
    }

    // Opens the Debug login panel, types the user name and password and presses login (or, to register, goes on to
    // the register panel and presses register there).
    public static void SendPassport(FirstLoad firstLoad, string userName, string password, bool register = false)
    {
        Press(firstLoad.LoginBtn);
        if (register)
        {
            Press(firstLoad.LoginContent.RegistBtn);
            firstLoad.RegistContent.InputUser.value = userName;
            firstLoad.RegistContent.InputPassword.value = password;
            Press(firstLoad.RegistContent.RegistBtn);
            return;
        }
        firstLoad.LoginContent.TxtUser.value = userName;
        firstLoad.LoginContent.TxtPassword.value = password;
        Press(firstLoad.LoginContent.LoginBtn);
    }

    // Debug login (or registration) with the user name and password, then the last server offered or else the first
    // of the list; true once the request reaches the game server (the town, or the naming of a new character, follows).
    public static bool LogIn(string userName, string password, bool register = false)
    {
        FirstLoad firstLoad = LoginScreen();
        if (firstLoad == null)
            return false;
        SendPassport(firstLoad, userName, password, register);
        if (!RunUntil(() => firstLoad.ServerListContent.NetherListRoot.childCount > 0 || firstLoad.LastLoginContent.gameObject.activeSelf))
            return false;
        if (!firstLoad.LastLoginContent.gameObject.activeSelf)
            Press(firstLoad.ServerListContent.NetherListRoot.GetChild(0));
        // FirstLoad.Connect drops a press within five seconds of the last (of the start, at first).
        RunUntil(() => Time.realtimeSinceStartup > 5.5f);
        Press(firstLoad.LastLoginContent.EnterBtn);
        return true;
    }

    // The developer login screen (scene wz) once its fields have their first values; null if it never comes.
    public static wzContent DeveloperLoginScreen()
    {
        wzContent screen = null;
        if (!RunUntil(() => (screen = UnityEngine.Object.FindObjectOfType<wzContent>()) != null && !string.IsNullOrEmpty(screen.lb1.value)))
            return null;
        return screen;
    }

    // The town is open with its HUD and the loading screen gone.
    public static bool InTown()
    {
        return InScene("Tower") && WindowManager.GamerInfoContent != null && !LoadManager.HasLoadingProgress;
    }

    public static bool InScene(string sceneName)
    {
        return SceneManager.GetActiveScene().name == sceneName;
    }
}
