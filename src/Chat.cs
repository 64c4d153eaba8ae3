using UnityEngine;

/// <summary>
/// The chat window's content; param says how the next opening shows it.
/// </summary>
public class Chat : MonoBehaviour
{
    public static OpenParam param = new OpenParam();
}
