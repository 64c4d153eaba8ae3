/*
 * Pairs academy queue state with its matching academy source definition.
 */
namespace Destiny.Game
{
    public class AcademyQueue_UI
    {
        public AcademyQueueData QueueData;
        public AcademySource QueueSource;
    }
}
