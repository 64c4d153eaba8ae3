using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HP numbers that jump up over a unit: each number rises and fades, then its label goes
/// back to the pool.
/// </summary>
public class JumpText : MonoBehaviour
{
    /// <summary>
    /// Seconds a number stays, and how far it rises meanwhile.
    /// </summary>
    public float Duration = 1f;
    public float RiseHeight = 60f;

    private class Entry
    {
        public UILabel Label;
        public float Delay;
        public float Time;
        public bool Rightward;
    }

    private readonly List<Entry> entries = new List<Entry>();
    private readonly List<UILabel> pool = new List<UILabel>();

    /// <summary>
    /// Makes a label ready before the first number, named after the number style.
    /// </summary>
    public void Preload(string numberStyle)
    {
        UILabel label = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
        label.name = numberStyle;
        label.gameObject.SetActive(false);
        pool.Add(label);
    }

    /// <summary>
    /// Shows value (healing with a plus) in the number style after delay seconds; critical
    /// numbers are bigger, and the player's side drifts the other way.
    /// </summary>
    public void Add(int value, string numberStyle, float delay, bool isCritical, bool isPlayer)
    {
        UILabel label;
        if (pool.Count > 0)
        {
            label = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
        }
        else
        {
            label = NGUITools.AddWidget<UILabel>(gameObject, int.MaxValue);
        }
        label.name = numberStyle;
        label.text = value > 0 ? "+" + value : value.ToString();
        label.alpha = 1f;
        label.transform.localPosition = Vector3.zero;
        label.transform.localScale = isCritical ? Vector3.one * 1.5f : Vector3.one;
        label.gameObject.SetActive(delay <= 0);
        entries.Add(new Entry { Label = label, Delay = delay, Rightward = !isPlayer });
    }

    void Update()
    {
        for (int i = entries.Count - 1; i >= 0; i--)
        {
            Entry entry = entries[i];
            if (entry.Delay > 0)
            {
                entry.Delay -= Time.deltaTime;
                entry.Label.gameObject.SetActive(entry.Delay <= 0);
                continue;
            }
            entry.Time += Time.deltaTime;
            float progress = entry.Time / Duration;
            if (progress >= 1f)
            {
                entry.Label.gameObject.SetActive(false);
                pool.Add(entry.Label);
                entries.RemoveAt(i);
                continue;
            }
            entry.Label.transform.localPosition = new Vector3((entry.Rightward ? 1 : -1) * progress * RiseHeight * 0.3f, progress * RiseHeight, 0);
            entry.Label.alpha = 1f - progress;
        }
    }
}
