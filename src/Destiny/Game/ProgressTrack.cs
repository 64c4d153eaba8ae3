/*
 * Keyed list of distinct IDs. Renew appends an ID only when it is absent, so the list keeps
 * first-insertion order.
 */
using System.Collections.Generic;
namespace Destiny.Game
{
    public class ProgressTrack
    {
        public ProgressTrack()
        {
            IDList = new List<int>();
        }

        public string Key { get; set; }

        public List<int> IDList { get; set; }

        public void Renew(int id)
        {
            if (this.IDList.IndexOf(id) >= 0)
            {
                return;
            }
            this.IDList.Add(id);
        }
    }
}
