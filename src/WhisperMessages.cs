using System.Collections.Generic;
using Destiny.Game;

/// <summary>
/// One whisper conversation: the other gamer's id, avatar and name, and the messages exchanged.
/// </summary>
public class WhisperMessages
{
    public string gamerId;
    public string avatar;
    public string name;
    public List<ChatMessage> messages = new List<ChatMessage>();
}
