namespace Destiny.Game
{
    using System.Collections.Generic;

    /// <summary>
    /// A drop bonus of an activity on some copies (no copy id, 0, means every copy).
    /// </summary>
    public class CopyDropActivity
    {
        public CopyDropActivity(List<int> copyID, CopyDropActivityType type, int addChanceRatio)
        {
            this.CopyID = copyID;
            this.Type = type;
            this.AddChanceRatio = addChanceRatio;
        }

        public List<int> CopyID;

        public CopyDropActivityType Type;

        public int AddChanceRatio;
    }
}
