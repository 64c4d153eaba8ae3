/*
 * Scrolls a message label once from right to left across its background with an NGUI position
 * tween, then calls the stored callback when the tween finishes. Destruction notifies UIManager.
 */
using System;
using Destiny.Game;
using UnityEngine;

public class ScrollMessage : MonoBehaviour
{
    /// <summary>
    /// Passed as the tween duration, so larger values scroll more slowly.
    /// </summary>
    public int scrollSpeed = 6;

    private UISprite BG;
    private UILabel ContentLabel;
    private Action OnFinish;
    private bool _isReset;
    private float bgWidth;

    void Awake()
    {
        BG = transform.Find("BG").GetComponent<UISprite>();
        ContentLabel = transform.Find("BG/Content").GetComponent<UILabel>();

        bgWidth = BG.width;
    }
    void OnDestroy()
    {
        UIManager.ScrollMessageDestroy();
    }
    public void SetData(string message, Action onFinish = null)
    {
        ContentLabel.text = message;
        OnFinish = onFinish;
        PlayEffects();
    }
    private void PlayEffects()
    {
        float y = ContentLabel.transform.localPosition.y;
        ContentLabel.transform.localPosition = new Vector3(bgWidth / 2, y, 0);

        // With bgWidth 600 and a label 200 wide, the text starts at x 300 and ends at x -500.
        start = TweenPosition.Begin(ContentLabel.gameObject, scrollSpeed, new Vector3(-(bgWidth / 2 + ContentLabel.width), y, 0));
        start.delay = 0;
        start.method = UITweener.Method.Linear;
        start.AddOnFinished(() =>
        {
            if (OnFinish != null)
                OnFinish();
        });     
    }
    private TweenPosition start;
    public void Stop()
    {
        // Destroying the tween stops the scroll before it finishes, so OnFinish is not called.
        if (start != null)
            Destroy(start);
    }
}
