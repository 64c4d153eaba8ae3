using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state marks (stunned, immune, ...) that float up over a unit, one sprite each, and fade.
/// </summary>
public class HUDStateText : MonoBehaviour
{
    /// <summary>
    /// Seconds a mark stays, and how far it rises meanwhile.
    /// </summary>
    public float Duration = 1f;
    public float RiseHeight = 40f;

    private readonly List<UISprite> sprites = new List<UISprite>();
    private readonly List<float> times = new List<float>();

    public void Add(string spriteName)
    {
        UISprite sprite = NGUITools.AddWidget<UISprite>(gameObject, int.MaxValue);
        sprite.spriteName = spriteName;
        sprites.Add(sprite);
        times.Add(0f);
    }

    void Update()
    {
        for (int i = sprites.Count - 1; i >= 0; i--)
        {
            times[i] += Time.deltaTime;
            float progress = times[i] / Duration;
            if (progress >= 1f)
            {
                Destroy(sprites[i].gameObject);
                sprites.RemoveAt(i);
                times.RemoveAt(i);
                continue;
            }
            sprites[i].transform.localPosition = new Vector3(0, progress * RiseHeight, 0);
            sprites[i].alpha = 1f - progress;
        }
    }
}
