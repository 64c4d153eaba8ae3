using System;
using UnityEngine;

/// <summary>
/// The system notice line of the HUD: the text scrolls across the bar, then the completion callback
/// runs.
/// </summary>
public class GamerSystemMessage : MonoBehaviour
{
    public UILabel txtContent;
    public UIWidget widgetBar;

    /// <summary>Scroll speed, in UI units a second.</summary>
    public float speed = 100f;

    public void SetData(string content, Action onComplete)
    {
        txtContent.text = content;
        float barWidth = widgetBar != null ? widgetBar.width : 0f;
        float distance = barWidth + txtContent.printedSize.x;
        txtContent.transform.localPosition = new Vector3(barWidth / 2f, 0f, 0f);
        TweenPosition tween = TweenPosition.Begin(txtContent.gameObject, distance / speed, new Vector3(barWidth / 2f - distance, 0f, 0f));
        tween.SetOnFinished(() =>
        {
            if (onComplete != null)
                onComplete();
        });
    }
}
