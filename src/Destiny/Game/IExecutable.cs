/*
 * Pause, per-turn Execute and TimeScale, plus a pause-with-game flag.
 */
namespace Destiny.Game
{
    public interface IExecutable
    {
        bool IsPauseWhenGamePause { get; set; }
        
        void Pause();

        void Execute(int turn);

        void TimeScale(float scale);
    }
}
