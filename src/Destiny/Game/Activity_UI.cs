/*
 * Names an activity along with its open time span or all-day flag.
 */
namespace Destiny.Game
{
    public class Activity_UI
    {
        public string Name = string.Empty;

        public bool IsAllDay = false;

        public TimeDurationSpan OpenTime = new TimeDurationSpan();
    }
}
