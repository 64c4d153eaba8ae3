// Stand-in for the Cinema Director runtime's cutscene event arguments, which src/CinemaDirector/ names.
using System;

namespace CinemaDirector
{
    public class CutsceneEventArgs : EventArgs
    {
    }
}
