using UnityEngine;

/// <summary>
/// The chat panel of a team's formation window; the window only creates it.
/// </summary>
public class TeamChatContent : MonoBehaviour
{
}
