using UnityEngine;

public class ButtonReturn : MonoBehaviour {
    public ReturnMode Mode;
    public WindowType window;
    public SceneType SceneName;

	/// <summary>
	/// Any Mode other than CLOSEOBJECT loads SceneName.
	/// </summary>
	public void OnReturnClick()
    {
        if (Mode == ReturnMode.CLOSEOBJECT)
        {
            WindowManager.CloseWindow(window);
        }
        else
        {
            LoadManager.LoadScene(SceneName);
        }
    }
}
