/*
 * A source ID, version and read-only name, plus an Initialize method.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public interface ISource
    {
        int SourceID { get; set; }
        string SourceName { get; }
        int SourceVersion { get; set; }

        void Initialize();
    }
}
