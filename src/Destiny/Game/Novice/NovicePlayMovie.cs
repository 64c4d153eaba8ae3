/*
 * Plays StartMovie.mp4 full screen on black, cancellable by input, then posts a NoviceEvent.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NovicePlayMovie
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            Handheld.PlayFullScreenMovie("StartMovie.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
