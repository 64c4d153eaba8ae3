/*
 * Records one meeting with another gamer on a treasure map: time changes, win and feature flags,
 * and the values, items and required feature IDs involved.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public class TreasureMeetGamerEvent
    {
        public TreasureMeetGamerEvent()
        {

        }

        public TreasuremapGamer MeetGamer;

        public int StatusTimeChange;

        public bool HasWin;

        public int BossTimeChange;

        public bool HasFeature;

        public List<GameValue> GameValueList = new List<GameValue>();

        public List<Item> ItemList = new List<Item>();

        public List<int> RequireFeatureIDList = new List<int>();

        public string GamerID
        {
            get
            {
                // Returns an empty string when no gamer was met, and otherwise the gamer ID as
                // text.
                return MeetGamer == null ? string.Empty : MeetGamer.GamerID.ToString();
            }
        }
    }
}
