/*
 * Groups a source ID, a name and a list of TagText entries, all settable.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Framework
{
    public interface ILanguage
    {
        int SourceID { get; set; }
        string Name { get; set; }
        List<TagText> TextList { get; set; }
    }
}
