/*
 * One method, ToLog, with no arguments and no return value.
 */
namespace Destiny.Game
{
    public interface IClientLog
    {
        void ToLog();
    }
}
