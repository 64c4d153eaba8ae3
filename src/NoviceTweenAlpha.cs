/*
 * Fades a material's _Alpha over EndTime seconds, rising from 0 or, when reversed, falling from 1.
 * At the end it raises a NoviceEvent notification, and a reversed run also destroys the object.
 * The object survives scene loads, and StartTween restarts the fade.
 */
using UnityEngine;

public class NoviceTweenAlpha : MonoBehaviour {
    public float EndTime = 1.0f;
	private bool active = true;
    private float time = 0.0f;
    public Renderer Mat;
    public Camera Camera;
    private bool reverse = false;
    
    private bool killAlpha = false;
    public void StartTween(bool _reverse)
    {
        reverse = _reverse;
        killAlpha = reverse;
        time = 0.0f;
		active = true;
    }
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(this.gameObject);
        time = 0.0f;
        Mat.material.SetFloat("_Width", 0.0f);
        Mat.material.SetFloat("_Height", 0.0f);
        Camera.enabled = true;
	}

	// Update is called once per frame
	void Update () {
		if (!active) return;
		time += Time.deltaTime;
		// Setting active to false makes the notification fire once per run; a new run needs
		// StartTween.
		if (time > EndTime)
		{
			if (killAlpha)
			{
				Destroy(this.gameObject);
			}
			active = false;
			// 通知相关脚本
			GameEvent e = new GameEvent();
			ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, e);
		}
		// Example with EndTime 1: at time 0.25 alpha is 0.25, or 0.75 when reversed.
		Mat.material.SetFloat("_Alpha", reverse ? 1 - time / EndTime : time / EndTime);
	}
}
