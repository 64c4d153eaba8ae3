using UnityEngine;

/// <summary>
/// The layer over every window that holds the notices (loading, messages, dialogs); UIManager runs
/// its coroutines on it.
/// </summary>
public class NoticeLayer : MonoBehaviour
{
}
