/*
 * Turns an entity into a string and loads it back from one.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public interface ISourceEntity
    {
        string Serialize();

        void Deserialize(string data);
    }
}
