/*
 * Tells whether closing acts on a plain game object or a window.
 */
using Destiny.Game;

public enum CloseType
{
    GAMEOBJECT,
    WINDOW

}
