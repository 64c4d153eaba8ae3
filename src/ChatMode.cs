/*
 * Chat message formats: text, sound only, sound with text, or emoji.
 */
using Destiny.Game;

public enum ChatMode
{
    Text,
    OnlySound,
    SoundAndText,
    Emoji,
}
