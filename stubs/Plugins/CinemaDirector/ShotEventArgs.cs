// Stand-in for the Cinema Director runtime's shot event arguments, which src/CinemaDirector/ names.
using System;

namespace CinemaDirector
{
    public class ShotEventArgs : EventArgs
    {
    }
}
