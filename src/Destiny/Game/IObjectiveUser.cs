/*
 * A source ID paired with a settable list of Objective entries.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public interface IObjectiveUser
    {
        int SourceID { get; set; }
        List<Objective> ObjectiveList { get; set; }
    }
}
