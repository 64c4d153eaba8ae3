/*
 * Source ID, ProgressObjective list and pause flag, all settable.
 */
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    public interface IProgress
    {
        int SourceID { get; set; }
        List<ProgressObjective> ObjectiveList { get; set; }
        bool IsPause { get; set; }
    }
}
